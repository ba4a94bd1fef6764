namespace Cortex.App.Island;

/// <summary>What the docked orb's listen card shows: listening for a question, thinking about it, or its answer.</summary>
public enum DockedOrbListenKind
{
    Listening,
    Thinking,
    Answer,
    Listen = Listening,
    Ask = Thinking,
}
