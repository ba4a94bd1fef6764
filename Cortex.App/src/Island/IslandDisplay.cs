namespace Cortex.App.Island;

/// <summary>
/// One display: its id, its whole area and the part the taskbar leaves visible, both in DIPs,
/// and how many physical pixels make one DIP.
/// </summary>
public sealed record IslandDisplay(string Id, IslandRect Bounds, IslandRect Visible, double Scale, bool IsPrimary = false)
{
    /// <summary>The whole area in physical pixels.</summary>
    public IslandRect Physical => new(Bounds.X * Scale, Bounds.Y * Scale, Bounds.Width * Scale, Bounds.Height * Scale);

    /// <summary>A point in this display's DIPs into physical pixels.</summary>
    public IslandPoint ToPhysical(IslandPoint dips) => new(dips.X * Scale, dips.Y * Scale);

    /// <summary>A point in physical pixels into this display's DIPs.</summary>
    public IslandPoint FromPhysical(IslandPoint physical) => new(physical.X / Scale, physical.Y / Scale);
}
