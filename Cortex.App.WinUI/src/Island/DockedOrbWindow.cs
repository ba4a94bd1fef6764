using System.Diagnostics;
using System.Globalization;
using System.Numerics;
using Cortex.App.Composition;
using Cortex.App.Shared;
using Cortex.App.Theme;
using Cortex.Core.Appearance.Orb;
using Cortex.Core.Voice;
using Microsoft.UI.Composition;
using Microsoft.UI.Dispatching;
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Automation;
using Microsoft.UI.Xaml.Controls;
using Microsoft.UI.Xaml.Hosting;
using Microsoft.UI.Xaml.Input;
using Microsoft.Win32;

namespace Cortex.App.Island;

/// <summary>
/// One orb docked by the taskbar. The window covers the taskbar's side of the display and its
/// region is cut down to what is painted, so only that takes the mouse.
///
/// Cards and the arc open from the orb itself, and the orb moves aside for them and comes back
/// home once nothing holds it.
/// </summary>
public sealed partial class DockedOrbWindow
{
    /// <summary>
    /// The sampled square is twice the orb's side, but never less than this. With a 20 DIP orb at
    /// scale 1.5 the square is max(40, 32) × 1.5 = 60 physical pixels.
    /// </summary>
    const double SampleFloor = 32; // DIPs, the smallest side sampled behind the orb.
    /// <summary>
    /// Excluding the window from capture runs on the UI thread, so a call slower than this many
    /// milliseconds is logged.
    /// </summary>
    const double SlowExclusionMs = 8;
    const string Personalize =
        @"Software\Microsoft\Windows\CurrentVersion\Themes\Personalize";

    DispatcherQueueTimer _behindTimer = null!;
    DockedOrbBackground _background;
    DockedOrbBackground? _forcedBackground;
    bool _sampling;
    bool _sampleAgain;
    bool _behindWaits;

    const float CatchOutX = 1.18f;
    const float CatchOutY = 0.78f;
    const float CatchBackX = 1.2f;
    const float CatchBackY = 0.8f;
    const double CatchIn = 0.09;
    const double CatchOut = 0.28;
    const double CatchOnFall = 0.24;

    readonly Window _window;
    readonly FloatingWindow _floating;
    readonly DispatcherQueue _queue;
    readonly Compositor _compositor;
    readonly Visual _veilVisual;
    readonly Visual _stageVisual;
    readonly Visual _contentVisual;
    readonly Visual _orbVisual;
    readonly RebrandOrbRing _ring;
    bool _closingForGood;
    bool _live;
    OrbActivity _activity;
    bool _litAtRest;
    DockedOrbWork.Ring _work;
    bool _pointerOver;
    bool _arcOpen;
    bool _arcPinned;
    IslandRect? _arcExtent;
    bool _cardPinned;
    IslandSize _cardSize;
    double _cardEnclosure;
    IslandRect? _cardOpening;
    readonly DockedOrbOneShots _oneShots;

    public void LookBehind()
    {
        // Restarting the one-shot timer folds a burst of requests into one sample, taken
        // BehindSettles after the last request.
        _behindTimer.Stop();
        _behindTimer.Start();
    }

    public void ForceBackground(DockedOrbBackground? background)
    {
        // The look changes at once. Clearing the force shows the last sampled background, which
        // may be stale, so a fresh sample is asked for.
        _forcedBackground = background;
        _orb.OnLight = Background == DockedOrbBackground.Light;
        if (background is null)
        {
            LookBehind();
        }
    }

    void InitBehind()
    {
        _behindTimer = _queue.CreateTimer();
        _behindTimer.IsRepeating = false;
        _behindTimer.Interval = DockedOrbRoamTriggers.BehindSettles;
        _behindTimer.Tick += (_, _) => _ = SampleAsync();
    }

    /// <summary>
    /// Reads the luminance of what is painted behind the orb, off-thread, and restyles it when that
    /// background turns over. The read is the screen's actual pixels around the orb, with the orb's
    /// own window left out of the capture.
    /// </summary>
    async Task SampleAsync()
    {
        // No sample is taken while the orb is flying, crossing, veiled or hidden. Landing, the end
        // of a crossing and Show each ask for one again.
        if (_forcedBackground is not null ||
            _landing || _crossing || _veiled || !_floating.IsVisible ||
            _display is not { } display)
        {
            return;
        }

        if (PiecesOut)
        {
            // The capture would read the card or arc instead of the desktop. ApplyRegion asks
            // again once nothing is out.
            _behindWaits = true;
            return;
        }
        if (_sampling)
        {
            // Only one sample runs at a time. A request that arrives during a sample is kept and
            // replayed once the sample ends.
            _sampleAgain = true;
            return;
        }

        _sampling = true;
        // The capture is taken in the display's physical pixels, so the orb's centre is converted
        // from DIPs first.
        IslandPoint center = display.ToPhysical(new IslandPoint(
            _host.X + Center.X,
            _host.Y + Center.Y));
        double side = Math.Max(2 * OrbSize, SampleFloor) * display.Scale;
        int left = (int)Math.Round(center.X - side / 2);
        int top = (int)Math.Round(center.Y - side / 2);
        int length = (int)Math.Round(side);

        double? luminance = null;
        long start = Stopwatch.GetTimestamp();
        // The window is left out of captures only for this read, and the finally block puts it
        // back.
        bool excluded = DockedOrbNative.ExcludeFromCapture(_floating.Hwnd, true);
        double excludedMs = Stopwatch.GetElapsedTime(start).TotalMilliseconds;
        if (excludedMs > SlowExclusionMs)
        {
            AppLog.Write($"[island] docked orb behind exclusion took {excludedMs:0.#}ms on the UI thread");
        }
        try
        {
            if (excluded)
            {
                // Waiting for the composition that applies the exclusion can block, so the wait
                // and the capture run off the UI thread.
                byte[]? pixels = await Task.Run(() =>
                {
                    DockedOrbNative.WaitForComposition();
                    return DockedOrbNative.Sample(left, top, length, length);
                });
                if (pixels is not null)
                {
                    // Luminance stays null when the exclusion failed, no pixels came back, or the
                    // read threw. The system theme then stands in.
                    luminance = DockedOrbBackgrounds.LuminanceBgra(pixels);
                }
            }
        }
        catch (Exception e) when (e is not OutOfMemoryException)
        {
            AppLog.Write("[island] docked orb behind sample failed: " + e.GetType().Name);
        }
        finally
        {
            if (excluded)
            {
                // This is restored only if it was set, so the window appears in captures again
                // even when the read threw.
                DockedOrbNative.ExcludeFromCapture(_floating.Hwnd, false);
            }
            _sampling = false;
        }

        DockedOrbBackground next = luminance is { } measured
            ? DockedOrbBackgrounds.Next(_background, measured)
            : SystemBackground();
        if (next != _background)
        {
            AppLog.Write($"[island] docked orb behind={next.ToString().ToLowerInvariant()} " +
                $"luminance={(luminance is { } l ? l.ToString("0.00", CultureInfo.InvariantCulture) : "none")}");
            _background = next;
        }
        // A forced background keeps its look, but the sampled value is still kept up to date,
        // ready for when the force is cleared.
        if (_forcedBackground is null)
        {
            _orb.OnLight = _background == DockedOrbBackground.Light;
        }
        if (_sampleAgain)
        {
            _sampleAgain = false;
            // The repeat goes back through the timer, so it waits the settle interval like any
            // other request.
            LookBehind();
        }
    }

    /// <summary>
    /// Whether anything is out on the bubble — a card, the arc, pressable or drawn pieces, or a
    /// held region — which a sample of what is behind the orb would read instead.
    /// </summary>
    bool PiecesOut =>
        _place == DockedOrbPlace.Card || _arcOpen || _cardOpening is not null ||
        _interactive.Count > 0 || _drawnOnly.Count > 0 || _held.Count > 0;

    /// <summary>The colour the desktop behind the orb resolves to.</summary>
    static DockedOrbBackground SystemBackground()
    {
        // A missing value reads as dark.
        try
        {
            using RegistryKey? key = Registry.CurrentUser.OpenSubKey(Personalize);
            // A nonzero AppsUseLightTheme reads as light. A missing key, a missing value or a
            // value that is not a DWORD reads as dark.
            return key?.GetValue("AppsUseLightTheme") is int light && light != 0
                ? DockedOrbBackground.Light
                : DockedOrbBackground.Dark;
        }
        catch (Exception e) when (e is System.Security.SecurityException or IOException or UnauthorizedAccessException)
        {
            // If the registry cannot be read, the orb falls back to dark, the same as a missing
            // value.
            return DockedOrbBackground.Dark;
        }
    }

    readonly Canvas _root = new();
    readonly Canvas _veil = new();
    readonly Canvas _stage = new();
    readonly Canvas _content = new();
    readonly Canvas _ringHost = new();
    /// <summary>
    /// Only _hit takes the pointer. The painted orb beneath it never catches presses.
    /// </summary>
    readonly Grid _orbHost = new() { IsHitTestVisible = false };
    readonly RebrandOrb _orb = new() { Tone = RebrandOrbTone.Bare };
    readonly DockedOrbWindowHit _hit = new();
    readonly DockedOrbTuning _tuning = DockedOrbTuning.Default;

    bool _cardArmed = true;
    IReadOnlyList<IslandRect> _interactive = [];
    IReadOnlyList<IslandRect> _drawnOnly = [];
    IReadOnlyList<IslandRect> _onOrb = [];
    /// <summary>
    /// Until is in seconds of Now. ApplyRegion drops entries that are within 50 ms of expiry.
    /// </summary>
    readonly List<(IslandRect Rect, double Until)> _held = [];
    /// <summary>
    /// Negative infinity means nothing blooms and nothing counts as placed until the first bloom or
    /// placement.
    /// </summary>
    double _bloomUntil = double.NegativeInfinity;
    double _placedAt = double.NegativeInfinity;

    public DockedOrbWindow()
    {
        // The element stays at live size. Only DrawnBox follows OrbSize, so growing or shrinking
        // never relays out the host.
        _orb.Width = _tuning.LiveSize; _orb.Height = _tuning.LiveSize;
        _orb.DrawnBox = _tuning.HomeSize;
        _orb.DrawInterval = TimeSpan.FromSeconds(1d / 60);
        _orb.LevelReadingGap = CallEngine.AmplitudeReadingGap;

        _orbHost.Width = _tuning.LiveSize; _orbHost.Height = _tuning.LiveSize;
        _orbHost.Children.Add(_orb);
        // Centred on the canvas origin, so the stage's translation is the orb's centre.
        Canvas.SetLeft(_orbHost, -_tuning.LiveSize / 2);
        Canvas.SetTop(_orbHost, -_tuning.LiveSize / 2);

        _stage.Children.Add(_content);  // cards and answers sit on the bubble
        _stage.Children.Add(_ringHost); // the work ring
        _stage.Children.Add(_orbHost);  // the painted orb is one unclipped surface
        _stage.Children.Add(_hit);      // the press target goes on last, above all of it
        _veil.Children.Add(_stage);     // everything painted on the bubble moves as one
        _root.Children.Add(_veil);

        _window = new Window { Content = _root, Title = "Assistant orb" };
        _floating = new FloatingWindow(_window, true);
        // With no-activate, neither showing the window nor pressing the orb takes focus from the
        // window in front.
        _floating.SetNoActivate(true);
        _floating.Message = OnMessage;
        // The surface will be opened and closed again as a display comes and goes. Only the
        // application closing for good may take the window with it.
        _window.AppWindow.Closing += (_, e) => e.Cancel = !_closingForGood;
        _queue = _window.DispatcherQueue;
        _oneShots = new DockedOrbOneShots(_queue);
        // Translation must be enabled on these elements before their visuals' Translation property
        // is set or animated.
        ElementCompositionPreview.SetIsTranslationEnabled(_stage, true);
        ElementCompositionPreview.SetIsTranslationEnabled(_content, true);
        _veilVisual = ElementCompositionPreview.GetElementVisual(_veil);
        _stageVisual = ElementCompositionPreview.GetElementVisual(_stage);
        _contentVisual = ElementCompositionPreview.GetElementVisual(_content);
        _orbVisual = ElementCompositionPreview.GetElementVisual(_orbHost);
        _compositor = _stageVisual.Compositor;
        _ring = new RebrandOrbRing(_compositor);
        ElementCompositionPreview.SetElementChildVisual(_ringHost, _ring.Visual);

        _hit.PointerEntered += (_, _) => PointerOver(true);
        _hit.PointerExited += (_, _) => PointerOver(false);
        // Cancel and capture loss count as leaving too, so the armed look cannot stick after a
        // lost pointer.
        _hit.PointerCanceled += (_, _) => PointerOver(false);
        _hit.PointerCaptureLost += (_, _) => PointerOver(false);
        _hit.PointerPressed += OnPressed;
        _hit.ContextRequested += OnContextRequested;
        _hit.Invoked += () => Click(via: "narrator");
        AutomationProperties.SetName(_hit, "Open On-Device assistant for OEMs");

        // InitDisplays, InitRoam and InitBehind create the timers that Show, LookBehind, the roam
        // and Close rely on. Nothing may use those before this point.
        SizeOrb();
        InitDisplays();
        InitRoam();
        InitBehind();
        OrbMotionSetting.Changed += OnMotionSettingChanged;
    }

    /// <summary>
    /// The work is queued so it runs on the window's thread, whatever thread raises Changed.
    /// </summary>
    void OnMotionSettingChanged() => _queue.TryEnqueue(() =>
    {
        // Both the ring's spin and the track's motion read ReduceMotion, so both are rebuilt when
        // the setting changes.
        SetWork(_work);
        Retarget();
    });

    /// <summary>
    /// The press. The window keeps no-activate, so being pressed does not take the user away from
    /// whatever they were writing in.
    /// </summary>
    public event Action? Clicked;
    /// <summary>The pointer came over the orb's press area.</summary>
    public event Action? OrbPointerEntered;
    /// <summary>The pointer left the orb's press area.</summary>
    public event Action? OrbPointerExited;

    /// <summary>The contextual menu was asked for here, at this point in the window's DIPs.</summary>
    public event Action<IslandPoint>? MenuRequested;

    /// <summary>The sizes and insets the orb is laid out with.</summary>
    public DockedOrbTuning Tuning => _tuning;
    public event Action? RestCenterChanged;
    public event Action? DisplayChanged;

    /// <summary>The host HWND, which the menu opens against.</summary>
    public nint Hwnd => _floating.Hwnd;
    public Window Window => _window;

    internal FloatingWindow Floating => _floating;
    internal FrameworkElement Root => _root;
    public bool IsShowing => _floating.IsVisible;
    public Canvas Content => _content;

    public void Show(bool roam = true)
    {
        // Show does nothing on a visible window, so calling it again never re-places the orb.
        if (_floating.IsVisible)
        {
            return;
        }
        if (_display is null)
        {
            PlaceOnStart();
        }
        else
        {
            PlaceOnShowAgain();
        }
        _floating.ShowNoActivate();
        IslandNative.RaiseTopmost(_floating.Hwnd);
        StartFrames();
        // Samples are skipped while the window is hidden, so one is asked for once it shows.
        LookBehind();
        if (roam)
        {
            StartRoam();
        }
    }

    public void Hide()
    {
        if (!_floating.IsVisible)
        {
            return;
        }
        StopRoam();
        _behindTimer.Stop();
        _floating.Hide();
        // A hidden window gets no PointerExited, so the hover state is cleared here.
        PointerOver(false);
    }

    public void Close()
    {
        // This is set first, so the Closing handler lets this close through.
        _closingForGood = true;
        StopRoam();
        StopFrames();
        WatchCrossing(false);
        _settleTimer.Stop();
        _behindTimer.Stop();
        _oneShots.StopAll();
        // Unsubscribing from the static event stops it from holding this window after close.
        OrbMotionSetting.Changed -= OnMotionSettingChanged;
        _window.Close();
    }

    public void RaiseTopmost() => IslandNative.RaiseTopmost(_floating.Hwnd);

    // ----- look -------------------------------------------------------------------------------

    void SizeOrb()
    {
        double size = OrbSize;
        _orb.DrawnBox = size;

        // The press area is the drawn box with a little give either way, so a press that lands
        // a pixel outside the painted orb still lands on the orb.
        double reach = size / 2 + 6;
        _hit.Width = 2 * reach; _hit.Height = 2 * reach;
        _hit.CornerRadius = new CornerRadius(reach);
        Canvas.SetLeft(_hit, -reach);
        Canvas.SetTop(_hit, -reach);

        // A ring shown for the old size would sit at the wrong radius, so it is shown again.
        if (_work != DockedOrbWork.Ring.None)
        {
            SetWork(_work);
        }
    }

    void PointerOver(bool over)
    {
        if (over == _pointerOver)
        {
            return;
        }
        _pointerOver = over;
        // The orb shows as armed only at home and with the arc closed. Over a card or the arc,
        // hovering leaves it plain.
        _orb.IsArmed = over && _place == DockedOrbPlace.Home && !_arcOpen;
        if (over)
        {
            OrbPointerEntered?.Invoke();
        }
        else
        {
            OrbPointerExited?.Invoke();
        }
    }

    void OnPressed(object sender, PointerRoutedEventArgs e)
    {
        // Only the left button clicks. Other presses stay unhandled and the menu comes through
        // ContextRequested.
        if (!e.GetCurrentPoint(_hit).Properties.IsLeftButtonPressed)
        {
            return;
        }
        e.Handled = true;
        Click(via: "pointer");
    }

    void Click(string via)
    {
        // A press that does not mean the orb is dropped here, for pointer and narrator alike.
        if (!OrbTakes)
        {
            return;
        }
        AppLog.Write("[island] docked orb clicked arc=" + (_arcOpen ? "true" : "false") + " via=" + via);
        Clicked?.Invoke();
    }

    void OnContextRequested(UIElement sender, ContextRequestedEventArgs args)
    {
        args.Handled = true;
        // The keyboard has no pointer position, and the menu opens from the orb then.
        IslandPoint point = args.TryGetPosition(_root, out global::Windows.Foundation.Point at)
            ? new IslandPoint(at.X, at.Y)
            : _center;
        MenuRequested?.Invoke(point);
    }

    /// <summary>Whether a press means the orb.</summary>
    bool OrbTakes => DockedOrbHits.OrbTakes(_place, _track?.Flies == true && _place == DockedOrbPlace.Home,
        _cardArmed, _arcOpen, _crossing);

    void Hold(IslandRect rect, double seconds)
    {
        // The hold ends 30 ms after the requested time, so the recut that fires then finds the
        // entry expired under ApplyRegion's 50 ms margin. A negative time holds for just that 30
        // ms.
        double hold = Math.Max(0, seconds) + 0.03;
        _held.Add((rect, Now + hold));
        _oneShots.After(hold, ApplyRegion);
    }

    void GrowForBloom()
    {
        // The region grows now and is recut once BloomHold has passed.
        _bloomUntil = Now + BloomHold;
        ApplyRegion();
        _oneShots.After(BloomHold, ApplyRegion);
    }

    /// <summary>
    /// Blooming ends 50 ms early, so the one-shot recut at BloomHold already finds the bloom over
    /// despite timer jitter.
    /// </summary>
    bool Blooming => Now < _bloomUntil - 0.05;

    /// <summary>
    /// A small squash and release of the orb, pivoting on the face it sits against, so the bounce
    /// stays on the taskbar's side.
    /// </summary>
    void Catch(float across, float along, double delay, DockedOrbFacing faces)
    {
        float orbSize = (float)_tuning.LiveSize;
        float baseSize = (float)OrbSize;
        float center = orbSize / 2;
        float baseCenter = baseSize / 2;
        // The pivot sits on the drawn orb's edge on that face, in the host's own coordinates.
        _orbVisual.CenterPoint = faces switch
        {
            DockedOrbFacing.Beneath => new Vector3(center, center - baseCenter, 0),
            DockedOrbFacing.Right => new Vector3(center + baseCenter, center, 0),
            DockedOrbFacing.Left => new Vector3(center - baseCenter, center, 0),
            _ => new Vector3(center, center + baseCenter, 0)
        };
        // Across and along swap axes with the face, so the squash is always measured against the
        // face the orb sits on.
        Vector3 ping = DockedOrbTaskbar.Upright(faces)
            ? new Vector3(across, along, 1)
            : new Vector3(along, across, 1);
        // The peak keyframe sits at 0.09 / 0.37 ≈ 0.24 of the animation. The squash peaks 90 ms in
        // and eases back over the remaining 280 ms.
        const float duration = 0.37f;
        var ease = _compositor.CreateCubicBezierEasingFunction(new Vector2(0, 0), new Vector2(0.58f, 1));
        var animation = _compositor.CreateVector3KeyFrameAnimation();
        animation.InsertKeyFrame(0, Vector3.One);
        animation.InsertKeyFrame((float)CatchIn / duration, ping, ease);
        animation.InsertKeyFrame(1, Vector3.One, ease);
        animation.Duration = TimeSpan.FromSeconds(duration);
        // A negative delay starts at once.
        animation.DelayTime = TimeSpan.FromSeconds(Math.Max(0, delay));
        _orbVisual.StartAnimation("Scale", animation);
    }
}
