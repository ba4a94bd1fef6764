using System.Buffers.Binary;

namespace Cortex.Core.Audio;

/// <summary>
/// A recorded clip heard as if the PC were playing it: 16 kHz 16-bit mono PCM raised in 20 ms
/// frames at the pace it would play, from start to end, once.
/// </summary>
public sealed class ClipAudioSource : ISystemAudioSource
{
    const int BytesPerSecond = 32_000;
    const int FrameBytes = 640;
    static readonly TimeSpan FrameTime = TimeSpan.FromMilliseconds(20);

    readonly byte[] pcm;
    CancellationTokenSource? playing;
    Task? run;

    public ClipAudioSource(byte[] pcm) => this.pcm = pcm;

    public event Action<ReadOnlyMemory<byte>, double>? Captured;

    /// <summary>Raised once the whole clip has been heard.</summary>
    public event Action? Finished;

    /// <summary>How long the clip plays.</summary>
    public TimeSpan Length => TimeSpan.FromSeconds(pcm.Length / (double)BytesPerSecond);

    /// <summary>
    /// The PCM samples of a WAV file that holds 16 kHz 16-bit mono PCM; null for anything else.
    /// </summary>
    public static byte[]? ReadWav(byte[] wav)
    {
        var span = wav.AsSpan();
        if (span.Length < 12 || !span[..4].SequenceEqual("RIFF"u8) || !span[8..12].SequenceEqual("WAVE"u8)) return null;
        bool format = false;
        int at = 12;
        while (at + 8 <= span.Length)
        {
            var id = span.Slice(at, 4);
            int size = BinaryPrimitives.ReadInt32LittleEndian(span.Slice(at + 4, 4));
            int body = at + 8;
            if (size < 0 || body + size > span.Length) size = span.Length - body;
            if (id.SequenceEqual("fmt "u8))
            {
                if (size < 16) return null;
                var fmt = span.Slice(body, 16);
                format = BinaryPrimitives.ReadInt16LittleEndian(fmt) == 1
                    && BinaryPrimitives.ReadInt16LittleEndian(fmt[2..]) == 1
                    && BinaryPrimitives.ReadInt32LittleEndian(fmt[4..]) == 16_000
                    && BinaryPrimitives.ReadInt16LittleEndian(fmt[14..]) == 16;
                if (!format) return null;
            }
            else if (id.SequenceEqual("data"u8))
            {
                return format ? span.Slice(body, size & ~1).ToArray() : null;
            }
            // Chunks are padded to an even length.
            at = body + size + (size & 1);
        }
        return null;
    }

    public Task StartAsync(CancellationToken ct)
    {
        var cts = new CancellationTokenSource();
        playing = cts;
        run = Task.Run(() => PlayAsync(cts.Token), CancellationToken.None);
        return Task.CompletedTask;
    }

    async Task PlayAsync(CancellationToken ct)
    {
        using var timer = new PeriodicTimer(FrameTime);
        for (int at = 0; at < pcm.Length; at += FrameBytes)
        {
            if (!await timer.WaitForNextTickAsync(ct).ConfigureAwait(false)) return;
            var frame = pcm.AsMemory(at, Math.Min(FrameBytes, pcm.Length - at));
            Captured?.Invoke(frame, Peak(frame.Span));
        }
        Finished?.Invoke();
    }

    /// <summary>The loudest sample of a frame, 0..1.</summary>
    static double Peak(ReadOnlySpan<byte> frame)
    {
        int peak = 0;
        for (int i = 0; i + 1 < frame.Length; i += 2)
            peak = Math.Max(peak, Math.Abs((int)BinaryPrimitives.ReadInt16LittleEndian(frame[i..])));
        return peak / 32768d;
    }

    public async Task StopAsync()
    {
        if (playing is not { } cts) return;
        playing = null;
        cts.Cancel();
        try
        {
            if (run is not null) await run.ConfigureAwait(false);
        }
        catch (OperationCanceledException)
        {
        }
        cts.Dispose();
    }

    public ValueTask DisposeAsync() => new(StopAsync());
}
