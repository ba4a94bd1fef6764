using System.Collections.Generic;

namespace Cortex.App.Settings;

/// <summary>
/// A running download's rate and time left, read from the byte counts seen
/// over the last few seconds.
/// </summary>
public sealed class DownloadPace
{
    /// <summary>How far back the samples reach once there are more than two.</summary>
    public static readonly TimeSpan Over = TimeSpan.FromSeconds(5);

    private readonly TimeProvider clock;
    private readonly Queue<(long At, long Done)> samples;

    public DownloadPace(TimeProvider? time = null)
    {
        clock = time ?? TimeProvider.System;
        samples = new Queue<(long At, long Done)>();
    }

    /// <summary>
    /// Records the bytes done so far and returns the rate and the time left;
    /// each is null until it is knowable.
    /// </summary>
    public (long? BytesPerSecond, TimeSpan? Left) Read(long done, long total)
    {
        long now = clock.GetTimestamp();
        // A sample is added only when the count moves. During a stall the oldest sample ages, and
        // the rate falls toward nothing.
        if (samples.Count == 0 || samples.Last().Done != done)
        {
            samples.Enqueue((now, done));
        }
        // At least two samples are always kept, however old.
        while (samples.Count > 2 && clock.GetElapsedTime(samples.Peek().At, now) > Over)
        {
            samples.Dequeue();
        }

        var (from, fromDone) = samples.Peek();
        double seconds = clock.GetElapsedTime(from, now).TotalSeconds;
        // Needs a span of at least one second and some progress. Example: 10 MB over 4 s gives 2.5
        // MB/s, and 50 MB left gives 20 s.
        long? bytesPerSecond = seconds >= 1 && done > fromDone
            ? (long)((done - fromDone) / seconds)
            : null;
        TimeSpan? left = bytesPerSecond is > 0
            ? TimeSpan.FromSeconds(Math.Max(0, total - done) / (double)bytesPerSecond.Value)
            : null;
        return (bytesPerSecond, left);
    }

    /// <summary>Forgets every sample, for a new download.</summary>
    public void Clear()
    {
        samples.Clear();
    }
}
