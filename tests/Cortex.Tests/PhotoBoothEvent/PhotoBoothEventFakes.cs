using System.Collections.Concurrent;
using System.Net;
using Cortex.App.Composition;
using Cortex.Core.Desktop.Hands;
using Cortex.Core.Desktop.Offline.PhotoBooth;
using Cortex.Core.Desktop.Runner;
using Cortex.Core.Desktop.Rung0;
using Cortex.Windows.PhotoBooth;

namespace Cortex.Tests.PhotoBoothEvent;

/// <summary>
/// A clock that moves only when told to, with timers that fire as it passes their time (on the
/// thread that moves it).
/// </summary>
internal sealed class ManualTime : TimeProvider
{
    private readonly object gate = new();
    private readonly List<Timer> timers = [];
    private DateTimeOffset now = new(2026, 12, 14, 9, 0, 0, TimeSpan.Zero);

    public override DateTimeOffset GetUtcNow() { lock (gate) return now; }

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

/// <summary>The head's booth window, faked: its camera opens at once, and it keeps the warm-up cards and trouble the event shows on it.</summary>
internal sealed class FakeBoothWindow : IPhotoBoothWindow
{
    public nint Handle => 0;
    public bool IsOpen { get; private set; }
    public bool Closed { get; private set; }
    public PhotoBoothCameraState Camera { get; private set; } = PhotoBoothCameraState.Opening;
    public bool Listening => true;
    public ConcurrentQueue<PhotoBoothWarmup> Warmups { get; } = new();
    public PhotoBoothTrouble LastTrouble { get; private set; }

    public event Action<PhotoBoothCameraState> CameraChanged { add { } remove { } }
    public event Action? ClosedByPerson;
    public event Action<PhotoBoothShot> Taken { add { } remove { } }
    public event Action ListeningChanged { add { } remove { } }
    public event Action RetryAsked { add { } remove { } }
    public event Action<PhotoBoothStaffAction>? StaffActed;
    public event Action SharedToWall { add { } remove { } }

    public Task<PhotoBoothCameraState> OpenAsync()
    {
        IsOpen = true;
        Camera = PhotoBoothCameraState.Ready;
        return Task.FromResult(Camera);
    }

    public void Close()
    {
        IsOpen = false;
        Closed = true;
    }

    public void Ready() { }
    public void Warming(PhotoBoothWarmup warmup) => Warmups.Enqueue(warmup);
    public void Attract(bool on) { }
    public void NewVisitor() { }
    public void Trouble(PhotoBoothTrouble trouble) => LastTrouble = trouble;

    public void Staff(PhotoBoothStaffView? view) { }
    public Task<PhotoBoothFaces> FacesAsync() => Task.FromResult(PhotoBoothFaces.None);
    public Task<PhotoBoothCameraState> RetryCameraAsync() => Task.FromResult(Camera);
    public string PreviewPath => "";
    public PhotoBoothCameraOption OpenCamera { get; } = new("cam-1", "Booth camera", false);
    public int CameraCount => 1;
    public int CameraFrames => 0;
    public Task<PhotoBoothCameraOption> NextCameraAsync() => Task.FromResult(OpenCamera);

    /// <summary>A staff member presses a button on the panel.</summary>
    public void Press(PhotoBoothStaffAction action) => StaffActed?.Invoke(action);

    /// <summary>The person closes the window from its title bar.</summary>
    public void CloseByPerson() => ClosedByPerson?.Invoke();
}

/// <summary>The network, faked: every request is refused with 503.</summary>
internal sealed class RefusingNetwork : HttpMessageHandler
{
    protected override Task<HttpResponseMessage> SendAsync(HttpRequestMessage request, CancellationToken cancellationToken) =>
        Task.FromResult(new HttpResponseMessage(HttpStatusCode.ServiceUnavailable) { RequestMessage = request });
}

/// <summary>The head's task sheet and window numbers: nothing shown.</summary>
internal sealed class NoSheet : IRunnerSheet, IWindowNumbers
{
    public void Report(RunProgress progress) { }
    public void Show(IReadOnlyList<NumberedWindow> windows) { }
    public void Hide() { }
}
