namespace Cortex.Core.Desktop.Offline.LocalSpeech;

/// <summary>Lets a progress report through at most once an <see cref="Interval"/>, so the page isn't redrawn for every chunk.</summary>
public sealed class SpeechServerProgressThrottle(TimeProvider time)
{
    public static readonly TimeSpan Interval = TimeSpan.FromMilliseconds(250);

    private DateTimeOffset last = DateTimeOffset.MinValue;

    /// <summary>Whether a report is due now; counts it as sent when it is.</summary>
    public bool Due()
    {
        var now = time.GetUtcNow();
        if (now - last < Interval) return false;
        last = now;
        return true;
    }
}
