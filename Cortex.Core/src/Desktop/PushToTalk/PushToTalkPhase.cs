namespace Cortex.Core.Desktop.PushToTalk;

/// <summary>Where a dictation press stands.</summary>
public enum PushToTalkPhase
{
    /// <summary>Nothing is happening.</summary>
    Idle,
    /// <summary>The microphone is opening.</summary>
    Opening,
    /// <summary>The key is held and the microphone is listening.</summary>
    Listening,
    /// <summary>Words are being written while the key is held.</summary>
    Transcribing,
    /// <summary>Hands-free: a tap locked the microphone open.</summary>
    LockedListening,
    /// <summary>The press stopped and its last words are being written.</summary>
    StopTranscribing,
    /// <summary>The press finished, with its outcome line.</summary>
    Finished,
    /// <summary>Hands-free, as the dictation pill names it.</summary>
    HandsFree = LockedListening,
    /// <summary>Stopping, as the dictation pill names it.</summary>
    Stopping = StopTranscribing,
    /// <summary>A failed press, as the guided tour names it: it finishes with its failure line.</summary>
    CopyFailed = Finished,
}
