using System.ComponentModel;
using Cortex.App.Composition;
using Cortex.App.Modes;
using Cortex.App.Pages.Recent;
using Cortex.App.ViewModels;
using Cortex.App.Call;
using Cortex.App.Settings;
using Cortex.Core.Desktop;
using Cortex.Core.Desktop.Runner;
using Cortex.Core.Work;

namespace Cortex.App.Island;

/// <summary>
/// Hosts calls and meetings in the island window while it is available, falling back to the
/// main window otherwise.
/// </summary>
public sealed class IslandHost : IIslandHost, IDisposable
{
    /// <summary>Raised once a call has been presented in the island.</summary>
    public event Action? Presented;
    /// <summary>The offline panel's stop: the hoster erases the start-up commands, then
    /// the booth-waited end-up runs.</summary>
    public event Action? OfflineStopRequested;

    /// <summary>How long a reason keeps showing after its state is gone: just
    /// so each registers; idle mode is held by the orb toast, not the caption.</summary>
    static readonly TimeSpan CaptionHold = TimeSpan.FromSeconds(4);

    readonly ShellViewModel _shell;
    readonly IIslandSettings _settings;
    readonly IIslandHost _fallback;
    readonly Func<IIslandWindow> _createWindow;
    readonly Action<Action> _onUi;
    readonly Action<string> _log;
    readonly Action<string> _openUri;
    readonly DesktopModeOverride? _desktopMode;
    readonly Func<IReadOnlyList<IslandDisplay>> _displays;
    readonly IslandModeCaption _modeCaptions = new();
    readonly IslandHold _hold = new();
    readonly IslandCallFailure _failure = new();
    readonly IslandCallFailure _deafMic = new();
    readonly IslandCallFailure _meetingFailure = new();
    readonly IslandQuietCall _quiet = new();
    readonly IslandComingCall _coming = new();
    int _captionHoldSerial;
    RunPhase _run = RunPhase.IdlePhase;
    string? _modeCaption;
    IslandState _state = IslandState.Idle;
    CallSnapshot? _endedSnapshot;
    IIslandWindow? _window;
    bool _available;
    bool _linked;
    bool _callInIsland;
    Action? _stopCapture;
    IslandOffline? _offline;
    bool _workOffline;
    bool _heldForNextCall;
    bool _meetingInIsland;
    bool _nextCallSoundOff;
    bool _callWasActive;
    bool _openForTour;
    bool _meetingHeldForTour;

    /// <summary>Stops the running dictation capture; the menu offers it while it is set.</summary>
    public Action? StopCapture
    {
        get => _stopCapture;
        set
        {
            _stopCapture = value;
            OnUi(Refresh);
        }
    }

    /// <summary>Whether dictation is showing below the island at the top edge.</summary>
    public Func<bool> DictationBelow { get; set; } = () => false;

    /// <summary>Whether the main window is the thing on screen — what decides where a meeting
    /// the model opens takes its screen, the first answer having none of its own.</summary>
    public Func<bool> MainWindowInFront { get; set; } = () => true;

    public bool IsShowing => _window is { IsVisible: true };
    /// <summary>Whether the live call is riding the island instead of its window — a call
    /// starts as one the same way, and never opens a window.</summary>
    public bool CallInIsland => _callInIsland;
    /// <summary>True when the capsule is where a live call lives right now: the preference is on and
    /// the island is showing, so a call is never hosted in the window that is not on screen.</summary>
    public bool HostsCallAtTop => _callInIsland && _settings.AtTopEdge && IsShowing;

    /// <summary>Whether the call shows through the island's open panel — the only place the island
    /// draws anything its pill does not already show: the shortcut box, a wake line, an ask, a card.
    /// The call adds the panel it was already drawing inside the pill, and otherwise stays in it.</summary>
    public bool ShowsCallPanel => _callInIsland && _window is { IsVisible: true, IsPanelOpen: true };

    public IslandHost(ShellViewModel shell, IIslandSettings settings, IIslandHost fallback, Func<IIslandWindow> createWindow, Action<string> log, Action<string>? openUri = null, DesktopModeOverride? desktopMode = null, Func<IReadOnlyList<IslandDisplay>>? displays = null)
    {
        _displays = displays ?? IslandScreens.All;
        // The default opener goes through the shell, so the URI opens in its registered handler.
        _openUri = openUri ?? (uri =>
        {
            System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo(uri) { UseShellExecute = true });
        });
        _desktopMode = desktopMode;
        _shell = shell;
        _settings = settings;
        _fallback = fallback;
        _createWindow = createWindow;
        _log = log;
        // Every external entry point marshals through this, so all fields here change on one
        // thread.
        _onUi = UiThread.Capture();
        // Reentering a live call wants the panel, and the shortcut box within it.
        _shell.CallInPanel = () => _callInIsland;
        // Escape in that box holds the call in it: the offline panel, the offline commands, in
        // the orb it came from. True when there is an island to panel, so the caller no
        // longer opens its own dialog behind it.
        _shell.OpenPanel = OpenOfflinePanel;
        _shell.IslandTakesMeeting = () => _settings.AtTopEdge && IsShowing && _shell.IslandMeeting is not null;
        _shell.IslandMeetingRequested += OnMeetingRequested;
        if (_shell.IslandMeeting is { } islandMeeting)
        {
            islandMeeting.PropertyChanged += OnMeetingChanged;
            islandMeeting.AskPinned += OnMeetingAskPinned;
        }
        _shell.PropertyChanged += OnShellChanged;
        _shell.Call.PropertyChanged += OnCallChanged;
        _shell.Call.Ended += OnCallEnded;
        _shell.Call.SoundToggled += (muted, _) => _nextCallSoundOff = muted;
        _shell.Call.IslandCards.Arrived += OnCardArrived;
        _shell.Call.IslandCards.LineSaid += OnLineSaid;
        if (_desktopMode is not null) _desktopMode.Changed += OnDesktopModeChanged;
    }

    public void SetAvailable(bool available) =>
        OnUi(() =>
        {
            // Repeating the same value is ignored, so Sync does not show or hide twice.
            if (_available == available) return;
            _available = available;
            Sync();
        });

    public void SetLinked(bool linked) =>
        OnUi(() =>
        {
            _linked = linked;
            Refresh();
        });

    public void SetOffline(IslandOffline? offline) =>
        OnUi(() =>
        {
            // The call is told of a new offline session only when it changes.
            if (_offline == offline) return;
            _offline = offline;
            _shell.Call.SetOfflineSession(offline);
            Refresh();
        });

    public void SetOfflineAnswer(Func<bool, bool> answer) => OnUi(() => _shell.Call.SetOfflineAnswer(answer));

    public void SetWorkOffline(bool on) =>
        OnUi(() =>
        {
            if (_workOffline == on) return;
            _workOffline = on;
            Refresh();
        });

    public void SetRunPhase(RunPhase phase) =>
        OnUi(() =>
        {
            // Computed before _run is overwritten, and only on a change into Finished, so a
            // repeated Finished phase never shows the task-done line twice.
            var finished = _run is RunPhase.Finished ? null : phase as RunPhase.Finished;
            _run = phase;
            Refresh();
            // Shown after Refresh so it lands on the refreshed state, and only when the window is
            // visible; a hidden island drops it.
            if (finished is not null && _window is { IsVisible: true } window) window.ShowTaskDone(finished.Summary, finished.Succeeded);
        });

    /// <summary>Only while available, refresh after recovery; fall back when it drops.</summary>
    public void Show()
    {
        if (!_available)
        {
            // Unavailable: the main window shows instead and the island is left as it is.
            _fallback.Show();
            return;
        }
        Sync();
    }

    /// <summary>The hotkey appearing: the island opens a call when it can and the main window
    /// when it cannot — the just-spoken wake every time (the prompt already went out).</summary>
    public void PresentCall() => Present(null);

    /// <summary>The island now carries only the two calls each rim leading speaks the same way:
    /// the reasoning one the hotkey and the wake start, and the offline one, so the main window always hosts
    /// one of the two this island has no panel for.</summary>
    public void PresentCall(CallSurface surface)
    {
        // Calls meant for the main window skip the island entirely.
        if (surface == CallSurface.MainWindow)
        {
            _fallback.PresentCall();
            return;
        }
        Present(null);
    }

    /// <summary>A wake phrase just heard: expand into the panel and, once the capture backend is up,
    /// start listening, so a call can begin from the phrase alone. A phrase spoken before
    /// the backend existed, replayed through the hoster's catch-up, is dropped rather than starting a
    /// call nobody asked for.</summary>
    public void PresentWake(DateTimeOffset spokenAt) => Present(spokenAt);

    void Present(DateTimeOffset? spokenAt)
    {
        // A hotkey press passes no time and is never stale; only a wake older than freshness is
        // dropped.
        if (spokenAt is { } spoken && !IslandWake.IsFresh(spoken, DateTimeOffset.UtcNow))
        {
            _log("[island] stale wake dropped");
            return;
        }
        // Checked before visibility, so an offline start never falls back to the main window.
        if (_shell.CallStartsOffline())
        {
            // The ready offline session answers this press from its own orb.
            _shell.Call.ForgetNextCallPrompt();
            return;
        }
        // Not showing: the main window takes the call.
        if (!IsShowing)
        {
            _fallback.PresentCall();
            return;
        }
        // A call is already live: the prompt was consumed by the panel's own gate, so
        // the window opens and the live call shows.
        if (_shell.IsCallPresented)
        {
            _shell.Call.ForgetNextCallPrompt();
            _fallback.Show();
            return;
        }
        // Non-null here because IsShowing was true.
        var window = _window!;
        if (window.Phase == IslandPhase.Shrinking)
        {
            // Deferred until the fold completes: the handler removes itself and reruns Present
            // with the same spokenAt, so a wake that aged past freshness during the fold is
            // dropped there.
            EventHandler? once = null;
            once = (_, _) =>
            {
                window.Shrunk -= once!;
                Present(spokenAt);
            };
            window.Shrunk += once;
            return;
        }
        window.ReassertTopmost();
        // Read before _callInIsland is set below, so it tells whether an earlier island call
        // already had the Status panel open.
        var proceed = _callInIsland && window.IsPanelOpen && window.PanelContent == IslandPanelContent.Status;
        _callInIsland = true;
        _meetingInIsland = false;
        _quiet.Forget();
        // The call stays in the pill only at the top edge and only when nothing asks for the
        // panel: not an open call, not a quiet start, not a picked call.
        var staysInPill =
            _settings.AtTopEdge &&
            !proceed &&
            !OpensAtStart() &&
            !window.PickedCallOpens;
        if (staysInPill) StayInPill(window);
        else
        {
            window.ShowPanel(IslandPanelContent.Status);
            if (window.IsPanelOpen) window.Activate();
            else window.Morph(true);
        }
        // Either the call waits for the pill to land or it starts now; never both, since the
        // deferred start in StartOncePillLands also declines when a call is already up.
        if (IslandComingCall.Waits(staysInPill, window.PillOut)) StartOncePillLands(window);
        else _shell.StartCall();
        Refresh();
        Presented?.Invoke();
    }

    /// <summary>The pill is folding away: the call waits until it has landed, or until
    /// the wait times out, before it starts.</summary>
    void StartOncePillLands(IIslandWindow window)
    {
        _log("[island] call waits for the pill");
        // The serial from Begin goes to TimedOut, so the timeout can be matched to this particular
        // wait.
        var serial = _coming.Begin(() =>
        {
            // Nothing else started one already: the backend answering first owns the call.
            if (_shell.Call.IsActive || _shell.IsCallPresented)
            {
                _shell.Call.ForgetNextCallPrompt();
                return;
            }
            _log("[island] pill out; call started in the pill");
            _shell.StartCall();
            Refresh();
        });
        window.DropPill(() => OnUi(_coming.Landed));
        // The delay continuation runs on the thread pool, so its result is marshalled back through
        // OnUi like every other state change here.
        Task.Delay(IslandComingCall.PillLandsWithin).ContinueWith(_ => OnUi(() => _coming.TimedOut(serial)), TaskScheduler.Default);
    }

    /// <summary>Holds the wish the orb menu lets go of, so the call it next starts begins silent.</summary>
    public bool NextCallVoiceOff { get => _nextCallSoundOff; set => _nextCallSoundOff = value; }

    /// <summary>Whether the call about to start runs quietly: a room that cannot be spoken to
    /// but can be typed into, so the caption says both at once instead of forcing a pick.</summary>
    bool OpensAtStart()
    {
        var call = _shell.Call;
        // Built from the call's flags with an empty transcript, since it runs before StartCall and
        // there are no lines yet.
        var reasons = IslandCallLines.Reasons(new(
            Array.Empty<TranscriptEntry>(),
            call.ShowsOffline,
            call.HasLocalApprovals || call.HasMcpApprovals,
            _run.IsAwaitingPerson,
            false));
        return IslandQuiet.OpensAtStart(call.NextCallTranslates, NextCallVoiceOff, reasons);
    }

    /// <summary>A call started from the line: the pill takes it, the window never opens —
    /// and asking from the menu folds the menu away, so typing gets the full box it deserves. Shrunk at
    /// the time the panel may open, so a call aimed at a menu still swaps in place.</summary>
    void StayInPill(IIslandWindow window)
    {
        _log("[island] call starts in the pill outcome=ok");
        if (window.IsPanelOpen) window.Morph(false);
    }

    /// <summary>Re-checks the watched moments after anything that could have changed them — a
    /// card, an approval, an answer, a state — so a moment that happened out from under the pill still
    /// gets its say without anyone having to touch a control first.</summary>
    void ObserveQuiet()
    {
        var call = _shell.Call;
        // Quiet moves apply only to an active island call at the top edge with the window visible.
        if (!_callInIsland || !_settings.AtTopEdge || !call.IsActive || _window is not { IsVisible: true } window) return;
        var move = _quiet.Observe(IslandQuiet.Facts(call, window.IsPanelOpen, window.IsFullCall));
        if (move == IslandQuietMove.None) return;
        _log($"[island] quiet move={move} outcome=ok");
        switch (move)
        {
            case IslandQuietMove.Fold: window.Morph(false); break;
            default: window.RevealIslandCall(); break;
        }
    }

    /// <summary>Pushes the shape of the screens below into the window, so dictation under it is
    /// not covered; no shape means nothing below.</summary>
    public void DictationBelowChanged() => OnUi(Refresh);

    /// <summary>The one thing outside that delivery may start a call in the carrier booth's pill: a
    /// floor controller's handoff. Said from the ceremony's answer, the same as its own
    /// client's opening call, so the pill opens it in the reasoning shape the offline one fits into.</summary>
    public bool StartFoldedCall()
    {
        // && binds tighter than ||: the booth condition blocks only when the booth holds the mic
        // and the call would start offline.
        if (!IsShowing || _shell.IsCallPresented || _shell.BoothHoldsMic && _shell.CallStartsOffline()) return false;
        _callInIsland = true;
        _meetingInIsland = false;
        _quiet.Forget();
        _shell.StartCall();
        Refresh();
        return true;
    }

    /// <summary>A new appearance scale rebuilds the window from its dimensions — the
    /// next sync creates it again at the new width.</summary>
    public void Rebuild() =>
        OnUi(() =>
        {
            var window = _window;
            if (window is null) return;
            // Cleared before Close so any Refresh reached meanwhile sees no window, and the next
            // Sync creates a fresh one through Create.
            _window = null;
            window.Close();
            _log("[island] rebuilt for the appearance");
            // While unavailable nothing is rebuilt now; the next SetAvailable(true) or Show
            // creates it.
            if (_available) Sync();
        });

    /// <summary>The main window accepted or stopped intent focus: the island re-asserts the
    /// notch fold that shows while the main window has focus.</summary>
    public void ReassertTopmost() => OnUi(() => _window?.ReassertTopmost());

    /// <summary>Stops owning the call — the booth between windows also wants the main window's waiting
    /// page behind it.</summary>
    public void Dispose()
    {
        _shell.PropertyChanged -= OnShellChanged;
        _shell.Call.PropertyChanged -= OnCallChanged;
        _shell.Call.Ended -= OnCallEnded;
        _shell.Call.IslandCards.Arrived -= OnCardArrived;
        _shell.Call.IslandCards.LineSaid -= OnLineSaid;
        _shell.IslandMeetingRequested -= OnMeetingRequested;
        if (_shell.IslandMeeting is { } islandMeeting)
        {
            islandMeeting.PropertyChanged -= OnMeetingChanged;
            islandMeeting.AskPinned -= OnMeetingAskPinned;
        }
        if (_desktopMode is not null) _desktopMode.Changed -= OnDesktopModeChanged;
        // Bumping the serial makes any pending caption-hold continuation return without touching
        // the window.
        _captionHoldSerial++;
        _window?.Close();
        _window = null;
    }

    void Sync()
    {
        if (_available)
        {
            // Created lazily, once, and reused until Rebuild or Dispose clears it.
            _window ??= Create();
            if (!_window.IsVisible)
            {
                _window.Show();
                _log("[island] shown");
            }
            Refresh();
        }
        else if (_window is { IsVisible: true })
        {
            // Handed over before Hide, while the window can still fold its panel.
            HandCallToMainWindow();
            _window.Hide();
            _log("[island] hidden");
        }
    }

    /// <summary>Hiding the island wherever the call is, into the main window where there is nothing to
    /// fall back on: a meeting at the top edge hosts its booth there and is handed to the
    /// billboard, and a floor controller's handed call reopens its reasoning panel instead of being
    /// dropped when the island goes away. What no main window draws — the offline panel and the waiting
    /// page — keeps its host, so with no window to fall to the island stays up rather than hide it.</summary>
    void HandCallToMainWindow()
    {
        // Folded first so the island does not keep a call panel it no longer hosts.
        if (_callInIsland || _settings.AtTopEdge) _window?.Morph(false);
        if (_meetingInIsland)
        {
            _meetingInIsland = false;
            if (_shell.IslandMeeting is { IsUp: true }) _shell.ShowMeetingScreen();
        }
        if (!_callInIsland) return;
        // Cleared before the fallback presents, so the Refresh below already draws the pill
        // without the call.
        _callInIsland = false;
        // Matches the OnCallEnded guard: island-only cards drain instead of
        // promoting into a window that has nowhere to host them.
        if (_shell.Call.IsActive && _shell.Call.IslandCards.LeftIsland()) _log("[island] call left the island outcome=drafts_cancelled");
        // The offline session owns its own window while it works from the main window it
        // hosts its whole booth and call there.
        if (_shell.Call.IsActive) _fallback.PresentCall();
        Refresh();
    }

    /// <summary>True when the offline panel can open here — otherwise the caller keeps its
    /// own dialog. Island-only sessions are held back until their plate has been spoken.</summary>
    bool OpenOfflinePanel()
    {
        var window = _window;
        if (window is not { IsVisible: true }) return false;
        if (window.Phase == IslandPhase.Shrinking)
        {
            // Compared by reference: if the snapshot object changed while folding, something new
            // happened and the panel reopens.
            var before = _shell.Call.Snapshot;
            EventHandler? once = null;
            once = (_, _) =>
            {
                window.Shrunk -= once!;
                if (_shell.Call.ShowsOffline || _shell.Call.HoldsMicrophone || !ReferenceEquals(_shell.Call.Snapshot, before))
                    OpenOfflinePanel();
            };
            window.Shrunk += once;
            // Returns true at once, so the caller drops its own dialog even though the panel opens
            // only after the fold.
            return true;
        }
        window.ReassertTopmost();
        _callInIsland = true;
        _meetingInIsland = false;
        window.ShowPanel(IslandPanelContent.Status);
        if (window.IsPanelOpen) window.Activate();
        else window.Morph(true);
        Refresh();
        return true;
    }

    /// <summary>The meeting opened — by the person (the edge's toggle) or by the model
    /// (the run screen's slider).
    /// A committed shell change, dispatched from the room's own run task — marshalled here.</summary>
    void OnMeetingRequested() => OnUi(PresentMeeting);

    void PresentMeeting() => PresentMeeting(byPerson: true);

    /// <summary>Opens the meeting in the island's panel — by the person or by the model
    /// and, in the carrier booth, at the right moment of a handoff: the
    /// person's arrival starts the line first and activates, the model's only presents. A booth still
    /// shrinking away defers like every other open, so neither order wins the race.</summary>
    void PresentMeeting(bool byPerson)
    {
        var window = _window;
        // Meetings open in the island only when it is visible and at the top edge.
        if (window is not { IsVisible: true } || !_settings.AtTopEdge) return;
        if (window.Phase == IslandPhase.Shrinking)
        {
            EventHandler? once = null;
            once = (_, _) =>
            {
                window.Shrunk -= once!;
                PresentMeeting(byPerson);
            };
            window.Shrunk += once;
            return;
        }
        window.ReassertTopmost();
        // A call that has nothing left to show yields the seat it held empty:
        // it failed, was abandoned, or its back camera never came up.
        DropStaleCall("meeting opened");
        // Runs after DropStaleCall so a stale call has given up its seat before the meeting takes
        // the panel.
        _meetingInIsland = true;
        _meetingFailure.Forget();
        window.ShowPanel(IslandPanelContent.Meeting);
        if (byPerson)
        {
            _shell.IslandMeeting?.StartTyping();
            _shell.FollowMeetingIn(MeetingSurface.Island);
        }
        // Person and panel open: focus it; person and panel closed: expand it; model and panel
        // closed: open without focus; model and panel open: nothing.
        if (window.IsPanelOpen && byPerson) window.Activate();
        else if (!window.IsPanelOpen && byPerson) window.Morph(true);
        else if (!window.IsPanelOpen) window.OpenForCortex();
        _log($"[island] meeting opened by={(byPerson ? "person" : "answer")} outcome=ok");
        Refresh();
    }

    /// <summary>A model call was answered by its first words: the line opens straight away
    /// so a meeting nobody asked for at the top edge is never left under a window nobody watches.
    /// In the carrier booth a person who has since brought their own answer restored to orb has not
    /// given the floor away: the main window keeps hosting the line it was about to open.</summary>
    void OnMeetingAskPinned() => OnUi(RevealMeetingAnswer);

    void RevealMeetingAnswer()
    {
        // The model's answer opens the meeting only into a folded, visible, not shrinking island
        // with no main call, and not when the meeting lives in a main window that is in front.
        if (_window is { IsVisible: true } window && !window.IsPanelOpen && window.Phase != IslandPhase.Shrinking &&
            !_shell.Call.IsActive && _shell.IslandMeeting is { IsUp: true } &&
            !(_shell.MeetingSurface == MeetingSurface.MainWindow && MainWindowInFront())) PresentMeeting(byPerson: false);
    }

    /// <summary>The phase can change with nothing else moving: a model call that reaches
    /// from the island's line pins its result into the island, and a gaze vanishing seats an island
    /// meeting's room — booth and all.</summary>
    void OnMeetingChanged(object? sender, PropertyChangedEventArgs e) => OnUi(ObserveMeeting);

    void ObserveMeeting()
    {
        var meeting = _shell.IslandMeeting;
        // A meeting that went down takes priority; its failure flag is only read while it is still
        // up, and is reset whenever the meeting opens or ends.
        if (_meetingInIsland && meeting is { IsUp: false })
        {
            _meetingInIsland = false;
            _meetingFailure.Forget();
            _log("[island] meeting ended; island folded");
            // A call still riding the island keeps the panel open.
            if (!_callInIsland) _window?.Morph(false);
        }
        else if (_meetingInIsland && _meetingFailure.Arrived(meeting?.Phase == IslandMeetingPhase.Failed))
        {
            // The in-island room's one refuge: the vanish between the line's answer and the live call's
            // assembly. No window means the island is full screen: the answer has no step smaller than
            // the room, so the main window opens its own.
            _log("[island] meeting failed outcome=error; main window shows it");
            // The main window shows the failed meeting; the island folds unless it still carries a
            // call.
            if (!_callInIsland) _window?.Morph(false);
            _shell.ShowMeetingScreen();
        }
        Refresh();
    }

    IIslandWindow Create()
    {
        var window = _createWindow();
        window.Clicked += OnClicked;
        // Handed the method, not a value, so the menu is rebuilt from current settings each time
        // it is asked.
        window.MenuState = MenuState;
        window.HoldMeetingOpen(_meetingHeldForTour);
        window.MenuChosen += OnMenuChosen;
        window.ModeChosen += mode => _shell.ChooseMode(mode, "orb_menu");
        window.ModeTabClicked += (_, _) => TurnOffDesktopMode();
        window.StopDictationClicked += (_, _) => StopDictating();
        window.WingPressed += OnWingPressed;
        // Watched moments that waited out the fold get their say the instant the pill is back
        // — but only the ones still live: the quiet state is judged at that moment.
        window.Shrunk += (_, _) =>
        {
            _quiet.Handled();
            _shell.LeaveMeetingSurface(MeetingSurface.Island);
        };
        return window;
    }

    void OnWingPressed(IslandWingButton button)
    {
        var state = _state;
        var mainCall = _shell.Call;
        // The meeting's call counts only while the last drawn state says the meeting leads; the
        // main call wins whenever it is active.
        var meetingCall = state.MeetingLeads ? _shell.IslandMeeting?.Call : null;
        var target = mainCall.IsActive ? mainCall : meetingCall;
        _log($"[island] wing={button.ToString().ToLowerInvariant()} outcome=ok");
        switch (button)
        {
            case IslandWingButton.Orb:
                var press = IslandRowControls.OrbPress(state);
                if (press == IslandOrbPress.StartCall) Present(null);
                else if (press == IslandOrbPress.EndCall) mainCall.EndAsync(CallEndSource.Pill);
                else PresentMeeting();
                break;
            case IslandWingButton.Mic:
                if (target is not null) target.ToggleMute(ToggleSource.Pill);
                else if (_shell.DesktopControlSettings.WakeWordAvailable && !_shell.IsDemoLocked)
                    _shell.DesktopControlSettings.WakeWordEnabled = !_shell.DesktopControlSettings.WakeWordEnabled;
                break;
            case IslandWingButton.Sound:
                // The meeting's own sound toggles only with no main call and spoken answers on;
                // otherwise the next-call wish flips from what the row shows, and any live target
                // is brought in line with it.
                if (target is not null && !mainCall.IsActive && state.Meeting?.SpokenAnswers is not null) target.ToggleSound(ToggleSource.Pill);
                else
                {
                    _nextCallSoundOff = !IslandRowControls.VoiceOff(state);
                    if (target is not null && target.IsOutputMuted != _nextCallSoundOff) target.ToggleSound(ToggleSource.Pill);
                }
                break;
            case IslandWingButton.End:
                if (_meetingHeldForTour && !mainCall.IsActive) _log("[island] wing=end ignored why=tour_meeting");
                else
                {
                    // With no window, a Minimal window or any panel but Meeting, this ends the
                    // main call if it is active, else the meeting's call, else the main call; only
                    // an open Meeting panel always ends the meeting's call, even while a main call
                    // runs.
                    var endTarget = _window is not { Phase: not IslandPhase.Minimal } window || window.PanelContent != IslandPanelContent.Meeting
                        ? mainCall.IsActive ? mainCall : meetingCall ?? mainCall
                        : _shell.IslandMeeting?.Call;
                    endTarget?.EndAsync(CallEndSource.Pill);
                }
                break;
        }
        Refresh();
    }


    void OnClicked(object? sender, IslandClickedEventArgs e)
    {
        // Nothing here can hold a second call: it belongs to the main window's panel and
        // its offline session, so a live one is shown there instead of starting over in the pill.
        if (_shell.IsCallPresented || _shell.BoothHoldsMic && _shell.CallStartsOffline())
        {
            // A mic that another call is listening through: the main window opens the panel
            // that owns it and explains, rather than the pill drawing a start-panel for a second room.
            e.OpenPanel = false;
            _fallback.Show();
            return;
        }
        // e.OpenPanel is cleared only on the redirect above; past here the click opens a panel.
        if (sender is not IIslandWindow window) return;
        _quiet.Handled();
        // The middle of the sequence (the chain minus its first link, which only the
        // spoken reply earned): circled in the pill only now. Circled again — or everything already
        // said — the click picks exactly as it always did.
        if (!e.CallDocked && !_settings.AtTopEdge && _shell.ShowsOfflineInPanel())
        {
            _log("[island] clicked offline; panel opens on offline commands");
            _callInIsland = true;
            _meetingInIsland = false;
            window.ShowPanel(IslandPanelContent.Status);
            Refresh();
            return;
        }
        // A call that had nothing to show — it failed, or its microphone dropped this boot —
        // leaves with its frame rather than swapping back in front of the menu.
        DropStaleCall("clicked");
        // A call that never closed (failed or dropped, not ended) rides the island until its mic
        // actually comes back — the island capsule stands in for the model output/noise gate/
        // monitor toggles the main call panel offers
        var reopensCall = e.CallDocked || _callInIsland && _settings.AtTopEdge && !_shell.Call.ShowsOffline;
        // A docked call, or a call still held at the top edge that is not offline, reopens its
        // panel instead of starting a new call.
        var panel = IslandPanelOpening.For(_settings.AtTopEdge, reopensCall || _shell.Call.IsActive, _shell.IslandMeeting?.IsUp ?? false);
        window.ShowPanel(panel);
        // Set from the panel actually chosen, so a click can move the island from a meeting to a
        // call and back.
        _meetingInIsland = panel == IslandPanelContent.Meeting;
        if (_meetingInIsland)
        {
            _shell.IslandMeeting?.StartTyping();
            _shell.FollowMeetingIn(MeetingSurface.Island);
        }
        if (panel is IslandPanelContent.Modes or IslandPanelContent.Meeting)
        {
            _log("[island] clicked outcome=" + (panel == IslandPanelContent.Modes ? "modes_opened" : "meeting_opened"));
            Refresh();
            return;
        }
        _callInIsland = true;
        // A reopened call already exists, so only a fresh click starts one.
        if (!reopensCall) _shell.StartCall();
        Refresh();
        Presented?.Invoke();
    }

    void OnCallEnded()
    {
        // Recorded even for calls outside the island: FailedInIsland ignores a failure whose
        // snapshot is this same ended object.
        _endedSnapshot = _shell.Call.Snapshot;
        _shell.Call.IslandConnect?.CallChanged();
        if (!_callInIsland) return;
        _callInIsland = false;
        _quiet.Forget();
        // A call the offline window took over leaves the orb folded away: the pill
        // carries on as the cursor's working badge until that window's end-up lets the window go.
        _heldForNextCall = _settings.AtTopEdge && _shell.IsStartingAfresh && _window is { IsPanelOpen: true };
        if (!_heldForNextCall && !_meetingInIsland) _window?.Morph(false);
        Refresh();
    }

    void OnShellChanged(object? sender, PropertyChangedEventArgs e)
    {
        // Reacts only to IsStartingAfresh falling to false while a hold is pending; every other
        // shell change is ignored here.
        if (e.PropertyName != nameof(ShellViewModel.IsStartingAfresh) || _shell.IsStartingAfresh || !_heldForNextCall) return;
        _heldForNextCall = false;
        if (!_callInIsland && !_meetingInIsland) _window?.Morph(false);
    }

    void OnCallChanged(object? sender, PropertyChangedEventArgs e)
    {
        switch (e.PropertyName)
        {
            // Desktop-mode changes return early, since ObserveDesktopMode refreshes on its own.
            case nameof(CallViewModel.DesktopModeOn) or nameof(CallViewModel.DesktopModeHere) or nameof(CallViewModel.Notice):
                ObserveDesktopMode();
                return;
        }
        if ((e.PropertyName is nameof(CallViewModel.Snapshot) or nameof(CallViewModel.IsOutputMuted)
            or nameof(CallViewModel.HasLocalApprovals) or nameof(CallViewModel.HasMcpApprovals) or nameof(CallViewModel.ShowsOffline) or nameof(CallViewModel.IslandConnect)))
        {
            // Applied before Refresh so a call that just started is drawn already silenced.
            ApplyNextCallVoice();
            Refresh();
        }
    }

    void OnDesktopModeChanged() => OnUi(ObserveDesktopMode);

    void ObserveDesktopMode()
    {
        var call = _shell.Call;
        var change = _modeCaptions.Observe(call.IsActive && call.DesktopModeOn && call.DesktopModeHere, call.Notice);
        if (change.Caption is { } shown)
        {
            _modeCaption = shown;
            HoldCaption();
        }
        else if (change.ReasonGone)
        {
            // Bumping the serial cancels the pending hold, so the caption clears now rather than
            // after the hold.
            _captionHoldSerial++;
            _modeCaption = null;
        }
        Refresh();
    }

    void HoldCaption()
    {
        // Each new caption restarts the hold: a caption at 0 s and another at 3 s make the first
        // timer, firing at 4 s, a no-op, and the caption clears at 7 s.
        var serial = ++_captionHoldSerial;
        _ = Task.Delay(CaptionHold).ContinueWith(_ => OnUi(() =>
        {
            if (serial != _captionHoldSerial) return;
            _modeCaption = null;
            Refresh();
        }), TaskScheduler.Default);
    }

    void TurnOffDesktopMode() => IslandDesktopMode.TurnOff(_shell.Call);

    IslandDesktopMode DesktopModeHere() => IslandDesktopMode.Here(_shell.Call, _desktopMode);

    void Refresh()
    {
        // Nothing to draw before the first Sync creates the window.
        if (_window is null) return;
        var call = _shell.Call;
        // Priority runs awaiting person, then busy, then linked (Listening), else Down.
        var glyph = _run.IsAwaitingPerson ? IslandGlyphState.Waiting : _run.IsBusy ? IslandGlyphState.Busy : _linked ? IslandGlyphState.Listening : IslandGlyphState.Down;
        var callActive = _callInIsland && call.IsActive;
        var desktopMode = DesktopModeHere();
        var inQueue = call.Phase == CallPhase.InQueue;
        var meeting = _settings.AtTopEdge ? _shell.IslandMeeting : null;
        var recording = meeting?.Recording;
        // Main call's output mute while it is active; otherwise the meeting call's, but only while
        // it records; otherwise false.
        var muted = call.IsActive ? call.IsOutputMuted : recording is not null && meeting!.Call.IsOutputMuted;
        // Kept in _state because OnWingPressed decides its presses from what was last drawn.
        _window.SetState(_state = new(
            glyph, callActive, (float)call.Amplitude, callActive && call.IsAgentSpeaking,
            !callActive && _shell.IsCallPresented && call.IsActive, desktopMode.On, desktopMode.TurningOff, _modeCaption, desktopMode.Asks, IslandCaption.Activity(inQueue, call.OrbActivity, glyph), inQueue ? call.OrbLevel : double.NaN, IslandCaption.CallAlert(call.IsActive || FailedInIsland, call.StatusLineState),
            call.CaptureLine, IslandCaption.CapturePaused(call.CaptureLine), StopCapture is not null, IslandOffline.Shown(_offline, _workOffline, call.CaptureLine is not null), call.IsActive && call.IsMuted, muted,
            recording, _shell.DesktopControlSettings.WakeWordEnabled, _nextCallSoundOff,
            _settings.AtTopEdge && DictationBelow()));
        // Both run after SetState so their reveals and folds act on the state just drawn.
        RevealIfNeeded();
        ObserveQuiet();
    }

    void ApplyNextCallVoice()
    {
        var call = _shell.Call;
        // Edge-detected: _callWasActive is updated on every pass, so the silent-start wish mutes a
        // call once, when it becomes active.
        var arrived = call.IsActive && !_callWasActive;
        _callWasActive = call.IsActive;
        if (arrived && _nextCallSoundOff && !call.IsOutputMuted)
            call.ToggleSound(ToggleSource.Pill);
    }

    /// <summary>The call's outcome is on screen in the pill — when that call is the island's own.</summary>
    bool FailedInIsland => _callInIsland && _settings.AtTopEdge && !ReferenceEquals(_shell.Call.Snapshot, _endedSnapshot) && IslandCallLines.Failed(_shell.Call.StatusLineState, _shell.Call.OffersRetry, _shell.Call.ShowsOffline);

    /// <summary>What a call in the island has to show left of its frame: running, its
    /// mic dropped, starting, its offline session held between its windows, or its failed outcome.</summary>
    bool HasCallToShow => _shell.Call.IsActive || _shell.Call.HoldsMicrophone || _coming.Pending || _shell.Call.ShowsOffline || FailedInIsland;

    /// <summary>The frame folds away once its call has nothing left to say.</summary>
    void DropStaleCall(string when)
    {
        // Released only at the top edge and only when nothing is left to show; a call with
        // anything still to show keeps its place.
        if (!_callInIsland || !_settings.AtTopEdge || HasCallToShow) return;
        _callInIsland = false;
        _log($"[island] {when}; nothing left of its call, island released outcome=ok");
    }

    /// <summary>Opens a panel while a call happens under the pill — the failure, or the moment it wants
    /// the person: the same lines the folded panel's opening holds on.</summary>
    void RevealIfNeeded()
    {
        // Away from the top edge or with no island call, all reveal trackers reset, so a later
        // island call starts with none already seen.
        if (!_callInIsland || !_settings.AtTopEdge)
        {
            _hold.Forget();
            _failure.Forget();
            _deafMic.Forget();
            return;
        }
        var call = _shell.Call;
        if (_failure.Arrived(FailedInIsland))
        {
            _log("[island] call failed; island opened on its call");
            _window!.RevealIslandCall();
        }
        if (_deafMic.Arrived(call.IsActive && call.Snapshot.NoticeAboutMic))
        {
            _log("[island] mic notice; island opened on its call");
            _window!.RevealIslandCall();
        }
        var reasons = IslandCallLines.Reasons(call, _run.IsAwaitingPerson);
        var move = _hold.Observe(reasons, call.IslandCards.DraftWaiting);
        if (move == IslandHoldMove.None) return;
        _log($"[island] holding={reasons} move={move} outcome=ok");
        // Open reveals the call screen; any other move reveals a card, on top only for CardToTop.
        if (move == IslandHoldMove.Open) _window!.RevealCallScreen();
        else _window!.RevealCard(move == IslandHoldMove.CardToTop);
    }

    /// <summary>A card landed while this island holds the call on screen: its lifecycle row appears
    /// as a spoken caption first, so the panel opens for the few seconds the reader has on its feet.</summary>
    void OnCardArrived()
    {
        // Only when the island is where the call lives: visible, at the top edge and carrying it.
        if (!HostsCallAtTop || _window is not { } window) return;
        var reasons = IslandCallLines.Reasons(_shell.Call, _run.IsAwaitingPerson);
        _log($"[island] card arrived holding={reasons} outcome=ok");
        window.RevealCard(reasons.HasFlag(IslandCallReasons.Approval));
    }

    /// <summary>A line went out while this island holds the call: its own long-enough text
    /// goes into the pill, so a reply the person did not stay to read is not lost.</summary>
    void OnLineSaid(IslandDoneLine line)
    {
        if (!HostsCallAtTop || _window is not { } window) return;
        // A line the width cannot hold folds, and folds only when that line is the whole point —
        // a card lifecycle, an offline notice — and only while the panel is open: the
        // panel open exists to read it, the composer box and a fullscreen panel keep the words.
        var fold = line.Folds && window.PanelContent == IslandPanelContent.Status && !window.IsFullCall &&
            _shell.Call.IslandCards.FoldsOn(line, _shell.Call.IsComposing);
        _log("[island] done line mark=" + line.Mark.ToString().ToLowerInvariant() + " outcome=" + (fold ? "folded" : line.Folds ? "kept_open" : "shown"));
        window.ShowDoneLine(line, fold);
    }

    IslandMenuState MenuState()
    {
        var desktop = _shell.DesktopControlSettings;
        var desktopMode = DesktopModeHere();
        // Null whenever dictation capture can be stopped, and away from the top edge, so the
        // offline stop label is offered only in its place.
        var offlineStop = TopOfflineStop;
        return new IslandMenuState(
            desktop.AutoRun,
            desktop.WakeWordEnabled,
            desktop.WakeWordAvailable,
            desktop.WakeWordStatus,
            desktop.WakeWordSettingsLink?.Label,
            "Hey Cortex",
            desktopMode.On,
            desktopMode.TurningOff,
            CanStopCapture || offlineStop is not null,
            desktop.WorkOffline,
            // A mode is opened from the pill, which has nothing listening to switch under it
            _shell.Call.IsActive ? null : _shell.ModeRows,
            // There is no island to pin to without the orb edge, so the list is not offered there.
            _settings.AtTopEdge,
            _settings.AtTopEdge ? IslandDisplays.Named(_displays()).Select(d => new IslandMenuDisplay(d.display.Id, d.label)).ToList() : null,
            _settings.PinnedDisplayId, offlineStop?.StopLabel,
            null,
            _shell.IsDemoLocked);
    }

    /// <summary>Circles the panel's own stop in the menu — only while a call is in hand.
    /// A mic handed back to the host is a call the person now speaks into: this circle
    /// hands it back again, and only once everything has been said.</summary>
    IslandOffline? TopOfflineStop => _settings.AtTopEdge && !CanStopCapture ? _offline : null;

    bool CanStopCapture => StopCapture is not null && _shell.Call.HasCaptureLine;

    /// <summary>A click circled in the menu: the offline commands, or one more speak-up
    /// answered by the line that is heard.</summary>
    void StopDictating()
    {
        // Precedence: an offline session first, then work-offline when no capture can be stopped,
        // then the capture itself.
        if (_offline is not null)
        {
            _log("[island] stop offline commands clicked");
            _shell.Call.EndAsked(CallEndSource.Pill);
            OfflineStopRequested?.Invoke();
        }
        else if (_workOffline && !CanStopCapture)
        {
            _log("[island] stop working offline clicked");
            _shell.DesktopControlSettings.WorkOffline = false;
        }
        else
        {
            _log($"[island] stop dictating clicked can_stop={CanStopCapture}");
            if (CanStopCapture) StopCapture!();
        }
    }

    void OnMenuChosen(IslandMenuItemKind kind)
    {
        var desktop = _shell.DesktopControlSettings;
        switch (kind)
        {
            case IslandMenuItemKind.HideDesktopMode: TurnOffDesktopMode(); break;
            case IslandMenuItemKind.StopDictating: StopDictating(); break;
            case IslandMenuItemKind.OpenSettings: _fallback.Show(); break;
            case IslandMenuItemKind.OpenPastRuns: _fallback.Show(); _shell.OpenPastRunsCommand.Execute(null); break;
            case IslandMenuItemKind.AutoRun:
                // Turning off is immediate; turning on asks for consent and opens the main window.
                if (desktop.AutoRun) desktop.AutoRun = false;
                else
                {
                    // Granting it here needs the same consent the Settings toggle asks for
                    _shell.RequestDesktopConsent(PendingConsent.AutoRun);
                    _fallback.Show();
                }
                break;
            case IslandMenuItemKind.WakeWord: desktop.WakeWordEnabled = !desktop.WakeWordEnabled; break;
            case IslandMenuItemKind.WorkOffline: desktop.WorkOffline = !desktop.WorkOffline; break;
            case IslandMenuItemKind.WakeSetUp:
                // Opens the link's first tuple item through _openUri.
                if (desktop.WakeWordSettingsLink is { } settingsLink) _openUri(settingsLink.Item1);
                break;
        }
    }

    void OnUi(Action action) => _onUi(action);

    /// <summary>The capsule is up and where everything is answered from: what the offline answer
    /// waits on before its words go out, meaning a screen nobody is told about misses them all.</summary>
    public bool ShowsAtTop => IsShowing && _settings.AtTopEdge;

    /// <summary>The meeting opens with no caller's words behind it, at the end of its floor's
    /// run-up: its page before its lines, its room before its models, so the screenshot that follows shows
    /// what the assertions wait for anyway.</summary>
    public void ShowMeetingForTour() => OnUi(() => PresentMeeting(byPerson: false));

    /// <summary>The floor's meeting stays parked up all through the tour: a window shrinking
    /// under a press, or a failure giving its space back, asks whether the line it wanted is still there.</summary>
    public void HoldMeetingForTour(bool hold) => OnUi(() =>
    {
        // A repeat of the current value does nothing.
        if (_meetingHeldForTour == hold) return;
        _meetingHeldForTour = hold;
        _window?.HoldMeetingOpen(hold);
        _log("[island] meeting held for the tour=" + (hold ? "on" : "off"));
    });

    /// <summary>The pill opens for the tour and folds away after it, touching only what this
    /// left open itself — a call or the offline panel already on screen is theirs and is never folded.</summary>
    public void ShowForTour(bool open) => OnUi(() =>
    {
        var window = _window;
        if (window is not { IsVisible: true } || !_settings.AtTopEdge) return;
        if (open)
        {
            // Never opens over a panel, call or meeting already on screen; only a panel this
            // opened is marked.
            if (window.IsPanelOpen || _callInIsland || _meetingInIsland) return;
            _openForTour = true;
            window.ReassertTopmost();
            window.ShowPanel(IslandPanelContent.Modes);
            window.OpenForCortex();
            _log("[island] opened for the tour outcome=ok");
        }
        else if (_openForTour)
        {
            _openForTour = false;
            // Folds only what it opened, and leaves it if a call or meeting has since taken it or
            // it is already closed.
            if (_callInIsland || _meetingInIsland || !window.IsPanelOpen) return;
            window.Morph(false);
            _log("[island] folded after the tour outcome=ok");
        }
    });
}
