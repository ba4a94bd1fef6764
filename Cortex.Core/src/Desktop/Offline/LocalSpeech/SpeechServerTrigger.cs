namespace Cortex.Core.Desktop.Offline.LocalSpeech;

/// <summary>
/// Why the speech server was started. The composition names some reasons after what happened
/// (Launch, Resumed) and the status line after what it means (Assistant, Woke), so those share
/// a value.
/// </summary>
public enum SpeechServerTrigger
{
    /// <summary>Started by you (the default).</summary>
    UserAction,
    /// <summary>Restarted by you.</summary>
    You,
    /// <summary>The assistant opened.</summary>
    Assistant,
    /// <summary>Same as <see cref="Assistant"/>.</summary>
    Launch = Assistant,
    /// <summary>Work offline turned on.</summary>
    WorkOffline,
    /// <summary>Same as <see cref="WorkOffline"/>.</summary>
    WorkOfflineChanged = WorkOffline,
    /// <summary>Work offline turned off and the parts it released come back.</summary>
    WorkOfflineOff,
    /// <summary>The PC woke.</summary>
    Woke,
    /// <summary>Same as <see cref="Woke"/>.</summary>
    Resumed = Woke,
    /// <summary>It stopped answering.</summary>
    Silent,
    /// <summary>Same as <see cref="Silent"/>.</summary>
    NoAnswer = Silent,
    /// <summary>Setup finished.</summary>
    Setup,
    /// <summary>Talk on this PC needs it.</summary>
    TalkHere,
    /// <summary>A tour needs it.</summary>
    Tour,
}
