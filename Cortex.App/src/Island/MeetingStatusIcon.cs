namespace Cortex.App.Island;

/// <summary>The meeting status icon's state.</summary>
public enum MeetingStatusIcon
{
    Connecting,
    Listening,
    Thinking,
    Speaking,
    Done,
    NoAudio,
    MicOff,
    Warning,
    Error,
}
