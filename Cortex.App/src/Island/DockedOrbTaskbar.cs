namespace Cortex.App.Island;

/// <summary>Where the docked Orb's arrow faces, derived from one taskbar side:
/// it faces away from the taskbar - derived, never a second setting to drift.</summary>
public static class DockedOrbTaskbar
{
    /// <summary>Facing away from the taskbar's edge.</summary>
    public static DockedOrbFacing Away(this TaskbarEdge taskbar) => taskbar switch
    {
        TaskbarEdge.Top => DockedOrbFacing.Down,
        TaskbarEdge.Left => DockedOrbFacing.Right,
        TaskbarEdge.Right => DockedOrbFacing.Left,
        _ => DockedOrbFacing.Up,
    };

    /// <summary>The other end of the arrow's axis.</summary>
    public static DockedOrbFacing Opposite(this DockedOrbFacing facing) => facing switch
    {
        DockedOrbFacing.Up => DockedOrbFacing.Down,
        DockedOrbFacing.Down => DockedOrbFacing.Up,
        DockedOrbFacing.Left => DockedOrbFacing.Right,
        _ => DockedOrbFacing.Left,
    };

    /// <summary>Whether the facing lies on the vertical axis (up or down).</summary>
    public static bool Upright(this DockedOrbFacing facing) => facing is DockedOrbFacing.Up or DockedOrbFacing.Down;
}
