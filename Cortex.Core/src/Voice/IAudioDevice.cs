namespace Cortex.Core.Voice;

/// <summary>
/// A call's audio: the microphone's 16 kHz PCM frames coming in while captured, and the agent's
/// voice going out. Frames are raised from the device's own thread.
/// </summary>
public interface IAudioDevice : IAsyncDisposable
{
    /// <summary>One frame of microphone audio, with its level (0..1).</summary>
    event Action<ReadOnlyMemory<byte>, double>? Captured;

    /// <summary>Opens the microphone; throws <see cref="UnauthorizedAccessException"/> when access is denied.</summary>
    Task StartCaptureAsync(CancellationToken ct);

    Task StopCaptureAsync();

    /// <summary>Queues the agent's voice to play.</summary>
    void Play(ReadOnlyMemory<byte> pcm);

    /// <summary>Drops whatever voice is queued, for an interruption.</summary>
    void StopPlayback();

    /// <summary>Whether the voice plays silently.</summary>
    bool OutputMuted { get; set; }
}
