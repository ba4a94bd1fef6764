namespace Cortex.App.Island;

/// <summary>Which picture the meeting island draws for the recording's state.</summary>
public enum IslandMeetingPhase
{
    /// <summary>Connecting, or the notetaking mode is not on yet.</summary>
    Starting,
    /// <summary>Recording with the microphone on.</summary>
    Recording,
    /// <summary>Recording with the microphone off.</summary>
    MicOff,
    /// <summary>The link dropped and is coming back.</summary>
    Reconnecting,
    /// <summary>The meeting is being closed and its notes saved.</summary>
    Finishing,
    /// <summary>The recording could not start or broke off.</summary>
    Failed,
}
