namespace Cortex.App.Island;

/// <summary>
/// The small arithmetic the docked orb's shape builds are made of.
/// </summary>
public static class DockedOrbRects
{
    /// <summary>Area in screen points, zero when either side is degenerate.</summary>
    public static double Area(IslandRect rect)
        => rect.Width > 0 && rect.Height > 0 ? rect.Width * rect.Height : 0;

    /// <summary>Positive overlap area, zero when the rectangles only touch or clear of each other.</summary>
    public static double OverlapArea(IslandRect a, IslandRect b)
    {
        // A negative span means the rectangles are apart, and zero means they only touch. Both
        // give no area.
        var width = Math.Min(a.MaxX, b.MaxX) - Math.Max(a.MinX, b.MinX);
        var height = Math.Min(a.MaxY, b.MaxY) - Math.Max(a.MinY, b.MinY);
        return width > 0 && height > 0 ? width * height : 0;
    }

    /// <summary>Strict overlap: touching at an edge is not overlap.</summary>
    public static bool Intersects(IslandRect a, IslandRect b)
        => OverlapArea(a, b) > 0;

    /// <summary>Inclusive containment: coincident boundaries count as contained.</summary>
    public static bool Contains(IslandRect outer, IslandRect inner)
        => inner.MinX >= outer.MinX && inner.MaxX <= outer.MaxX && inner.MinY >= outer.MinY && inner.MaxY <= outer.MaxY;

    /// <summary>The smallest rectangle containing both.</summary>
    public static IslandRect Union(IslandRect a, IslandRect b)
    {
        var minX = Math.Min(a.MinX, b.MinX);
        var minY = Math.Min(a.MinY, b.MinY);
        // (0,0,10,10) and (20,5,5,5) give (0,0,25,10).
        return new IslandRect(minX, minY, Math.Max(a.MaxX, b.MaxX) - minX, Math.Max(a.MaxY, b.MaxY) - minY);
    }

    /// <summary>The rectangle of a size centered on a point.</summary>
    public static IslandRect Around(IslandPoint center, IslandSize size)
        => new(center.X - size.Width / 2, center.Y - size.Height / 2, size.Width, size.Height);
}
