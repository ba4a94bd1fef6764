namespace Cortex.Tests;

/// <summary>
/// A clock in UTC that moves only when told to (from 14 December 2026, 9:00, unless given another moment), with
/// timers that fire as it passes their time (on the thread that moves it).
/// </summary>
internal sealed class ManualTime(DateTimeOffset? start = null) : TimeProvider
{
    private readonly object gate = new();
    private readonly List<Timer> timers = [];
    private DateTimeOffset now = start ?? new(2026, 12, 14, 9, 0, 0, TimeSpan.Zero);

    public override DateTimeOffset GetUtcNow() { lock (gate) return now; }

    public override TimeZoneInfo LocalTimeZone => TimeZoneInfo.Utc;

    /// <summary>How many timers wait to fire.</summary>
    public int Waiting { get { lock (gate) return timers.Count(timer => timer.Next is not null); } }

    public override long TimestampFrequency => TimeSpan.TicksPerSecond;

    public override long GetTimestamp() => GetUtcNow().Ticks;

    public override ITimer CreateTimer(TimerCallback callback, object? state, TimeSpan dueTime, TimeSpan period)
    {
        var timer = new Timer(this, callback, state);
        lock (gate) timers.Add(timer);
        timer.Change(dueTime, period);
        return timer;
    }

    /// <summary>Moves the clock on a second at a time, firing each timer that falls due.</summary>
    public void Advance(TimeSpan by)
    {
        var end = GetUtcNow() + by;
        while (true)
        {
            var step = GetUtcNow() + TimeSpan.FromSeconds(1) < end ? GetUtcNow() + TimeSpan.FromSeconds(1) : end;
            while (true)
            {
                Timer? due;
                lock (gate)
                    due = timers.Where(t => t.Next is { } at && at <= step).OrderBy(t => t.Next).FirstOrDefault();
                if (due is null)
                    break;
                lock (gate)
                    now = due.Next!.Value > now ? due.Next.Value : now;
                due.Fire();
            }
            lock (gate) now = step;
            if (step >= end)
                return;
        }
    }

    private sealed class Timer(ManualTime clock, TimerCallback callback, object? state) : ITimer
    {
        private TimeSpan period;

        public DateTimeOffset? Next { get; private set; }

        public bool Change(TimeSpan dueTime, TimeSpan period)
        {
            this.period = period;
            Next = dueTime == Timeout.InfiniteTimeSpan ? null : clock.GetUtcNow() + dueTime;
            return true;
        }

        public void Fire()
        {
            Next = period == Timeout.InfiniteTimeSpan || period == TimeSpan.Zero ? null : Next + period;
            callback(state);
        }

        public void Dispose()
        {
            Next = null;
            lock (clock.gate) clock.timers.Remove(this);
        }

        public ValueTask DisposeAsync()
        {
            Dispose();
            return ValueTask.CompletedTask;
        }
    }
}
