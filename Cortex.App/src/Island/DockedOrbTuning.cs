namespace Cortex.App.Island;

/// <summary>
/// The docked orb's inputs beside its clock, grouped so its constructor stays small and every
/// field is a plain value.
/// </summary>
public sealed record DockedOrbTuning
{
    /// <summary>
    /// The proportional converge rate of the moves the orb wants: each step closes this share
    /// of the remaining distance.
    /// </summary>
    public double FollowRate { get; init; } = 22.0;

    /// <summary>The rate of the ease to a launch point that sits behind.</summary>
    public double PlaceRate { get; init; } = 12.6;

    /// <summary>
    /// How long the orb's opacity takes to fade as it hides, kept well under the movement it
    /// accompanies.
    /// </summary>
    public double HopFade { get; init; } = 0.12;

    /// <summary>The orb's diameter at the home corner.</summary>
    public double HomeSize { get; init; } = 24;

    /// <summary>The orb's diameter while the pointer holds it.</summary>
    public double LiveSize { get; init; } = 36;

    /// <summary>
    /// The quietest coast: logical points from the rim along each screen edge, on Windows
    /// the work area inset by the taskbar.
    /// </summary>
    public double EdgeInset { get; init; } = 12;

    /// <summary>The rim's minimum outside gap, in logical points.</summary>
    public double Gap { get; init; } = 10;

    /// <summary>
    /// How far the orb stands off its edge in its quietest corner, matching the empty
    /// window's margin of 14 logical points.
    /// </summary>
    public double DockInset { get; init; } = 14;

    /// <summary>
    /// The orb's home: <see cref="DockInset"/> from the work-area edge the taskbar sits on,
    /// centred along it, bottom when no other edge is named.
    /// </summary>
    public IslandPoint Home(IslandRect bounds, double size, TaskbarEdge taskbar)
    {
        // The orb's rim, not its centre, sits DockInset from the edge: with the defaults 14 + 24 /
        // 2 puts the centre 26 points in, so a bottom taskbar gives y = MaxY - 26.
        var offset = DockInset + (size / 2);
        // Any edge other than Top, Left or Right falls through to the bottom edge.
        return taskbar switch
        {
            TaskbarEdge.Top => new(bounds.MidX, bounds.MinY + offset),
            TaskbarEdge.Left => new(bounds.MinX + offset, bounds.MidY),
            TaskbarEdge.Right => new(bounds.MaxX - offset, bounds.MidY),
            _ => new(bounds.MidX, bounds.MaxY - offset)
        };
    }

    /// <summary>The tuning the product runs with.</summary>
    public static readonly DockedOrbTuning Default = new();
}
