namespace Cortex.Core.WakeWord;

/// <summary>Where listening for the wake phrase stands.</summary>
public enum WakePhase
{
    /// <summary>Turned on, but nothing is listening yet.</summary>
    Starting,
    Listening,
    Hearing,
    NeedsSetup,
    MicUnavailable,
    AudioStalled,
    Unavailable,
}
