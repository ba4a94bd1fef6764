using System.Globalization;
using System.Text;

namespace Cortex.Core.Desktop.Offline.PhotoBooth;

/// <summary>
/// The event's running counts: visitors, photos, shares, each reply turn's time to first audio
/// and playback underruns, and the judge's verdicts; written as one health line every
/// <see cref="Every"/>. Safe to count from any thread.
/// </summary>
public sealed class PhotoBoothHealth
{
    /// <summary>How often the event logs its health line.</summary>
    public static readonly TimeSpan Every = TimeSpan.FromMinutes(5);

    /// <summary>How many of the latest timings the percentiles are taken over.</summary>
    private const int Kept = 200;

    private readonly TimeProvider time;
    private readonly DateTimeOffset started;
    private readonly object gate = new();
    private readonly List<long> firstAudio = new();
    private readonly List<long> judgeMs = new();
    private int visitors;
    private int photos;
    private int shared;
    private int turns;
    private int silentTurns;
    private int underruns;
    private int verdicts;
    private int flagged;
    private int missed;

    public PhotoBoothHealth(TimeProvider time)
    {
        this.time = time;
        this.started = time.GetUtcNow();
    }

    /// <summary>How long the event has run.</summary>
    public TimeSpan Uptime => this.time.GetUtcNow() - this.started;

    public int Visitors { get { lock (this.gate) return this.visitors; } }

    public int Photos { get { lock (this.gate) return this.photos; } }

    public int Shared { get { lock (this.gate) return this.shared; } }

    /// <summary>The judge's verdicts, how many of them flagged, and how many never came in time.</summary>
    public (int Verdicts, int Flagged, int Missed) Judgements
    {
        get { lock (this.gate) return (this.verdicts, this.flagged, this.missed); }
    }

    /// <summary>A visit began.</summary>
    public void Visitor() { lock (this.gate) this.visitors++; }

    /// <summary>A photo was taken.</summary>
    public void Photo() { lock (this.gate) this.photos++; }

    /// <summary>A photo went to the wall.</summary>
    public void Share() { lock (this.gate) this.shared++; }

    /// <summary>A reply turn played: ms to its first audio (null when none came) and its playback underruns.</summary>
    public void Turn(long? firstAudioMs, int turnUnderruns)
    {
        lock (this.gate)
        {
            this.turns++;
            this.underruns += turnUnderruns;
            if (firstAudioMs is { } ms)
                Keep(this.firstAudio, ms);
            else
                this.silentTurns++;
        }
    }

    /// <summary>The judge answered (flagged or not) or did not in time (null), after <paramref name="ms"/>.</summary>
    public void Judge(bool? flaggedIt, long ms)
    {
        lock (this.gate)
        {
            if (flaggedIt is not { } flag)
            {
                this.missed++;
                return;
            }
            this.verdicts++;
            if (flag)
                this.flagged++;
            Keep(this.judgeMs, ms);
        }
    }

    /// <summary>The time to first audio at quantile <paramref name="q"/> (0..1), in ms; null before any turn.</summary>
    public long? FirstAudio(double q) { lock (this.gate) return Quantile(this.firstAudio, q); }

    /// <summary>The judge's time at quantile <paramref name="q"/> (0..1), in ms; null before any verdict.</summary>
    public long? JudgeMs(double q) { lock (this.gate) return Quantile(this.judgeMs, q); }

    /// <summary>The health line for the log: these counts, the parts' recoveries and <paramref name="stats"/>.</summary>
    public string Line(int recoveries, PhotoBoothProcessStats stats)
    {
        var line = new StringBuilder("[photo-booth] health");
        void Add(string key, object? value) =>
            line.Append(' ').Append(key).Append('=').Append(value is null ? "-" : Convert.ToString(value, CultureInfo.InvariantCulture));
        lock (this.gate)
        {
            Add("uptime_s", (long)this.Uptime.TotalSeconds);
            Add("visitors", this.visitors);
            Add("photos", this.photos);
            Add("shared", this.shared);
            Add("recoveries", recoveries);
            Add("turns", this.turns);
            Add("silent_turns", this.silentTurns);
            Add("underruns", this.underruns);
            Add("first_audio_p50_ms", Quantile(this.firstAudio, 0.5));
            Add("first_audio_p95_ms", Quantile(this.firstAudio, 0.95));
            Add("judge_verdicts", this.verdicts);
            Add("judge_flagged", this.flagged);
            Add("judge_missed", this.missed);
        }
        Add("private_mb", stats.PrivateMb);
        Add("working_set_mb", stats.WorkingSetMb);
        Add("threads", stats.Threads);
        Add("handles", stats.Handles);
        Add("available_mb", stats.AvailableMb);
        Add("speech_server_private_mb", stats.SpeechServerPrivateMb);
        Add("speech_server_resident_mb", stats.SpeechServerResidentMb);
        Add("model_server_private_mb", stats.ModelServerPrivateMb);
        Add("camera_fps", stats.CameraFps is { } fps ? Math.Round(fps, 1) : null);
        return line.ToString();
    }

    private static void Keep(List<long> timings, long ms)
    {
        timings.Add(ms);
        if (timings.Count > Kept)
            timings.RemoveAt(0);
    }

    /// <summary>The nearest-rank quantile: with 20 timings, 0.95 is the 19th smallest.</summary>
    private static long? Quantile(List<long> timings, double q)
    {
        if (timings.Count == 0)
            return null;
        var sorted = timings.Order().ToList();
        var rank = (int)Math.Ceiling(q * sorted.Count);
        return sorted[Math.Clamp(rank, 1, sorted.Count) - 1];
    }
}
