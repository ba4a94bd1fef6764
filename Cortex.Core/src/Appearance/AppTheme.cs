namespace Cortex.Core.Appearance;

/// <summary>The app's colour theme. Dark and System are other names some callers use.</summary>
public enum AppTheme
{
    CleanDark,
    Light,
    /// <summary>Follows Windows.</summary>
    Automatic,
    /// <summary>Same as <see cref="CleanDark"/>.</summary>
    Dark = CleanDark,
    /// <summary>Same as <see cref="Automatic"/>.</summary>
    System = Automatic,
}
