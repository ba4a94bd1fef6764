using Cortex.Core.Audio;
using Cortex.Core.Audio.Devices;
using NAudio.CoreAudioApi;

namespace Cortex.Windows.Audio;

/// <summary>
/// What the PC plays, heard through WASAPI loopback on the default output, as 16 kHz mono PCM
/// frames. Windows sends nothing while nothing plays.
/// </summary>
public sealed class WasapiLoopbackSource : WasapiSource, ISystemAudioSource
{
    /// <summary>Lines for the app's log.</summary>
    public event Action<string>? Log;

    private protected override WasapiCaptureRun Open(MMDeviceEnumerator devices, Action<ReadOnlyMemory<byte>, double> captured)
    {
        var device = WasapiRoles.Open(devices, AudioFlow.Render, null, Role.Console)
            ?? throw new InvalidOperationException("Windows lists no output to listen to");
        var run = WasapiCaptureRun.Start(device, true, captured,
            error => { if (error is not null) Log?.Invoke($"[loopback] stopped error={error.GetType().Name}"); });
        Log?.Invoke($"[loopback] started device={device.FriendlyName}");
        return run;
    }
}
