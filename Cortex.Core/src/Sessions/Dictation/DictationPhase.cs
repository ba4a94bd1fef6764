namespace Cortex.Core.Sessions.Dictation;

/// <summary>Where a dictation stands.</summary>
public enum DictationPhase
{
    Idle,
    Connecting,
    Listening,
    Failed,
}
