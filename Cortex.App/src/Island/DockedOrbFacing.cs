namespace Cortex.App.Island;

/// <summary>The way the docked orb's panel, arrow or arc opens from the orb.</summary>
public enum DockedOrbFacing
{
    Up,
    Down,
    Left,
    Right,
    Beneath = Down,
}
