namespace Cortex.App.Island;

/// <summary>Where a visible taskbar stands on its monitor, and the room it leaves.
/// The edge comes from the gap between the monitor's border and its work
/// area; an automatically hidden taskbar leaves no gap, so the room then keeps a
/// clearance from the shell's edge.</summary>
public readonly record struct DockedOrbTaskbarRoom(TaskbarEdge Edge, IslandRect Room)
{
    /// <summary>How far the room keeps clear of an automatically hidden taskbar's
    /// edge.</summary>
    public const double AutoHideClearance = 48;

    /// <param name="monitor">The monitor's bounds.</param>
    /// <param name="work">Its work area, in the same units.</param>
    /// <param name="shellEdge">The shell's own read of the taskbar's edge, or null:
    /// it wins when its side shows a gap, and names the edge when no side does.</param>
    /// <param name="autoHide">Whether the taskbar hides automatically on this
    /// monitor; only then, with no gap measured, does the room keep the
    /// clearance.</param>
    /// <param name="clearance">The off-edge clearance; 48 by default.</param>
    public static DockedOrbTaskbarRoom For(IslandRect monitor, IslandRect work, TaskbarEdge? shellEdge, bool autoHide, double clearance = AutoHideClearance)
    {
        // This is a measured gap between monitor and work area. It is null for a hidden taskbar,
        // which leaves none.
        var inset = InsetEdge(monitor, work, shellEdge);
        // With no gap, the shell's read names the edge; without that, Bottom does.
        var edge = inset ?? shellEdge ?? TaskbarEdge.Bottom;
        // A measured gap means the work area already excludes the taskbar, so the clearance
        // applies only to an auto-hidden taskbar with no gap.
        if (!autoHide || inset is not null) return new(edge, work);
        // The room shrinks only on the taskbar's side, and never below zero. A bottom taskbar on a
        // 1080-high work area leaves 1032.
        var room = edge switch
        {
            TaskbarEdge.Top => work with { Y = work.Y + clearance, Height = Math.Max(0, work.Height - clearance) },
            TaskbarEdge.Left => work with { X = work.X + clearance, Width = Math.Max(0, work.Width - clearance) },
            TaskbarEdge.Right => work with { Width = Math.Max(0, work.Width - clearance) },
            _ => work with { Height = Math.Max(0, work.Height - clearance) },
        };
        return new(edge, room);
    }

    /// <summary>Where the host window stands: the work area, one device pixel in
    /// from its border on the taskbar's edge when a taskbar gap was measured, so the
    /// window never abuts the work area; otherwise the work area as
    /// is.</summary>
    public static IslandRect Host(IslandRect monitor, IslandRect work, TaskbarEdge edge, double scale)
    {
        // A non-positive scale would make the pixel size infinite or negative. The shell's edge is
        // ignored here, so only a measured gap moves the host.
        if (scale <= 0 || !InsetEdge(monitor, work, null).HasValue) return work;
        // This is one device pixel in DIPs, for example 0.8 at scale 1.25.
        var px = 1.0 / scale;
        return edge switch
        {
            TaskbarEdge.Top => work with { Y = work.Y + px, Height = work.Height - px },
            TaskbarEdge.Left => work with { X = work.X + px, Width = work.Width - px },
            TaskbarEdge.Right => work with { Width = work.Width - px },
            _ => work with { Height = work.Height - px },
        };
    }

    /// <summary>The side whose work-area border leaves a gap of more than half a
    /// pixel to the monitor's border, or null. The shell's edge wins when its side
    /// has such a gap; otherwise the widest gap does.</summary>
    private static TaskbarEdge? InsetEdge(IslandRect monitor, IslandRect work, TaskbarEdge? shellEdge)
    {
        (TaskbarEdge Side, double Gap)[] sides =
        [
            (TaskbarEdge.Bottom, monitor.MaxY - work.MaxY),
            (TaskbarEdge.Top, work.MinY - monitor.MinY),
            (TaskbarEdge.Left, work.MinX - monitor.MinX),
            (TaskbarEdge.Right, monitor.MaxX - work.MaxX),
        ];
        // The shell's side wins whenever it has a gap, even if another side's gap is wider.
        if (shellEdge is { } shell && sides.First(side => side.Side == shell).Gap > 0.5) return shell;
        // Ties go to the first side in array order: bottom, top, left, right. The half-pixel
        // threshold absorbs rounding between the two rectangles.
        var widest = sides.MaxBy(side => side.Gap);
        return widest.Gap > 0.5 ? widest.Side : null;
    }
}
