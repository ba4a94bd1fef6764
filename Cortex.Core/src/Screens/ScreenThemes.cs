using Cortex.Core.Appearance;

namespace Cortex.Core.Screens;

/// <summary>The themes a screens manifest names: "light" and "dark".</summary>
public static class ScreenThemes
{
    /// <summary>The theme a shot names, or null for a name that is neither.</summary>
    public static AppTheme? For(string? name) => name switch
    {
        "light" => AppTheme.Light,
        "dark" => AppTheme.Dark,
        _ => null,
    };
}
