namespace Cortex.Wire.Sessions;

/// <summary>How a session opens toward the other side: greeted means the assistant introduces itself first.</summary>
public enum SessionIntroStates
{
    Greeted,
}
