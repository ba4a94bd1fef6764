namespace Cortex.Core.Desktop.PushToTalk;

/// <summary>What the dictation key asks of the app's call and of whatever else holds the microphone:
/// whether a call is up and muted, the offline commands, a meeting, a coding tour or Tour Booth.</summary>
public interface IPushToTalkCall
{
    /// <summary>True while a call is active.</summary>
    bool IsUp { get; }

    /// <summary>Whether the call has its mic off.</summary>
    bool IsMuted { get; }

    /// <summary>Mutes or unmutes the call's mic.</summary>
    void SetMicMuted(bool muted);

    /// <summary>Whether the offline commands are carrying a turn.</summary>
    bool OfflineCommandsOn { get; }

    /// <summary>Stops the offline commands.</summary>
    void StopOfflineCommands();

    /// <summary>Whether a meeting is recording.</summary>
    bool MeetingRecording { get; }

    /// <summary>Whether a coding tour is reading its narration aloud.</summary>
    bool CodingTourListens { get; }

    /// <summary>Whether Tour Booth is reading its spoken story aloud.</summary>
    bool BoothListens { get; }
}
