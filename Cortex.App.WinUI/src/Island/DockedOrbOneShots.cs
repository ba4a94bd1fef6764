using Microsoft.UI.Dispatching;

namespace Cortex.App.Island;

/// <summary>Work run once after a delay on a window's queue, each on its own timer, all stoppable at once.</summary>
public sealed class DockedOrbOneShots(DispatcherQueue queue)
{
    readonly List<DispatcherQueueTimer> _pending = [];

    /// <summary>Runs <paramref name="then"/> once, <paramref name="seconds"/> from now (at once for none).</summary>
    public void After(double seconds, Action then)
    {
        var timer = queue.CreateTimer();
        timer.IsRepeating = false;
        timer.Interval = TimeSpan.FromSeconds(Math.Max(0, seconds));
        timer.Tick += (_, _) =>
        {
            timer.Stop();
            _pending.Remove(timer);
            then();
        };
        _pending.Add(timer);
        timer.Start();
    }

    /// <summary>Drops every pending run.</summary>
    public void StopAll()
    {
        foreach (var timer in _pending)
            timer.Stop();
        _pending.Clear();
    }
}
