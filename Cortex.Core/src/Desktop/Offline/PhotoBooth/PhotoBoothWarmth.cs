namespace Cortex.Core.Desktop.Offline.PhotoBooth;

/// <summary>
/// How far a booth call has warmed up: the model's prefill, the voice (Aura) and the set openers,
/// and the face look, each in ms from the call's start once done; whether the prefill or the
/// voice failed.
/// </summary>
public sealed record PhotoBoothWarmth(
    bool PrefillFailed,
    long? PrefillMs,
    long? AuraMs,
    long? OpenersMs,
    long? LookMs,
    int VoiceFailures)
{
    /// <summary>Whether the voice failed to warm (at least once since the last success).</summary>
    public bool VoiceFailed => VoiceFailures > 0;

    /// <summary>Whether every step has warmed and none failed.</summary>
    public bool Ready => !PrefillFailed && !VoiceFailed
        && PrefillMs is not null && AuraMs is not null && OpenersMs is not null && LookMs is not null;

    /// <summary>The line shown when memory is short, naming the app holding the most when known.</summary>
    public static string LowMemory(string? biggestApp) => biggestApp is { Length: > 0 }
        ? $"This PC is low on memory. Closing {biggestApp} will make the photo booth faster."
        : "This PC is low on memory. Closing other apps will make the photo booth faster.";
}
