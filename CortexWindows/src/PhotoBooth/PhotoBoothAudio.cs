using System.Runtime.InteropServices;
using Cortex.Core.Audio.Devices;
using Cortex.Core.Voice;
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
    Func<string?> microphone, Func<string?> speakers) : IAudioDevice
{
    /// <summary>The rate of the voice handed to <see cref="Play"/>.</summary>
    public const int VoiceRate = 16_000;

    private readonly SemaphoreSlim gate = new(1, 1);
    private WasapiCaptureRun? capture;
    private WasapiOut? output;
    private BufferedWaveProvider? voice;

    public event Action<ReadOnlyMemory<byte>, double>? Captured;

    /// <summary>The microphone stopped on its own (unplugged, taken away): why.</summary>
    public event Action<string>? Lost;

    public bool OutputMuted { get; set; }

    public async Task StartCaptureAsync(CancellationToken ct)
    {
        await gate.WaitAsync(ct).ConfigureAwait(false);
        try
        {
            if (capture is null)
                Open();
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
            await CloseAsync().ConfigureAwait(false);
        }
        finally
        {
            gate.Release();
        }
    }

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

    private void Open()
    {
        using var devices = new MMDeviceEnumerator();
        var mic = WasapiRoles.Open(devices, AudioFlow.Capture, microphone(), Role.Console)
            ?? throw new InvalidOperationException("Windows lists no microphone");
        var captureScheduled = new Scheduled(task, log);
        capture = WasapiCaptureRun.Start(mic, false,
            (pcm, level) =>
            {
                captureScheduled.Once();
                Captured?.Invoke(pcm, level);
            },
            error =>
            {
                if (error is null) return;
                log($"[photo-booth] audio capture stopped error={error.GetType().Name}");
                Lost?.Invoke(error.GetType().Name);
            });
        var queue = new BufferedWaveProvider(new WaveFormat(VoiceRate, 16, 1))
        {
            BufferDuration = TimeSpan.FromSeconds(60),
            DiscardOnBufferOverflow = true,
        };
        var speaker = WasapiRoles.Open(devices, AudioFlow.Render, speakers(), Role.Console)
            ?? throw new InvalidOperationException("Windows lists no speakers");
        var player = new WasapiOut(speaker, AudioClientShareMode.Shared, true, latencyMs);
        player.Init(new ScheduledProvider(queue, new Scheduled(task, log)));
        player.Play();
        output = player;
        voice = queue;
        log($"[photo-booth] audio open latency_ms={latencyMs}");
    }

    private async Task CloseAsync()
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
