using Cortex.App.Composition;
using Cortex.App.Shared;
using Cortex.Windows.Hands;

namespace Cortex.App.Island;

public sealed partial class DockedOrbWindow
{
    readonly DockedOrbRoamSettle _roamSettle = new();

    /// <summary>Whether the orb reads where the front window is.</summary>
    public bool Roaming => _foreground is not null;
    public DockedOrbRoam.Destination? Resting => _resting;

    public void StartRoam()
    {
        // Starting the roam twice does nothing.
        if (_foreground is not null)
        {
            return;
        }
        _foreground = new ForegroundEvents(_ => false);
        // Foreground changes are handled on the window's queue.
        _foreground.Changed += _ =>
            _queue.TryEnqueue(() => Look(DockedOrbRoamTrigger.ForegroundChanged));
        _foreground.Start();
        _watch = new DockedOrbWindowWatch();
        _watch.Triggered += trigger => _queue.TryEnqueue(() => Look(trigger));
        _watch.Start();
        // Each trigger that could not be watched is covered by the periodic tick.
        if (_watch.Missing.Length > 0)
        {
            AppLog.Write("[island] docked orb roam could not watch " + _watch.Missing +
                "; the 1 s check stands in");
        }
        _roamTick.Start();
        Look(DockedOrbRoamTrigger.Periodic);
    }

    /// <summary>Stops following the front window.</summary>
    public void StopRoam()
    {
        _roamTick?.Stop();
        _roamDue?.Stop();
        _foreground?.Dispose();
        _foreground = null;
        _watch?.Dispose();
        _watch = null;
    }

    /// <summary>
    /// A place the orb was asked to rest at, or let go of.
    /// </summary>
    public void Rest(DockedOrbRoam.Destination? destination)
    {
        // An equal destination neither retargets nor crosses.
        if (Equals(destination, _resting))
        {
            return;
        }
        _resting = destination;
        ApplyRest();
    }

    void InitRoam()
    {
        _roamTick = _queue.CreateTimer();
        _roamTick.Interval = DockedOrbRoamTriggers.TickEvery;
        _roamTick.IsRepeating = true;
        _roamTick.Tick += (_, _) => Look(DockedOrbRoamTrigger.Periodic);

        _roamDue = _queue.CreateTimer();
        _roamDue.IsRepeating = false;
        _roamDue.Tick += (_, _) => Look(DockedOrbRoamTrigger.DwellElapsed);
    }

    /// <summary>
    /// The resting spot as a point of the host's space. <c>null</c> when there is no spot, or it is
    /// not on the orb's own display.
    /// </summary>
    IslandPoint? RestingHome
    {
        get
        {
            // A spot with no Under value, or a spot on another display, gives no resting home
            // here.
            if (_resting is DockedOrbRoam.Destination spot &&
                spot.Spot.Under.HasValue && spot.Display == _display?.Id)
            {
                return new IslandPoint(
                    spot.Point.X - _host.X,
                    spot.Point.Y - _host.Y);
            }
            return null;
        }
    }

    /// <summary>The resting spot changed: cross to its display, or ride to it on this one.</summary>
    void ApplyRest()
    {
        if (_display is null)
        {
            return;
        }
        // Only an orb at home crosses, and never during another crossing. A display that is no
        // longer there leaves the orb where it is.
        if (_place == DockedOrbPlace.Home &&
            _resting is { } spot && spot.Display != _display.Id && !_crossing)
        {
            // A spot on another display is the orb's way there.
            if (IslandScreens.All().FirstOrDefault(d => d.Id == spot.Display) is { } target)
            {
                Cross(target);
                return;
            }
        }
        Retarget();
    }

    void Look(DockedOrbRoamTrigger trigger)
    {
        // No roam decisions are made while screens settle, during a crossing or while hidden.
        if (_display is null || ScreensSettling || _crossing || !_floating.IsVisible)
        {
            return;
        }
        // With the orb's own window in front there is no other window to rest by.
        if (TopNative.OwnsForeground(_floating.Hwnd))
        {
            return;
        }

        IReadOnlyList<IslandDisplay> allowed =
            DockedOrbRoamTriggers.Allowed(RoomDisplays(IslandScreens.All()), _pinnedDisplayId);
        DockedOrbRoam.Window? window = DockedOrbRoamTriggers.Anchored(allowed, _pinnedDisplayId)
            ? null // A pin ignores the window.
            : FrontWindow(allowed);
        DockedOrbRoam.Destination? destination =
            DockedOrbRoam.DestinationFor(window, allowed, _display.Id, _taskbar, _tuning);

        TimeSpan now = TimeSpan.FromSeconds(Now);
        // The first settle skips the dwell, unless a card is out.
        bool first = _roamSettle.Settled is null && _place != DockedOrbPlace.Card;
        if (_roamSettle.Update(destination, now, first) && _roamSettle.Settled is { } settled)
        {
            AppLog.Write($"[island] docked orb roam spot={DockedOrbRoamTriggers.SpotName(settled.Spot)} " +
                $"display={settled.Display} via={DockedOrbRoamTriggers.Name(trigger)}");
            Rest(settled);
        }
        // A pending dwell re-runs Look when it falls due. No due time stops the timer.
        ScheduleDue(_roamSettle.Due, now);

        if (DockedOrbRoamTriggers.LooksBehind(trigger))
        {
            LookBehind();
        }
    }

    /// <summary>The front window, picked among the windows drawn for the foreground process on the
    /// allowed displays.</summary>
    DockedOrbRoam.Window? FrontWindow(IReadOnlyList<IslandDisplay> displays)
    {
        WindowStack.Front front = WindowStack.Foreground();
        IReadOnlyList<DockedOrbFront.Candidate> windows =
            WindowStack.Drawn(front.Pid, 32)
            .Select(entry => new DockedOrbFront.Candidate(entry.Hwnd, entry.Pid,
                new IslandRect(entry.Frame.X, entry.Frame.Y, entry.Frame.Width, entry.Frame.Height),
                entry.Topmost, entry.Shell))
            .ToList();
        return DockedOrbFront.Pick(windows, front.Hwnd, front.Pid, front.Shell, displays, _floating.Hwnd);
    }

    void ScheduleDue(TimeSpan? due, TimeSpan now)
    {
        _roamDue.Stop();
        if (due is not { } deadline)
        {
            return;
        }
        TimeSpan wait = deadline - now;
        // A deadline already past fires after just DueSlack.
        _roamDue.Interval = (wait > TimeSpan.Zero ? wait : TimeSpan.Zero) + DockedOrbRoamTriggers.DueSlack;
        _roamDue.Start();
    }
}
