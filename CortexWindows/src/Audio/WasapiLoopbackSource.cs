using Cortex.Core.Audio;
using Cortex.Core.Audio.Devices;
using NAudio.CoreAudioApi;

namespace Cortex.Windows.Audio;

/// <summary>
/// What the PC plays, heard through WASAPI loopback on the default output, as 16 kHz mono PCM
/// frames. Windows sends nothing while nothing plays.
/// </summary>
public sealed class WasapiLoopbackSource : ISystemAudioSource
{
    private readonly SemaphoreSlim gate = new(1, 1);
    private WasapiCaptureRun? run;

    public event Action<ReadOnlyMemory<byte>, double>? Captured;

    /// <summary>Lines for the app's log.</summary>
    public event Action<string>? Log;

    public async Task StartAsync(CancellationToken ct)
    {
        await gate.WaitAsync(ct).ConfigureAwait(false);
        try
        {
            if (run is not null)
                return;
            using var devices = new MMDeviceEnumerator();
            var device = WasapiRoles.Open(devices, AudioFlow.Render, null, Role.Console)
                ?? throw new InvalidOperationException("Windows lists no output to listen to");
            run = WasapiCaptureRun.Start(device, true, (pcm, level) => Captured?.Invoke(pcm, level),
                error => { if (error is not null) Log?.Invoke($"[loopback] stopped error={error.GetType().Name}"); });
            Log?.Invoke($"[loopback] started device={device.FriendlyName}");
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
}
