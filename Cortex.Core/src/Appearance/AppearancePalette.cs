/*
 * Colour tables for the light and dark themes, keyed by role name.
 */
namespace Cortex.Core.Appearance;

/// <summary>The colour of each role, as "#RRGGBB" or "#AARRGGBB", for a theme.</summary>
public static class AppearancePalette
{
    /// <summary>
    /// BorderColor uses the alpha form, so borders are a translucent white here and a translucent
    /// black in the light table.
    /// </summary>
    private static readonly IReadOnlyDictionary<string, string> Dark = new Dictionary<string, string>
    {
        ["CanvasColor"] = "#0E0E10",
        ["SurfaceColor"] = "#1A1A1D",
        ["SurfaceElevatedColor"] = "#242428",
        ["BorderColor"] = "#33FFFFFF",
        ["AccentColor"] = "#E042FF",
        ["TextPrimaryColor"] = "#F5F5F7",
        ["TextSecondaryColor"] = "#B3B3BA",
        ["TextTertiaryColor"] = "#7C7C85",
    };

    private static readonly IReadOnlyDictionary<string, string> Light = new Dictionary<string, string>
    {
        ["CanvasColor"] = "#F7F6F4",
        ["SurfaceColor"] = "#FFFFFF",
        ["SurfaceElevatedColor"] = "#FCFAF8",
        ["BorderColor"] = "#1F000000",
        ["AccentColor"] = "#9B1FD0",
        ["TextPrimaryColor"] = "#141416",
        ["TextSecondaryColor"] = "#55555C",
        ["TextTertiaryColor"] = "#85858C",
    };

    /// <summary>
    /// Every theme other than Light gets the dark table.
    /// </summary>
    public static IReadOnlyDictionary<string, string> For(AppTheme theme) => theme == AppTheme.Light ? Light : Dark;
}
