namespace Cortex.Core.Voice;

/// <summary>Where a call engine's call stands.</summary>
public enum CallPhase
{
    Idle,
    Connecting,
    Live,
    Reconnecting,
    Ended,
}
