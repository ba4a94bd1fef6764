namespace Cortex.Core.Voice;

/// <summary>
/// A call's audio with no hardware: the microphone hears only what is fed to it, and the voice is
/// counted rather than played. For headless runs.
/// </summary>
public sealed class SilentAudioDevice : IAudioDevice
{
    private volatile bool _capturing;
    private long _played;

    public event Action<ReadOnlyMemory<byte>, double>? Captured;

    public bool OutputMuted { get; set; }

    /// <summary>Whether the microphone is open.</summary>
    public bool Capturing => _capturing;

    /// <summary>How many bytes of voice were handed to play.</summary>
    public long PlayedBytes => Interlocked.Read(ref _played);

    /// <summary>Hands a frame to the call as if the microphone heard it; dropped while not capturing.</summary>
    public void Feed(byte[] pcm)
    {
        if (!_capturing) return;
        Captured?.Invoke(pcm, Level(pcm));
    }

    public Task StartCaptureAsync(CancellationToken ct)
    {
        _capturing = true;
        return Task.CompletedTask;
    }

    public Task StopCaptureAsync()
    {
        _capturing = false;
        return Task.CompletedTask;
    }

    public void Play(ReadOnlyMemory<byte> pcm) => Interlocked.Add(ref _played, pcm.Length);

    public void StopPlayback()
    {
    }

    public ValueTask DisposeAsync()
    {
        _capturing = false;
        return ValueTask.CompletedTask;
    }

    /// <summary>The frame's peak as a share of full scale, from its 16-bit samples.</summary>
    private static double Level(byte[] pcm)
    {
        var peak = 0;
        for (var i = 0; i + 1 < pcm.Length; i += 2)
            peak = Math.Max(peak, Math.Abs((int)(short)(pcm[i] | pcm[i + 1] << 8)));
        return peak / 32768d;
    }
}
