using System.Collections.Concurrent;
using Cortex.Core.Audio.Devices;
using Cortex.Core.Voice;
using NAudio.CoreAudioApi;
using NAudio.Wave;

namespace Cortex.Windows.Audio;

/// <summary>
/// A call's audio through WASAPI: the picked microphone (or the default for the call's route) as
/// 16 kHz mono PCM frames, and the agent's 16 kHz voice queued to the picked output. A picked
/// device that fails to open is remembered as refused and the default is used instead.
/// </summary>
public sealed class WasapiAudioDevice(AudioDeviceChoice choice, Func<CallOutputRoute> route, Action<string> log) : IAudioDevice
{
    /// <summary>The rate of the voice handed to <see cref="Play"/>.</summary>
    public const int VoiceRate = 16_000;

    private readonly SemaphoreSlim gate = new(1, 1);
    private readonly ConcurrentDictionary<(AudioFlow, string), bool> refused = new();
    private WasapiCaptureRun? capture;
    private WasapiOut? output;
    private BufferedWaveProvider? voice;
    private string? renderId;

    public event Action<ReadOnlyMemory<byte>, double>? Captured;

    public bool OutputMuted { get; set; }

    /// <summary>Whether the call's audio is open.</summary>
    public bool IsRunning => capture is not null;

    /// <summary>The microphone in use; null while stopped.</summary>
    public string? CaptureDeviceId => capture?.DeviceId;

    /// <summary>The output in use; null while stopped.</summary>
    public string? RenderDeviceId => renderId;

    /// <summary>Whether this device failed to open when it was picked for the flow.</summary>
    public bool Refused(AudioFlow flow, string id) => refused.ContainsKey((flow, id));

    public async Task StartCaptureAsync(CancellationToken ct)
    {
        await gate.WaitAsync(ct).ConfigureAwait(false);
        try
        {
            if (capture is null)
                OpenBoth();
        }
        finally
        {
            gate.Release();
        }
    }

    public async Task StopCaptureAsync()
    {
        await gate.WaitAsync().ConfigureAwait(false);
        try
        {
            await CloseBothAsync().ConfigureAwait(false);
        }
        finally
        {
            gate.Release();
        }
    }

    /// <summary>Reopens both devices on what is picked now, when the call's audio is open.</summary>
    public void Reselect() => _ = Task.Run(async () =>
    {
        await gate.WaitAsync().ConfigureAwait(false);
        try
        {
            if (capture is null)
                return;
            await CloseBothAsync().ConfigureAwait(false);
            OpenBoth();
            log("[audio] devices reselected");
        }
        catch (Exception error) when (error is not OutOfMemoryException)
        {
            log($"[audio] reselect failed error={error.GetType().Name}");
        }
        finally
        {
            gate.Release();
        }
    });

    public void Play(ReadOnlyMemory<byte> pcm)
    {
        if (OutputMuted || voice is not { } queue)
            return;
        queue.AddSamples(pcm.ToArray(), 0, pcm.Length);
    }

    public void StopPlayback() => voice?.ClearBuffer();

    public async ValueTask DisposeAsync()
    {
        await StopCaptureAsync().ConfigureAwait(false);
        gate.Dispose();
    }

    private void OpenBoth()
    {
        using var devices = new MMDeviceEnumerator();
        var role = WasapiRoles.For(route());
        capture = Opened(devices, AudioFlow.Capture, role,
            device => WasapiCaptureRun.Start(device, false, (pcm, level) => Captured?.Invoke(pcm, level),
                error => { if (error is not null) log($"[audio] capture stopped error={error.GetType().Name}"); }));
        var queue = new BufferedWaveProvider(new WaveFormat(VoiceRate, 16, 1))
        {
            BufferDuration = TimeSpan.FromSeconds(60),
            DiscardOnBufferOverflow = true,
        };
        output = Opened(devices, AudioFlow.Render, role, device =>
        {
            var player = new WasapiOut(device, AudioClientShareMode.Shared, true, 60);
            player.Init(queue);
            player.Play();
            renderId = device.ID;
            return player;
        });
        voice = queue;
    }

    /// <summary>Opens the picked device of a flow; if it fails, notes it refused and opens the default.</summary>
    private T Opened<T>(MMDeviceEnumerator devices, AudioFlow flow, Role role, Func<MMDevice, T> open)
    {
        var picked = choice.Saved(flow);
        if (picked is not null && !Refused(flow, picked))
        {
            var device = WasapiRoles.Open(devices, flow, picked, role);
            if (device is not null && device.ID == picked)
            {
                try
                {
                    return open(device);
                }
                catch (Exception error) when (error is not UnauthorizedAccessException and not OutOfMemoryException)
                {
                    refused[(flow, picked)] = true;
                    log($"[audio] picked {flow} device refused error={error.GetType().Name}; default used");
                }
            }
        }
        var fallback = WasapiRoles.Open(devices, flow, null, role)
            ?? throw new InvalidOperationException($"Windows lists no {flow} device");
        return open(fallback);
    }

    private async Task CloseBothAsync()
    {
        if (capture is { } running)
        {
            capture = null;
            await running.StopAsync().ConfigureAwait(false);
            running.Dispose();
        }
        output?.Stop();
        output?.Dispose();
        output = null;
        voice = null;
        renderId = null;
    }
}
