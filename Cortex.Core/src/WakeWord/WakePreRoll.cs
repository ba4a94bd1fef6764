using Cortex.Core.Voice;

namespace Cortex.Core.WakeWord;

/// <summary>
/// The last moments of microphone sound before and around a wake, so a command said straight
/// after the wake phrase is not lost while the recognizer opens: the spotter's frames are kept in
/// a ring (16 kHz 16-bit mono), and <see cref="Ahead"/> puts them in front of a live microphone.
/// </summary>
public sealed class WakePreRoll
{
    private const int BytesPerSecond = 32_000;

    private readonly object gate = new();
    private readonly byte[] ring;
    private readonly TimeSpan fresh;
    private readonly TimeProvider time;
    private int start;
    private int count;
    private long? wokeAt;

    public WakePreRoll(TimeSpan keep, TimeSpan fresh, TimeProvider? time = null)
    {
        // Whole samples only, so the kept sound never starts halfway through one.
        ring = new byte[Math.Max(2, (int)(keep.TotalSeconds * BytesPerSecond) & ~1)];
        this.fresh = fresh;
        this.time = time ?? TimeProvider.System;
    }

    /// <summary>Keeps a frame the spotter heard, dropping the oldest sound once the ring is full.</summary>
    public void Hear(ReadOnlySpan<byte> pcm)
    {
        lock (gate)
        {
            if (pcm.Length >= ring.Length)
            {
                pcm[^ring.Length..].CopyTo(ring);
                start = 0;
                count = ring.Length;
                return;
            }
            foreach (var b in pcm)
            {
                ring[(start + count) % ring.Length] = b;
                if (count < ring.Length)
                    count++;
                else
                    start = (start + 1) % ring.Length;
            }
        }
    }

    /// <summary>The wake phrase was heard now.</summary>
    public void Woke()
    {
        lock (gate)
            wokeAt = time.GetTimestamp();
    }

    /// <summary>Whether the last wake was recent enough that what follows is addressed to the assistant.</summary>
    public bool IsFresh()
    {
        lock (gate)
            return wokeAt is { } at && time.GetElapsedTime(at) <= fresh;
    }

    /// <summary>The kept sound, oldest first; taking it empties the ring so it is replayed once.</summary>
    public byte[] Take()
    {
        lock (gate)
        {
            var kept = new byte[count];
            for (var i = 0; i < count; i++)
                kept[i] = ring[(start + i) % ring.Length];
            start = 0;
            count = 0;
            return kept;
        }
    }

    /// <summary>A microphone that first hands over the kept sound, then the live one's frames.</summary>
    public IAudioDevice Ahead(IAudioDevice live) => new Replaying(this, live);

    private sealed class Replaying(WakePreRoll preRoll, IAudioDevice live) : IAudioDevice
    {
        private Action<ReadOnlyMemory<byte>, double>? captured;

        public event Action<ReadOnlyMemory<byte>, double>? Captured
        {
            add
            {
                captured += value;
                live.Captured += value;
            }
            remove
            {
                captured -= value;
                live.Captured -= value;
            }
        }

        public bool OutputMuted
        {
            get => live.OutputMuted;
            set => live.OutputMuted = value;
        }

        public async Task StartCaptureAsync(CancellationToken ct)
        {
            var kept = preRoll.Take();
            if (kept.Length > 0)
                captured?.Invoke(kept, Peak(kept));
            await live.StartCaptureAsync(ct).ConfigureAwait(false);
        }

        public Task StopCaptureAsync() => live.StopCaptureAsync();

        public void Play(ReadOnlyMemory<byte> pcm) => live.Play(pcm);

        public void StopPlayback() => live.StopPlayback();

        public ValueTask DisposeAsync() => live.DisposeAsync();

        private static double Peak(byte[] pcm)
        {
            var peak = 0;
            for (var i = 0; i + 1 < pcm.Length; i += 2)
                peak = Math.Max(peak, Math.Abs((int)(short)(pcm[i] | pcm[i + 1] << 8)));
            return peak / 32768d;
        }
    }
}
