namespace Cortex.App.Island;

/// <summary>The pure half of docked-Orb roaming: read the ambient room, then
/// look at the newest window that is another app's and in that room. One covering
/// that room moves the Orb home; any other makes the Orb sit beside it.</summary>
public static class DockedOrbRoam
{
    /// <summary>How much of a screen's room a window must cover to count as filling
    /// it. A window that fills the room sends the Orb home; any smaller one
    /// has the Orb sit beside it.</summary>
    public const double Fills = 0.85;

    /// <summary>Where the Orb should sit for this room, or null when there is no
    /// answer to give it. Without a front window on any screen the Orb goes home on
    /// the <paramref name="fallback"/> display, else on the primary.</summary>
    public static Destination? DestinationFor(Window? front, IReadOnlyList<IslandDisplay> displays, string fallback, TaskbarEdge taskbar, DockedOrbTuning tuning)
    {
        // A front window counts only when it overlaps some display; a window off every screen
        // falls through to going home.
        if (front is { } window && DisplayOf(window.Frame, displays) is { } shown)
        {
            // The frame arrives in physical pixels and Visible is in DIPs, so it is scaled first:
            // 1920 px wide at scale 1.5 becomes 1280 DIPs.
            var frame = Dips(window.Frame, shown.Scale);
            return Covers(frame, shown)
                ? Home(shown, taskbar, tuning)
                : Beside(window.Id, frame, shown, taskbar, tuning);
        }

        // An unknown fallback id falls back to the primary display; with no primary either, there
        // is no destination at all.
        if ((displays.FirstOrDefault(d => d.Id == fallback) ?? IslandDisplays.Primary(displays)) is { } shown2)
            return Home(shown2, taskbar, tuning);
        return null;
    }

    /// <summary>Home: inside the visible work room, clear of the named edge.</summary>
    public static Destination Home(IslandDisplay display, TaskbarEdge taskbar, DockedOrbTuning tuning) =>
        new(new Spot(null), display.Id, tuning.Home(display.Visible, tuning.LiveSize, taskbar));

    /// <summary>Beside the named app's window, on its side toward the taskbar (just
    /// inside that side when the room has no space past it), clipped whole into the
    /// room.</summary>
    private static Destination Beside(long id, IslandRect window, IslandDisplay display, TaskbarEdge taskbar, DockedOrbTuning tuning)
    {
        // Positions are Orb centres, so the room is inset by half the Orb as well as the edge
        // inset. A centre clamped into it keeps the whole Orb inside Visible.
        var half = tuning.LiveSize / 2;
        var room = display.Visible.Inset(tuning.EdgeInset + half, tuning.EdgeInset + half);
        var beyond = tuning.Gap + half;
        var inward = tuning.EdgeInset + half;
        // The Orb tries the spot a gap past the window's taskbar side. If that spot leaves the
        // room, it sits inward of that side instead.
        var point = taskbar switch
        {
            TaskbarEdge.Top => new IslandPoint(window.MidX, window.MinY - beyond >= room.MinY ? window.MinY - beyond : window.MinY + inward),
            TaskbarEdge.Left => new IslandPoint(window.MinX - beyond >= room.MinX ? window.MinX - beyond : window.MinX + inward, window.MidY),
            TaskbarEdge.Right => new IslandPoint(window.MaxX + beyond <= room.MaxX ? window.MaxX + beyond : window.MaxX - inward, window.MidY),
            _ => new IslandPoint(window.MidX, window.MaxY + beyond <= room.MaxY ? window.MaxY + beyond : window.MaxY - inward),
        };
        // Both axes are clamped, so a window partly off the room still yields a point inside it.
        return new Destination(new Spot(id), display.Id, new IslandPoint(Clamped(point.X, room.MinX, room.MaxX), Clamped(point.Y, room.MinY, room.MaxY)));
    }

    /// <summary>A clamp that settles on the low end of an inverted range instead
    /// of throwing.</summary>
    private static double Clamped(double value, double low, double high) => Math.Min(Math.Max(value, low), Math.Max(low, high));

    /// <summary>Whether a window covers at least <see cref="Fills"/> of a screen's
    /// room.</summary>
    private static bool Covers(IslandRect window, IslandDisplay display) =>
        DockedOrbRects.OverlapArea(window, display.Visible) >= Fills * DockedOrbRects.Area(display.Visible);

    private static IslandDisplay? DisplayOf(IslandRect frame, IReadOnlyList<IslandDisplay> displays)
    {
        // With no displays this is null. Ties keep the first display in list order.
        var shown = displays.MaxBy(d => DockedOrbRects.OverlapArea(d.Physical, frame));
        // Zero overlap means the window lies on no display, even though MaxBy still picked one.
        return shown is not null && DockedOrbRects.OverlapArea(shown.Physical, frame) > 0 ? shown : null;
    }

    /// <summary>Physical pixels into the display's DIP space.</summary>
    private static IslandRect Dips(IslandRect physical, double scale) =>
        new(physical.X / scale, physical.Y / scale, physical.Width / scale, physical.Height / scale);

    /// <summary>The newest window worth seeing: its id, who owns it and where it
    /// is, in physical pixels.</summary>
    public sealed record Window(long Id, string Owner, IslandRect Frame);

    /// <summary>Where the Orb sits: beside a named app's window (clipped into the
    /// room) or home in the room.</summary>
    public readonly record struct Spot(long? Under)
    {
        public static readonly Spot Home = new(null);
    }

    public readonly record struct Destination(Spot Spot, string Display, IslandPoint Point);
}
