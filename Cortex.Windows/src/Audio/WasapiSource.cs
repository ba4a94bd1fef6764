using NAudio.CoreAudioApi;

namespace Cortex.Windows.Audio;

/// <summary>
/// A WASAPI capture as 16 kHz mono PCM frames: a start opens the device the subclass picks, a
/// stop closes it, and starting twice or stopping while stopped does nothing.
/// </summary>
public abstract class WasapiSource : IAsyncDisposable
{
    private readonly SemaphoreSlim gate = new(1, 1);
    private WasapiCaptureRun? run;

    public event Action<ReadOnlyMemory<byte>, double>? Captured;

    /// <summary>The endpoint id being captured now; null while stopped.</summary>
    public string? DeviceId => run?.DeviceId;

    public async Task StartAsync(CancellationToken ct)
    {
        await gate.WaitAsync(ct).ConfigureAwait(false);
        try
        {
            if (run is not null)
                return;
            using var devices = new MMDeviceEnumerator();
            run = Open(devices, (pcm, level) => Captured?.Invoke(pcm, level));
        }
        finally
        {
            gate.Release();
        }
    }

    /// <summary>Opens the device to capture and starts it.</summary>
    private protected abstract WasapiCaptureRun Open(MMDeviceEnumerator devices, Action<ReadOnlyMemory<byte>, double> captured);

    public async Task StopAsync()
    {
        await gate.WaitAsync().ConfigureAwait(false);
        try
        {
            if (run is not { } current)
                return;
            run = null;
            await current.StopAsync().ConfigureAwait(false);
            current.Dispose();
        }
        finally
        {
            gate.Release();
        }
    }

    public async ValueTask DisposeAsync()
    {
        await StopAsync().ConfigureAwait(false);
        gate.Dispose();
    }
}
