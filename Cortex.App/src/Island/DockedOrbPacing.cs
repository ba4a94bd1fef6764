/*
 * Measures frame pacing for one glide in seconds: Begin resets and arms the counters, each Frame
 * call folds in one frame while active, NotePass records pass times, and End builds a Report and
 * resets. The frame budget is taken from the first frame alone, and the report turns intervals and
 * costs into milliseconds.
 */
namespace Cortex.App.Island;

/// <summary>
/// Measures the docked orb's frame pacing over one glide: the intervals between frames, the worst and median interval, hitches, dropped
/// and late frames, the worst build cost, and how many hitches followed a noted pass.
/// </summary>
public sealed class DockedOrbPacing
{
    public enum Kind
    {
        Place,
        Hop,
        /// <summary>
        /// Settle and Answer share the values of Place and Hop, so Name reports them as "place" and
        /// "hop".
        /// </summary>
        Settle = Place,
        Answer = Hop
    }

    public enum Source
    {
        Window,
        MainDisplay,
        /// <summary>
        /// Dwm shares Window's value.
        /// </summary>
        Dwm = Window
    }

    /// <summary>
    /// Only the first 1200 intervals feed the median; worst, dropped and hitch counts still see
    /// every interval.
    /// </summary>
    private readonly List<double> intervals = new(KeptIntervals);
    private Kind kind;
    private Source source;
    private double? first;
    private double? previous;
    private double budget;
    private int frames;
    private double worst;
    private int hitches;
    private int dropped;
    private int late;
    private int passes;
    private double? lastPass;
    private int afterPass;
    private double tickWorst;

    public sealed record Report(Kind Kind, Source Source,
        int Frames, double Seconds, int Hz, double MedianMs, double WorstMs, int Hitches, int Dropped, int Late,
        double PassesPerSecond, int AfterPass, double TickWorstMs);

    private const int KeptIntervals = 1200;

    public bool Active { get; private set; }

    public double Elapsed => first is { } s && previous is { } e ? e - s : 0.0;

    public static string Name(Kind kind) => kind == Kind.Hop ? "hop" : "place";
    public static string Name(Source source) => source == Source.MainDisplay ? "main-display" : "window";

    public void Begin(Kind kind, Source source)
    {
        Reset();
        this.kind = kind;
        this.source = source;
        Active = true;
    }

    /// <param name="cost">How long building this frame took.</param>
    public bool Frame(double timestamp, double budget, double callbackAt, double cost)
    {
        if (!Active) return false;
        frames++;
        tickWorst = Math.Max(tickWorst, cost);
        if (first is null)
        {
            first = timestamp;
            this.budget = budget;
        }
        // A frame is late when its callback runs more than half a budget after its timestamp.
        if (budget > 0 && callbackAt - timestamp > budget / 2.0) late++;
        var prior = previous;
        previous = timestamp;
        // The first frame only sets previous, so N frames yield at most N-1 intervals.
        if (prior is not { } last || budget <= 0) return false;
        var interval = timestamp - last;
        if (intervals.Count < KeptIntervals) intervals.Add(interval);
        worst = Math.Max(worst, interval);
        // Dropped frames are the interval in budgets, rounded, minus one: at a 1/60 s budget, a 50
        // ms interval is 3 budgets, so 2 dropped.
        dropped += Math.Max(0, (int)Math.Round(interval / budget, MidpointRounding.AwayFromZero) - 1);
        // A hitch needs more than 1.5 budgets: at 1/60 s, 30 ms counts and 20 ms does not.
        if (interval <= budget * 1.5) return false;
        hitches++;
        // A hitch follows a pass when the last noted pass falls after the previous frame and no
        // later than the later of this timestamp and the callback time.
        if (lastPass is { } at && at > last && at <= Math.Max(timestamp, callbackAt)) afterPass++;
        return true;
    }

    public void NotePass(double time)
    {
        if (!Active) return;
        passes++;
        lastPass = time;
    }

    public Report? End()
    {
        // End yields null when inactive or frameless, and resets either way.
        var report = Active && frames > 0 ? Build() : null;
        Reset();
        return report;
    }

    private Report Build()
    {
        var sorted = intervals.Order().ToArray();
        // For an even count this takes the upper middle: four intervals give index 2.
        var median = sorted.Length == 0 ? 0.0 : sorted[sorted.Length / 2];
        var seconds = Elapsed;
        // Hz is the rounded reciprocal of the budget, so 1/60 s gives 60.
        return new Report(kind, source, frames, seconds,
            budget > 0 ? (int)Math.Round(1.0 / budget, MidpointRounding.AwayFromZero) : 0, median * 1000.0, worst * 1000.0, hitches, dropped, late,
            seconds > 0 ? passes / seconds : 0, afterPass, tickWorst * 1000.0);
    }

    private void Reset()
    {
        Active = false;
        kind = Kind.Place;
        source = Source.Window;
        first = null;
        previous = null;
        budget = 0;
        frames = 0;
        intervals.Clear();
        worst = 0;
        hitches = 0;
        dropped = 0;
        late = 0;
        passes = 0;
        lastPass = null;
        afterPass = 0;
        tickWorst = 0;
    }
}
