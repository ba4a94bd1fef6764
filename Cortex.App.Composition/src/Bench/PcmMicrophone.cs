using Cortex.Core.Voice;

namespace Cortex.App.WinUI.Bench;

/// <summary>
/// A microphone that stands in for the PC's: while capturing it plays out, in real time, the
/// 16 kHz 16-bit mono PCM queued on it, and quiet when nothing is queued. The voice it is handed
/// goes nowhere.
/// </summary>
public class PcmMicrophone : IAudioDevice
{
    /// <summary>One frame: 20 ms at 16 kHz, 16-bit mono.</summary>
    public const int FrameBytes = 640;

    private static readonly TimeSpan FrameTime = TimeSpan.FromMilliseconds(20);

    private readonly object gate = new();
    private readonly Queue<byte> queued = new();
    private CancellationTokenSource? capturing;
    private Task? run;

    public event Action<ReadOnlyMemory<byte>, double>? Captured;

    public bool OutputMuted { get; set; }

    /// <summary>Queues audio to be heard after what is already queued.</summary>
    public void Enqueue(ReadOnlySpan<byte> pcm)
    {
        lock (gate)
        {
            foreach (var b in pcm)
            {
                queued.Enqueue(b);
            }
        }
    }

    public Task StartCaptureAsync(CancellationToken ct)
    {
        lock (gate)
        {
            if (capturing is not null)
            {
                return Task.CompletedTask;
            }
            capturing = new CancellationTokenSource();
            var token = capturing.Token;
            run = Task.Run(() => PlayAsync(token));
        }
        return Task.CompletedTask;
    }

    public async Task StopCaptureAsync()
    {
        Task? stopping;
        lock (gate)
        {
            capturing?.Cancel();
            capturing = null;
            stopping = run;
            run = null;
        }
        if (stopping is not null)
        {
            await stopping.ConfigureAwait(false);
        }
    }

    public void Play(ReadOnlyMemory<byte> pcm)
    {
    }

    public void StopPlayback()
    {
    }

    public ValueTask DisposeAsync() => new(StopCaptureAsync());

    /// <summary>The frame's level (0..1): its root mean square over full scale.</summary>
    public static double Level(ReadOnlySpan<byte> frame)
    {
        double sum = 0;
        var samples = frame.Length / 2;
        for (var i = 0; i + 1 < frame.Length; i += 2)
        {
            double sample = (short)(frame[i] | frame[i + 1] << 8);
            sum += sample * sample;
        }
        return samples == 0 ? 0 : Math.Sqrt(sum / samples) / 32768.0;
    }

    private async Task PlayAsync(CancellationToken token)
    {
        var clock = System.Diagnostics.Stopwatch.StartNew();
        long sent = 0;
        try
        {
            while (!token.IsCancellationRequested)
            {
                // Frames are sent as their time comes, catching up after a late wake.
                var due = (long)(clock.Elapsed / FrameTime);
                for (; sent < due && !token.IsCancellationRequested; sent++)
                {
                    var frame = NextFrame();
                    Captured?.Invoke(frame, Level(frame));
                }
                await Task.Delay(FrameTime, token).ConfigureAwait(false);
            }
        }
        catch (OperationCanceledException)
        {
        }
    }

    private byte[] NextFrame()
    {
        var frame = new byte[FrameBytes];
        lock (gate)
        {
            for (var i = 0; i < frame.Length && queued.Count > 0; i++)
            {
                frame[i] = queued.Dequeue();
            }
        }
        return frame;
    }
}
