namespace Cortex.App.Island;

/// <summary>
/// Where the island is in its interaction cycle.
/// </summary>
public enum IslandPhase
{
    /// <summary>
    /// Resting is the first member, so it is the enum's default value of zero.
    /// </summary>
    Resting,
    /// <summary>The left mouse button is held while the pointer is still over it.</summary>
    Pressed,
    /// <summary>The pointer moved while the button was held.</summary>
    Dragging,
    Arming,
    Growing,
    Call,
    Shrinking,
    Minimal,
    Folded = Resting,
    Opening = Growing,
    Open = Call,
    Folding = Shrinking,
}
