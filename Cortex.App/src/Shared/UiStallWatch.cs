namespace Cortex.App.Shared;

using System.Linq;
using System.Threading;

/// <summary>
/// Times the work that gets queued onto the UI dispatcher and names the store
/// action running while a slow post waits, so a freeze is logged with the
/// action it happened during instead of as a hang without a trace.
/// </summary>
public sealed class UiStallWatch : IDisposable
{
    /// <summary>
    /// Longest action token kept in a stall line.
    /// </summary>
    private const int ActionMax = 48;

    /// <summary>Spacing between unconditional liveness updates; the watchdog cadence.</summary>
    public static readonly TimeSpan Beat = TimeSpan.FromMilliseconds(250);

    /// <summary>A post that lands later than this is reported as a stall.</summary>
    public static readonly TimeSpan StallAt = TimeSpan.FromMilliseconds(500);

    /// <summary>
    /// A post still waiting after this long is reported once as ongoing,
    /// before it lands.
    /// </summary>
    public static readonly TimeSpan StillAt = TimeSpan.FromSeconds(5);

    /// <summary>A gap between samples this long means the process was paused.</summary>
    static readonly TimeSpan PausedAt = TimeSpan.FromSeconds(2);

    /// <summary>Past this a post that spanned a pause is not reported.</summary>
    static readonly TimeSpan SleptAt = TimeSpan.FromMinutes(1);

    readonly Func<Action, bool> post;
    readonly Action<string> log;
    readonly TimeProvider time;
    /// <summary>
    /// Saw compares callers against this thread, so the watch must be constructed on the UI thread.
    /// </summary>
    readonly int uiThread = Environment.CurrentManagedThreadId;
    readonly object gate = new();
    ITimer? timer;
    long tickedAt;
    long postedAt;
    bool waiting;
    bool paused;
    bool toldStill;

    // Under `gate`, written by Saw for each action seen.
    string during = "none";
    long duringAt;

    /// <summary>
    /// How to post and where to log. <see cref="Start"/> begins sampling;
    /// the caller owns the wiring, this owns the measurement.
    /// </summary>
    /// <param name="post">Posts work to the UI dispatcher without waiting.</param>
    /// <param name="log">Emits diagnostic lines through the UI failure log seam.</param>
    /// <param name="time">Monotonic time source used to sample stalls.</param>
    /// <returns>A watch ready to start; nothing is sampled until <see cref="Start"/>.</returns>
    public UiStallWatch(Func<Action, bool> post, Action<string> log, TimeProvider? time = null)
    {
        this.post = post;
        this.log = log;
        this.time = time ?? TimeProvider.System;
        // Until the first action is seen, ago_ms counts from construction.
        tickedAt = duringAt = this.time.GetTimestamp();
    }

    /// <summary>
    /// Begins the periodic sampler. Idempotent while the timer is alive;
    /// stopping is <see cref="Dispose"/>.
    /// </summary>
    public void Start()
    {
        // ??= turns a repeat Start into a no-op. The first tick comes one Beat after Start.
        timer ??= time.CreateTimer(_ => Tick(), null, Beat, Beat);
    }

    /// <summary>
    /// The seam calls this for every line it writes. Only lines written on the
    /// UI thread, and not this watch's own <c>[ui] </c> lines, name the action
    /// that is running.
    /// </summary>
    /// <param name="line">The diagnostic line just written.</param>
    public void Saw(string line)
    {
        // Other threads say nothing about what the UI thread runs. The "[ui] " stall lines would
        // otherwise replace during with a token of their own.
        if (Environment.CurrentManagedThreadId != uiThread
            || line.StartsWith("[ui] ", StringComparison.Ordinal))
            return;

        // Parsed before taking the gate, so the lock covers only the two writes.
        var action = Action(line);
        lock (gate)
        {
            during = action;
            duringAt = time.GetTimestamp();
        }
    }

    /// <summary>
    /// Samples the dispatcher queue: posts a timed probe when none is pending,
    /// and reports once when the pending one has waited past <see cref="StillAt"/>.
    /// </summary>
    public void Tick()
    {
        // The log sink owns its own locking, so the line is fired only after
        // this watch's gate is released.
        string? report = null;
        // The probe is posted after the gate is released, like the log line.
        var arm = false;
        lock (gate)
        {
            var now = time.GetTimestamp();
            // Runs before tickedAt moves on, so the gap measured is the one since the previous
            // tick. The timer fires every 250 ms, so a gap of 2 s or more means ticks did not run.
            NotePause(now);
            tickedAt = now;

            // At most one probe is pending. Each new probe clears the previous probe's paused and
            // still-reported flags.
            if (!waiting)
            {
                var stamp = now;
                waiting = true;
                paused = false;
                toldStill = false;
                // Stamped before posting, so the elapsed time includes the whole queue wait.
                postedAt = stamp;
                arm = true;
            }
            else if (!paused && !toldStill && time.GetElapsedTime(postedAt, now) >= StillAt)
            {
                toldStill = true;
                report = Line(now, "ongoing");
            }
        }

        if (report is not null)
            log(report);

        // post runs only when this tick armed a probe.
        if (arm && !post(Landed))
            lock (gate)
            {
                // The post was refused, so nothing is pending; the next tick
                // may post again.
                waiting = false;
            }
    }

    /// <summary>
    /// Stops the periodic sampler. Idempotent, so shutdown may call it without
    /// checking whether <see cref="Start"/> ever ran.
    /// </summary>
    public void Dispose()
    {
        // A probe already posted can still land and log after this.
        timer?.Dispose();
        timer = null;
    }

    void Landed()
    {
        string? report = null;
        lock (gate)
        {
            var now = time.GetTimestamp();
            NotePause(now);
            waiting = false;
            var elapsed = time.GetElapsedTime(postedAt, now);
            // Returning inside the lock releases the gate; posts under 500 ms write nothing.
            if (elapsed < StallAt)
                return;

            // Posted, then 30 s of sleep, landing at 30.2 s: outcome=paused. Sleep of 10 min or
            // more: no line at all.
            if (!paused || elapsed < SleptAt)
                report = Line(now, paused ? "paused" : "recovered");
        }
        if (report is not null)
            log(report);
    }

    void NotePause(long now)
    {
        // NotePause only sets the flag. It is cleared when the next probe is armed.
        if (time.GetElapsedTime(tickedAt, now) >= PausedAt)
            paused = true;
    }

    /// <summary>
    /// Reads during and postedAt, so callers hold the gate.
    /// </summary>
    string Line(long now, string outcome)
        => $"[ui] stall ms={Ms(postedAt, now)} during={during} ago_ms={Ms(duringAt, now)} outcome={outcome}";

    /// <summary>
    /// Truncates toward zero, so 749.9 ms becomes 749.
    /// </summary>
    long Ms(long from, long to) => (long) time.GetElapsedTime(from, to).TotalMilliseconds;

    /// <summary>
    /// Store actions arrive as <c>[Namespace] Type.Member -> outcome</c>; a
    /// diagnostic line names its source first as <c>[Voice/Agent]</c>.
    /// </summary>
    /// <param name="line">The diagnostic line of <see cref="Saw"/>'s contract.</param>
    /// <returns>
    /// The action token, action-class characters only and bounded, so
    /// credential markup a store action carried can never reach the seam's
    /// own log line through this line.
    /// </returns>
    static string Action(string line)
    {
        var rest = line.AsSpan().TrimStart();
        var source = ReadOnlySpan<char>.Empty;
        var close = rest.IndexOf(']');
        // close > 1 needs text inside the brackets, so "[]" is not taken as a source.
        if (rest.StartsWith("[") && close > 1)
        {
            source = rest[1..close];
            rest = rest[(close + 1)..].TrimStart();
        }

        var space = rest.IndexOf(' ');
        // "[Voice/Agent] Store.Play -> ok" gives source Voice/Agent and at Store.Play, so raw is
        // Voice/Agent/Store.Play.
        var at = (space < 0 ? rest : rest[..space]).Trim("[]");
        var raw = source.IsEmpty ? at.ToString()
            : at.IsEmpty ? source.ToString()
            : $"{source}/{at}";
        // Only ASCII letters, digits and / . - _ = survive, and the result is cut to 48
        // characters. An empty result becomes "unknown".
        var safe = new string(raw.Where(c => char.IsAsciiLetterOrDigit(c) || c is '/' or '.' or '-' or '_' or '=').ToArray());
        return safe.Length == 0 ? "unknown" : safe[..Math.Min(safe.Length, ActionMax)];
    }
}
