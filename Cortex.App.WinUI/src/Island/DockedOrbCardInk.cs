/*
 * Turns the app's dark-theme palette entries into WinUI colors. The palette is read once, and each
 * property parses its hex token again on every read.
 */
using System.Globalization;
using System.Collections.Generic;
using Cortex.Core.Appearance;
using Windows.UI;
using Microsoft.UI.Xaml.Media;

namespace Cortex.App.Island;

/// <summary>Dark palette tokens as WinUI colors and brushes.</summary>
internal static class DockedOrbCardInk
{
    private static readonly IReadOnlyDictionary<string, string> Dark =
        AppearancePalette.For(Cortex.Core.Appearance.AppTheme.Dark);

    public static Color Surface => Token("SurfaceColor");

    public static Color SurfaceElevated => Token("SurfaceElevatedColor");

    public static Color Border => Token("BorderColor");

    public static Color TextPrimary => Token("TextPrimaryColor");

    public static Color TextSecondary => Token("TextSecondaryColor");

    public static Color TextTertiary => Token("TextTertiaryColor");

    public static SolidColorBrush Brush(Color color) => new(color);

    private static Color Token(string key)
    {
        var hex = Dark[key].TrimStart('#');
        if (hex.Length == 6)
        {
            // Six-digit tokens are RGB only, so opaque alpha is prefixed. For example, "#1A2B3C"
            // becomes "FF1A2B3C", which yields A=255, R=0x1A, G=0x2B, B=0x3C.
            hex = "FF" + hex;
        }

        var value = uint.Parse(hex, NumberStyles.HexNumber, CultureInfo.InvariantCulture);
        return Color.FromArgb((byte)(value >> 24), (byte)(value >> 16), (byte)(value >> 8), (byte)value);
    }
}
