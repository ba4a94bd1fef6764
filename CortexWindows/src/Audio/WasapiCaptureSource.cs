using Cortex.Core.Audio;
using Cortex.Core.Audio.Devices;
using NAudio.CoreAudioApi;

namespace Cortex.Windows.Audio;

/// <summary>
/// The microphone through WASAPI, as 16 kHz mono PCM frames. Each start opens the picked
/// microphone if Windows still lists it, otherwise the default for the call's route, so a changed
/// setting reaches the next start without rebuilding the source.
/// </summary>
public sealed class WasapiCaptureSource(Func<CallOutputRoute> route, Func<string?> picked, Action<string> log)
    : IAudioCaptureSource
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
            var device = WasapiRoles.Open(devices, AudioFlow.Capture, picked(), WasapiRoles.For(route()))
                ?? throw new InvalidOperationException("Windows lists no microphone");
            run = WasapiCaptureRun.Start(device, false, (pcm, level) => Captured?.Invoke(pcm, level), OnStopped);
            log($"[mic] capture started device={device.FriendlyName}");
        }
        finally
        {
            gate.Release();
        }
    }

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

    private void OnStopped(Exception? error)
    {
        if (error is not null)
            log($"[mic] capture stopped error={error.GetType().Name}");
    }
}
