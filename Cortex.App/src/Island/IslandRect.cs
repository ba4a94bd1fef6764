namespace Cortex.App.Island;

/// <summary>A rectangle on screen, in DIPs or physical pixels as its user says.</summary>
public record struct IslandRect(double X, double Y, double Width, double Height)
{
    /// <summary>The left edge.</summary>
    public readonly double MinX => X;

    /// <summary>The top edge.</summary>
    public readonly double MinY => Y;

    /// <summary>The right edge.</summary>
    public readonly double MaxX => X + Width;

    /// <summary>The bottom edge.</summary>
    public readonly double MaxY => Y + Height;

    /// <summary>The horizontal centre.</summary>
    public readonly double MidX => X + Width / 2;

    /// <summary>The vertical centre.</summary>
    public readonly double MidY => Y + Height / 2;

    /// <summary>The same rectangle moved by <paramref name="dx"/>, <paramref name="dy"/>.</summary>
    public readonly IslandRect Offset(double dx, double dy) => new(X + dx, Y + dy, Width, Height);

    /// <summary>The rectangle shrunk by <paramref name="dx"/> on the left and right and by
    /// <paramref name="dy"/> on the top and bottom; negative values grow it.</summary>
    public readonly IslandRect Inset(double dx, double dy) => new(X + dx, Y + dy, Width - 2 * dx, Height - 2 * dy);

    /// <summary>Whether <paramref name="point"/> lies inside, edges included.</summary>
    public readonly bool Contains(IslandPoint point) => point.X >= MinX && point.X <= MaxX && point.Y >= MinY && point.Y <= MaxY;
}
