using System.Globalization;
using Cortex.App.Composition;
using Cortex.App.Shared;
using Microsoft.UI.Dispatching;
using Microsoft.UI.Xaml.Media;
using DispatcherQueueTimer = Microsoft.UI.Dispatching.DispatcherQueueTimer;

namespace Cortex.App.Island;

public sealed partial class DockedOrbWindow
{
    /// <summary>
    /// The Win32 display-change, setting-change and DPI-change messages. For a setting change,
    /// SPI_SETWORKAREA in wParam marks a work-area change.
    /// </summary>
    const uint WmDisplayChange = 0x007E;
    const uint WmSettingChange = 0x001A;
    const uint WmDpiChanged = 0x02E0;
    const nint SpiSetWorkArea = 47;
    /// <summary>
    /// Seconds a crossing waits for the window rectangle before unveiling anyway.
    /// </summary>
    const double CrossingGiveUp = 0.5;
    /// <summary>
    /// Frames the veil stays down after the rectangle has arrived.
    /// </summary>
    const int UnveilFrames = 2;
    /// <summary>Seconds after a placement in which a DPI change is taken to be the window's own.</summary>
    const double OwnDpiChange = 1;

    DispatcherQueueTimer _settleTimer = null!;
    IslandDisplay? _display;
    IslandRect _host, _room;
    TaskbarEdge _taskbar;
    /// <summary>The taskbar as last read; read again before every placement.</summary>
    DockedOrbNative.Taskbar _shellTaskbar;
    string? _pinnedDisplayId;
    ScreenChangeSettle _screens;
    bool _crossing, _veiled;
    double _crossingSince;
    int _unveilAfter;
    bool _watchingCrossing;

    public IslandDisplay? Display => _display;
    public IslandRect Host => _host;
    public double Scale => _display?.Scale ?? 1;
    public IslandRect Room => _room;
    public TaskbarEdge Taskbar => _taskbar;
    public bool ScreensSettling => _screens.IsSettling(Now);

    /// <summary>Keeps the orb on one display, or lets it go with <c>null</c>. A resting orb on another
    /// display crosses there at once.</summary>
    public void PinDisplay(string? displayId)
    {
        // Pinning the same display again changes nothing.
        if (displayId == _pinnedDisplayId)
        {
            return;
        }
        _pinnedDisplayId = displayId;
        // Before the first placement the pin is only remembered. PlaceOnStart and PlaceOnShowAgain
        // honour it.
        if (_display is null)
        {
            return;
        }
        // Only an orb at home crosses at once. Beside a card or the arc, or when the id is not
        // among the displays, the change goes to the roam.
        if (displayId is not null && _display.Id != displayId && _place == DockedOrbPlace.Home &&
            IslandScreens.All().FirstOrDefault(d => d.Id == displayId) is { } target)
        {
            Cross(target);
            return;
        }
        if (Roaming)
        {
            Look(DockedOrbRoamTrigger.Periodic);
        }
    }

    void InitDisplays()
    {
        _settleTimer = _queue.CreateTimer();
        _settleTimer.IsRepeating = false;
        _settleTimer.Tick += (_, _) => OnScreensQuiet();
    }

    /// <summary>The first show: on the pinned display if it is there, otherwise on the display under
    /// the cursor.</summary>
    void PlaceOnStart()
    {
        // RoomOf reads the taskbar, so it is refreshed before every placement.
        _shellTaskbar = DockedOrbNative.ReadTaskbar();
        IslandDisplay? display = _pinnedDisplayId is null
            ? null
            : IslandScreens.All().FirstOrDefault(d => d.Id == _pinnedDisplayId);
        GoTo(display ?? IslandScreens.UnderCursor(), fresh: true);
    }

    /// <summary>
    /// Where the orb comes back when it was only put away: the pinned display, else the display of
    /// its resting spot, else the display it was on, else the one under the cursor.
    /// </summary>
    void PlaceOnShowAgain()
    {
        _shellTaskbar = DockedOrbNative.ReadTaskbar();
        IReadOnlyList<IslandDisplay> displays = IslandScreens.All();
        IslandDisplay? display = On(_pinnedDisplayId) ?? On(_resting?.Display) ?? On(_display?.Id) ??
            IslandScreens.UnderCursor();
        GoTo(display, fresh: true);

        IslandDisplay? On(string? id) =>
            id is null ? null : displays.FirstOrDefault(d => d.Id == id);
    }

    // ----- rooms on the display ------------------------------------------------------------------

    DockedOrbTaskbarRoom RoomOf(IslandDisplay display)
    {
        // For example, 72 physical pixels at scale 1.5 gives a 48 DIP taskbar. Anything under 24
        // DIPs, such as a zero read, is taken as 48.
        double taskbar = _shellTaskbar.ThicknessPx / display.Scale;
        return DockedOrbTaskbarRoom.For(
            display.Bounds, display.Visible, _shellTaskbar.Edge, _shellTaskbar.AutoHide,
            taskbar >= 24 ? taskbar : 48);
    }

    /// <summary>The displays, each with its room trimmed clear of the taskbar, so the roam decides
    /// where the orb may rest in the same room this layout places it in.</summary>
    IReadOnlyList<IslandDisplay> RoomDisplays(IReadOnlyList<IslandDisplay> displays) =>
        displays.Select(display => display with { Visible = RoomOf(display).Room }).ToList();

    /// <summary>Places the orb on a display: the window over that display's taskbar side, the orb at
    /// home, or where it stood on the screen when it is not fresh and not at home.</summary>
    void GoTo(IslandDisplay display, bool fresh)
    {
        // Where the orb stands on the screen, before the host moves.
        IslandPoint? riding = _display is { } current
            ? current.ToPhysical(new IslandPoint(_host.X + Center.X, _host.Y + Center.Y))
            : null;

        // The riding point was measured on the old display and host, so it must be read before
        // these change.
        _display = display;
        DockedOrbTaskbarRoom taskbarRoom = RoomOf(display);
        _taskbar = taskbarRoom.Edge;
        _host = DockedOrbTaskbarRoom.Host(display.Bounds, display.Visible, taskbarRoom.Edge, display.Scale);
        // The room is kept relative to the host, the window's own space.
        _room = taskbarRoom.Room.Offset(-_host.X, -_host.Y);
        // A DPI change within OwnDpiChange of this moment is treated as caused by the move.
        _placedAt = Now;
        IslandNative.Place(_floating.Hwnd, _host, display.Scale);
        // A track built for the old host would draw in the wrong place, so it is dropped with its
        // fades.
        StopTrack();

        IslandPoint point;
        if (fresh || _place == DockedOrbPlace.Home || riding is null)
        {
            point = RestingHome ?? _tuning.Home(_room, OrbSize, _taskbar);
        }
        else
        {
            IslandPoint p = display.FromPhysical(riding.Value);
            // Math.Max keeps the clamp valid when the room is narrower than the orb plus its
            // insets, since Math.Clamp throws when min exceeds max. The orb is then pinned to the
            // minimum.
            IslandRect held = _room.Inset(_tuning.EdgeInset + OrbSize / 2, _tuning.EdgeInset + OrbSize / 2);
            point = new IslandPoint(
                Math.Clamp(p.X - _host.X, held.MinX, Math.Max(held.MinX, held.MaxX)),
                Math.Clamp(p.Y - _host.Y, held.MinY, Math.Max(held.MinY, held.MaxY)));
        }
        _glide = new DockedOrbGlide(point);
        _center = OnPixels(point);
        // Clearing this makes the next Retarget move the rest centre to wherever its track aims.
        _lastPlace = null;
        SetStage(_center);
        SetRest(_center);
        // Clearing the key forces the region to be written for the moved window, even if the
        // shapes match.
        _regionKey = null;
        ApplyRegion();
        IslandRect hostPixels = new(_host.X * display.Scale, _host.Y * display.Scale,
            _host.Width * display.Scale, _host.Height * display.Scale);
        AppLog.Write($"[island] docked orb placed host={Rect(hostPixels)} display={display.Id} " +
            $"scale={display.Scale:0.##} room={Rect(_room)} " +
            $"taskbar={_taskbar.ToString().ToLowerInvariant()} autoHide={(_shellTaskbar.AutoHide ? "true" : "false")}");
        DisplayChanged?.Invoke();
    }

    /// <summary>
    /// Carries the orb to a display. The window moves for the whole stretch, so it is veiled until
    /// it is there.
    /// </summary>
    void Cross(IslandDisplay display)
    {
        _crossing = true;
        // The veil goes down before the move, so the window is never seen on its way.
        _veilVisual.Opacity = 0;
        _regionKey = null;
        ApplyRegion();
        GoTo(display, fresh: true);
        _crossingSince = Now;
        // -1 means still waiting for the rectangle; 0 or more counts the frames left.
        _unveilAfter = -1;
        WatchCrossing(true);
    }

    void WatchCrossing(bool watch)
    {
        if (watch == _watchingCrossing)
        {
            return;
        }
        _watchingCrossing = watch;
        if (watch)
        {
            CompositionTarget.Rendering += OnCrossingFrame;
        }
        else
        {
            CompositionTarget.Rendering -= OnCrossingFrame;
        }
    }

    /// <summary>
    /// The veil lifts a few frames after the window's rectangle is the place's, not on the frame
    /// the place was written, since a move can be applied later than it was asked for. If the
    /// rectangle has not arrived within half a second, the veil lifts anyway.
    /// </summary>
    void OnCrossingFrame(object? sender, object e)
    {
        if (_display is not { } display)
        {
            return;
        }
        if (_unveilAfter < 0)
        {
            // Unveiling waits for the rectangle, but only up to CrossingGiveUp seconds after the
            // crossing began.
            if (!Arrived(display) && Now - _crossingSince < CrossingGiveUp)
            {
                return;
            }
            _unveilAfter = UnveilFrames;
            return;
        }
        if (--_unveilAfter > 0)
        {
            return;
        }
        WatchCrossing(false);
        _crossing = false;
        // A screen change still settling keeps its own veil down.
        if (!_veiled)
        {
            _veilVisual.Opacity = 1;
        }
        _regionKey = null;
        Retarget();
        ApplyRegion();
        LookBehind();
    }

    /// <summary>Whether the window's rectangle is where the place put it, to within a pixel.</summary>
    bool Arrived(IslandDisplay display)
    {
        // One pixel of give absorbs rounding from DIPs times scale.
        static bool Near(double a, double b) => Math.Abs(a - b) <= 1;
        if (DockedOrbNative.WindowRect(_floating.Hwnd) is not { } at)
        {
            // An unreadable rectangle counts as not arrived, so only the give-up time lifts the
            // veil then.
            return false;
        }
        return Near(at.X, _host.X * display.Scale) && Near(at.Y, _host.Y * display.Scale) &&
               Near(at.Width, _host.Width * display.Scale) && Near(at.Height, _host.Height * display.Scale);
    }

    /// <summary>The same place written again, without changing the taskbar, the display or where
    /// the orb is.</summary>
    void PlaceAgain()
    {
        if (_display is not { } display)
        {
            return;
        }
        IslandNative.Place(_floating.Hwnd, _host, display.Scale);
        _regionKey = null;
        ApplyRegion();
    }

    /// <summary>
    /// The window's own messages. Display and work-area changes wait for the screens to settle;
    /// a DPI change is the window's own during a crossing or just after a placement.
    /// </summary>
    nint? OnMessage(uint msg, nint wParam, nint lParam)
    {
        if (msg == WmDisplayChange || (msg == WmSettingChange && wParam == SpiSetWorkArea))
        {
            string why = msg == WmDisplayChange ? "display" : "work-area";
            // The response is queued at low priority, so it runs after this message returns.
            _queue.TryEnqueue(DispatcherQueuePriority.Low, () => ScreensChanged(why));
            return 0;
        }
        if (msg == WmDpiChanged)
        {
            _queue.TryEnqueue(DispatcherQueuePriority.Low, () =>
            {
                // A DPI change the window caused itself only needs the place written again.
                if (_crossing || Now - _placedAt < OwnDpiChange)
                {
                    PlaceAgain();
                    return;
                }
                ScreensChanged("scale");
            });
        }
        return null;
    }

    /// <summary>
    /// The screens have changed. Nothing is moved yet: the bubble is veiled until the settle says
    /// the displays are decided.
    /// </summary>
    void ScreensChanged(string why)
    {
        // Only the first change of a burst is logged.
        bool first = !_screens.IsSettling(Now);
        _screens.Changed(Now);
        if (first)
        {
            AppLog.Write("[island] docked orb screens changed why=" + why + "; waiting for them to settle");
        }
        _veiled = true;
        _veilVisual.Opacity = 0;
        ApplyRegion();
        _settleTimer.Stop();
        // With a change at t = 0, the timer fires at 2.55 s.
        _settleTimer.Interval = TimeSpan.FromSeconds(2.5 + 0.05);
        _settleTimer.Start();
    }

    void OnScreensQuiet()
    {
        if (_screens.LastChange is { } last && _screens.IsSettling(Now))
        {
            // If the last change came 1 s ago, the timer waits again for max(0.05, 2.5 − 1 + 0.05)
            // = 1.55 s.
            _settleTimer.Interval = TimeSpan.FromSeconds(Math.Max(0.05, 2.5 - (Now - last) + 0.05));
            _settleTimer.Start();
            return;
        }

        AppLog.Write("[island] docked orb screens settled; placing again");
        _shellTaskbar = DockedOrbNative.ReadTaskbar();
        IReadOnlyList<IslandDisplay> displays = IslandScreens.All();
        IslandDisplay? pinned = _pinnedDisplayId is null
            ? null
            : displays.FirstOrDefault(d => d.Id == _pinnedDisplayId);
        IslandDisplay? current = _display is null
            ? null
            : displays.FirstOrDefault(d => d.Id == _display.Id);
        // The pinned display comes first, then the current one, then the primary. With none of
        // them the orb stays veiled where it was.
        IslandDisplay? target = pinned ?? current ?? IslandDisplays.Primary(displays);
        if (target is null)
        {
            return;
        }
        // An orb beside a card keeps its spot on the screen, clamped into the new room, instead of
        // jumping home.
        GoTo(target, fresh: _place == DockedOrbPlace.Home);
        _veiled = false;
        if (!_crossing)
        {
            _veilVisual.Opacity = 1; // Not while there is still a move to wait for: that reveals the old place.
        }
        _regionKey = null;
        // The ride continues from where the orb is now.
        Retarget();
        Look(DockedOrbRoamTrigger.Periodic);
        LookBehind();
    }

    static string Rect(IslandRect rect) =>
        string.Create(CultureInfo.InvariantCulture, $"{rect.X:0.#},{rect.Y:0.#} {rect.Width:0.#}x{rect.Height:0.#}");
}
