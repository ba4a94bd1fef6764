using System.Runtime.InteropServices;
using Cortex.Core.Audio.Devices;
using Cortex.Windows.Audio;
using NAudio.CoreAudioApi;
using NAudio.Wave;

namespace Cortex.Windows.PhotoBooth;

/// <summary>
/// The booth's audio through WASAPI: the picked microphone as 16 kHz mono PCM frames and the
/// booth's 16 kHz voice to the picked speakers (each the console default when none is picked or
/// it is gone), with a short output latency and both audio threads registered with the
/// multimedia class scheduler under one task ("Pro Audio"), so a busy model does not starve them.
/// </summary>
public sealed class PhotoBoothAudio(Action<string> log, int latencyMs, string task,
    Func<string?> microphone, Func<string?> speakers) : WasapiDuplexDevice
{
    /// <summary>The microphone stopped on its own (unplugged, taken away): why.</summary>
    public event Action<string>? Lost;

    private protected override void Open()
    {
        using var devices = new MMDeviceEnumerator();
        var mic = WasapiRoles.Open(devices, AudioFlow.Capture, microphone(), Role.Console)
            ?? throw new InvalidOperationException("Windows lists no microphone");
        var captureScheduled = new Scheduled(task, log);
        capture = WasapiCaptureRun.Start(mic, false,
            (pcm, level) =>
            {
                captureScheduled.Once();
                OnCaptured(pcm, level);
            },
            error =>
            {
                if (error is null) return;
                log($"[photo-booth] audio capture stopped error={error.GetType().Name}");
                Lost?.Invoke(error.GetType().Name);
            });
        var queue = NewVoiceQueue();
        var speaker = WasapiRoles.Open(devices, AudioFlow.Render, speakers(), Role.Console)
            ?? throw new InvalidOperationException("Windows lists no speakers");
        var player = new WasapiOut(speaker, AudioClientShareMode.Shared, true, latencyMs);
        player.Init(new ScheduledProvider(queue, new Scheduled(task, log)));
        player.Play();
        output = player;
        voice = queue;
        log($"[photo-booth] audio open latency_ms={latencyMs}");
    }

    /// <summary>Registers the thread it first runs on with the multimedia class scheduler.</summary>
    private sealed class Scheduled(string task, Action<string> log)
    {
        private int done;

        public void Once()
        {
            if (Interlocked.Exchange(ref done, 1) == 1)
                return;
            uint index = 0;
            if (AvSetMmThreadCharacteristicsW(task, ref index) == 0)
                log($"[photo-booth] audio thread not scheduled task={task} error={Marshal.GetLastPInvokeError()}");
        }

        [DllImport("avrt.dll", CharSet = CharSet.Unicode, SetLastError = true)]
        private static extern nint AvSetMmThreadCharacteristicsW(string taskName, ref uint taskIndex);
    }

    /// <summary>The voice queue, read on the render thread once it is scheduled.</summary>
    private sealed class ScheduledProvider(IWaveProvider inner, Scheduled scheduled) : IWaveProvider
    {
        public WaveFormat WaveFormat => inner.WaveFormat;

        public int Read(byte[] buffer, int offset, int count)
        {
            scheduled.Once();
            return inner.Read(buffer, offset, count);
        }
    }
}
