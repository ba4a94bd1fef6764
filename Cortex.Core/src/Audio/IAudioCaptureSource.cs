namespace Cortex.Core.Audio;

/// <summary>
/// Sound taken in from one of the platform's devices as 16 kHz 16-bit mono PCM frames, raised
/// from the device's own thread while started.
/// </summary>
public interface IAudioCaptureSource : IAsyncDisposable
{
    /// <summary>One frame of sound, with its peak level (0..1).</summary>
    event Action<ReadOnlyMemory<byte>, double>? Captured;

    /// <summary>Opens the device; throws <see cref="UnauthorizedAccessException"/> when access is denied.</summary>
    Task StartAsync(CancellationToken ct);

    Task StopAsync();
}
