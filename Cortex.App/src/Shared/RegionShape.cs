using System.Globalization;

namespace Cortex.App.Shared;

/// <summary>One shape of a window's region, in the window's physical pixels: a rectangle, or the ellipse
/// inscribed in it, with rounded corners of <see cref="Radius"/>.</summary>
public readonly record struct RegionShape(int Left, int Top, int Right, int Bottom, int Radius, bool Ellipse)
{
    /// <summary>A shape from DIPs: <paramref name="x"/>, <paramref name="y"/>, <paramref name="width"/> and
    /// <paramref name="height"/> times <paramref name="scale"/>, rounded outwards to whole pixels.</summary>
    public static RegionShape From(double x, double y, double width, double height, double scale, double radius, bool ellipse) => new(
        (int)Math.Floor(x * scale),
        (int)Math.Floor(y * scale),
        (int)Math.Ceiling((x + width) * scale),
        (int)Math.Ceiling((y + height) * scale),
        (int)Math.Round(radius * scale),
        ellipse);

    public override string ToString() =>
        string.Create(CultureInfo.InvariantCulture, $"{(Ellipse ? "e" : "r")}{Left},{Top},{Right},{Bottom},{Radius}");
}
