namespace Cortex.Core.Sessions.Notetake;

/// <summary>Where a meeting recorded on this PC has got to once it stopped.</summary>
public enum LocalMeetingStatus
{
    /// <summary>Its notes are being written.</summary>
    Finalising,
    /// <summary>Written and kept.</summary>
    Kept,
    /// <summary>Stopped with no sound captured.</summary>
    NoAudioCaptured,
    /// <summary>Never stopped: the app went away while it recorded.</summary>
    Unstopped,
}
