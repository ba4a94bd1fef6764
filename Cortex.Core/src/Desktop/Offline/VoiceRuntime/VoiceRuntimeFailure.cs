namespace Cortex.Core.Desktop.Offline.VoiceRuntime;

/// <summary>How the latest start of the voice runtime failed.</summary>
public enum VoiceRuntimeFailure
{
    None,
    /// <summary>The speech server never answered, so the runtime was not started.</summary>
    SpeechServerDown,
    /// <summary>The runtime's start exited with an error.</summary>
    Exited,
    /// <summary>It started, but nothing answers at its address.</summary>
    NotAnswering,
}
