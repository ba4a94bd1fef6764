namespace Cortex.App.Island;

/// <summary>What made the roam read the room again.</summary>
public enum DockedOrbRoamTrigger
{
    Foreground,
    Desktop,
    MouseUp,
    MoveSizeEnd,
    Tick,
    Due,
    Periodic = Tick,
    ForegroundChanged = Foreground,
    DwellElapsed = Due,
}
