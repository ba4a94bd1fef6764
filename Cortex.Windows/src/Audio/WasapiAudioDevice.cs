using System.Collections.Concurrent;
using Cortex.Core.Audio.Devices;
using NAudio.CoreAudioApi;
using NAudio.Wave;

namespace Cortex.Windows.Audio;

/// <summary>
/// A call's audio through WASAPI: the picked microphone (or the default for the call's route) as
/// 16 kHz mono PCM frames, and the agent's 16 kHz voice queued to the picked output. A picked
/// device that fails to open is remembered as refused and the default is used instead.
/// </summary>
public sealed class WasapiAudioDevice(AudioDeviceChoice choice, Func<CallOutputRoute> route, Action<string> log) : WasapiDuplexDevice
{
    private readonly ConcurrentDictionary<(AudioFlow, string), bool> refused = new();
    private string? renderId;

    /// <summary>Whether the call's audio is open.</summary>
    public bool IsRunning => capture is not null;

    /// <summary>The microphone in use; null while stopped.</summary>
    public string? CaptureDeviceId => capture?.DeviceId;

    /// <summary>The output in use; null while stopped.</summary>
    public string? RenderDeviceId => renderId;

    /// <summary>Whether this device failed to open when it was picked for the flow.</summary>
    public bool Refused(AudioFlow flow, string id) => refused.ContainsKey((flow, id));

    /// <summary>Forgets that the device picked for the flow was refused, so that it is opened again, now if the call's audio is open.</summary>
    public void Retry(AudioFlow flow)
    {
        if (choice.Saved(flow) is { } picked)
            refused.TryRemove((flow, picked), out _);
        Reselect();
    }

    /// <summary>Reopens both devices on what is picked now, when the call's audio is open.</summary>
    public void Reselect() => _ = Task.Run(async () =>
    {
        await gate.WaitAsync().ConfigureAwait(false);
        try
        {
            if (capture is null)
                return;
            await CloseAsync().ConfigureAwait(false);
            Open();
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

    private protected override void Open()
    {
        using var devices = new MMDeviceEnumerator();
        var role = WasapiRoles.For(route());
        capture = Opened(devices, AudioFlow.Capture, role,
            device => WasapiCaptureRun.Start(device, false, OnCaptured,
                error => { if (error is not null) log($"[audio] capture stopped error={error.GetType().Name}"); }));
        var queue = NewVoiceQueue();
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

    private protected override void Closed() => renderId = null;
}
