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
    : WasapiSource, IAudioCaptureSource
{
    private protected override WasapiCaptureRun Open(MMDeviceEnumerator devices, Action<ReadOnlyMemory<byte>, double> captured)
    {
        var device = WasapiRoles.Open(devices, AudioFlow.Capture, picked(), WasapiRoles.For(route()))
            ?? throw new InvalidOperationException("Windows lists no microphone");
        var run = WasapiCaptureRun.Start(device, false, captured, OnStopped);
        log($"[mic] capture started device={device.FriendlyName}");
        return run;
    }

    private void OnStopped(Exception? error)
    {
        if (error is not null)
            log($"[mic] capture stopped error={error.GetType().Name}");
    }
}
