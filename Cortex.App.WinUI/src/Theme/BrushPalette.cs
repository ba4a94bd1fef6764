namespace Cortex.App.Theme;

/// <summary>Which palette role paints each brush of the appearance resources.</summary>
internal static class BrushPalette
{
    /// <summary>Solid brush key to its role.</summary>
    public static readonly IReadOnlyDictionary<string, string> Solids = new Dictionary<string, string>
    {
        ["CanvasBrush"] = "CanvasColor",
        ["SurfaceBrush"] = "SurfaceColor",
        ["SurfaceElevatedBrush"] = "SurfaceElevatedColor",
        ["BorderBrush"] = "BorderColor",
        ["AccentBrush"] = "AccentColor",
        ["TextPrimaryBrush"] = "TextPrimaryColor",
        ["TextSecondaryBrush"] = "TextSecondaryColor",
        ["TextTertiaryBrush"] = "TextTertiaryColor",
    };

    /// <summary>Gradient brush key to the role of each of its stops, in order.</summary>
    public static readonly IReadOnlyDictionary<string, string[]> Gradients = new Dictionary<string, string[]>();
}
