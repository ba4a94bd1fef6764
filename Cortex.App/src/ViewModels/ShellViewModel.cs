using System.ComponentModel;
using Cortex.App.Call;
using Cortex.App.Island;
using Cortex.App.Modes;
using Cortex.App.Pages.Notes;
using Cortex.App.Settings;
using Cortex.App.Shared;
using Cortex.Core.Analytics;
using Cortex.Core.Desktop;
using Cortex.Core.Sessions.Translate;
using Cortex.Wire.Meetings;
using Cortex.Wire.Voice;

namespace Cortex.App.ViewModels;

public sealed class ShellViewModel : ObservableObject, INavigator
{
    public const int BadgeCeiling = 20;

    public IAnalytics Analytics { get; set; } = NullAnalytics.Instance;
    public IDesktopControlSettings DesktopControlSettings { get; set; } =
        new InMemoryDesktopControlSettings();
    public Cortex.App.RunHistory.IRunHistory RunHistory { get; set; } =
        new Cortex.App.RunHistory.InMemoryRunHistory();

    public TimeSpan MeetingStoppedHold { get; init; } = TimeSpan.FromSeconds(3);
    public TimeSpan LinePlayoutWait { get; init; } = TimeSpan.FromSeconds(10);
    public TimeSpan SpeakerSettle { get; init; } = TimeSpan.FromMilliseconds(500);

    public static readonly TimeSpan MicrophoneReleaseWait = TimeSpan.FromSeconds(5);

    private string _serverIndicator;
    private ShellDestination _destination;
    private string _displayName = string.Empty;
    private string _searchQuery = string.Empty;
    private int _pendingCount;
    private bool _showsDesktopControl = true;
    private bool _showsCortexComputer;
    private bool _showsPastRuns;
    private ShellCover _cover;
    private bool _showsSignIn;
    private bool _isCommandBarShown;
    private string _commandBarText = string.Empty;
    private string _dictationStatus;
    private bool _isDictating;
    private object _detail;
    private NavTarget _detailTarget;
    private readonly Stack<(object detail, NavTarget target)> _detailTrail = new();
    private ShellDestination _beforeDetail;
    private PendingConsent _pendingDesktopConsent;
    private ShellCover? _beforeBooth;
    private bool _boothLive;
    private Func<ShellDestination, NavTarget, bool> _demoAllows;
    private bool _showsDemoSettings;
    private MeetingSurface meetingSurface;
    private bool stoppedOnIsland;
    private bool mainWindowShown;
    private bool meetingSoundMatched;
    private bool resumingMeeting;
    private bool _eventLocked;
    private string _eventRefused;

    public MeetingResumeOffer MeetingResume { get; } = new(null);

    /// <summary>
    /// The back channel to the main window. The notification's background
    /// handler writes here; the main window observes.
    /// </summary>
    public WindowForward WindowForward { get; } = new();

    public ShellViewModel(CallViewModel call, SignInViewModel signIn = null, NotetakeViewModel notes = null, bool pinsMeetingAsks = false)
    {
        Call = call;
        MeetingResume.Resume = BackToCortex;
        // The rows are read each time the menu opens, so they follow the call's current modes.
        Call.Modes = new ModesMenuSource(() => CallModeRows, mode => ChooseMode(mode, "call_screen"));
        Call.IslandModes = new ModesMenuSource(() => CallModeRows, mode => ChooseMode(mode, "island"));
        Call.TakeModeHint = mode => new ModeTips(ModesStore).TakeHint(mode);
        SignIn = signIn;
        Notes = notes;
        Call.Ended += () =>
        {
            // The cover is updated before the hand-off, which reads IsNotesPresented.
            Cover = ShellCoverRules.AfterCallEnded(Cover, Notes?.IsRunning ?? false);
            HandMeetingToIsland();
        };
        Call.MeetingRecorderRequested += action => HandOverToMeetingRecorderAsync(action);
        Call.TranslationExitRequested += to => ExitTranslateAsync(to);
        Call.OfflineClosed += OnOfflineClosed;
        Call.VoiceRuntimeMissed += OnVoiceRuntimeMissed;
        if (notes is not null)
        {
            var session = new NotesCallSession(notes, pinsMeetingAsks);
            // NotesCall and IslandMeeting exist only with a note-taker, which keeps NotesCall null
            // exactly when Notes is.
            NotesCall = new CallViewModel(session, null, call.OpenLink)
            {
                SpokenAnswers = () => notes.SpokenAnswers,
            };
            IslandMeeting = new Island.IslandMeetingViewModel(notes, NotesCall, session.SendText, ShowMeetingScreen)
            {
                FollowedWherePanelShows = () => MeetingSurface != MeetingSurface.Screen,
            };
            notes.Ended += () =>
            {
                MeetingResume.MeetingEnded();
                Cover = ShellCoverRules.AfterNotesEnded(Cover);
            };
            notes.FinishingHold = () =>
            {
                // The island answer is kept until MeetingSaved reads it through
                // TakeMeetingStoppedOnIsland. That read clears it, so one meeting's answer never
                // carries into the next.
                stoppedOnIsland = MeetingHeldByIsland();
                return stoppedOnIsland ? MeetingStoppedHold : TimeSpan.Zero;
            };
            notes.MeetingSaved += id =>
            {
                MeetingResume.MeetingSaved(id);
                // A meeting stopped on the island is saved without pulling the window onto its
                // note.
                if (!TakeMeetingStoppedOnIsland()) Open(new NavTarget("note", id));
            };
            notes.PropertyChanged += (_, e) =>
            {
                // A null or empty property name means every property may have changed.
                if (e.PropertyName is null or "" or nameof(NotetakeViewModel.IsMeetingRunning))
                    Raise(nameof(IsRecordingMeeting));
                // Runs on every change, since the spoken-answers control can appear, flip or go
                // away under any property.
                MatchMeetingSound(notes);
                if (e.PropertyName is null or "" or nameof(NotetakeViewModel.NeedsConsent))
                    HandMeetingToIsland();
            };
        }

        NavigateCommand = new RelayCommand(p =>
        {
            if (p is ShellDestination destination) Destination = destination;
        });
        StartConversationCommand = new RelayCommand(PresentCall);
        OpenDesktopControlCommand = new RelayCommand(() =>
        {
            IsCommandBarShown = true;
            RequestSurface(DesktopSurface.CommandBar);
        });
        OpenDesktopTaskCommand = new RelayCommand(() => RequestSurface(DesktopSurface.Task));
        OpenPastRunsCommand = new RelayCommand(() =>
        {
            Destination = ShellDestination.PastRuns;
            RequestSurface(DesktopSurface.History);
        });
        DictateCommand = new RelayCommand(() =>
        {
            IsCommandBarShown = true;
            RequestSurface(DesktopSurface.Dictation);
        });
        ToggleDictationCommand = new RelayCommand(() => DictationToggleRequested?.Invoke());
        // Whitespace-only text cannot be submitted. RaiseCanExecuteChanged on every text change
        // keeps this current.
        SubmitCommandBarCommand = new RelayCommand(SubmitCommandBar, () => CommandBarText.Trim().Length > 0);
        CloseCommandBarCommand = new RelayCommand(() =>
        {
            IsCommandBarShown = false;
            DictationStopRequested?.Invoke();
        });
        CopySpokenAnswerCommand = new RelayCommand(() => CopyRequested?.Invoke(CopyTarget.SpokenAnswer));
        CopyLatestResultCommand = new RelayCommand(() => CopyRequested?.Invoke(CopyTarget.LatestResult));
        BackFromDetailCommand = new RelayCommand(CloseDetail);
        ToggleSidebarCommand = new RelayCommand(() => IsSidebarCollapsed = !IsSidebarCollapsed);
        OpenPersonalizeCommand = new RelayCommand(p => OpenPersonalize(p as string));
        RequestSignOutCommand = new RelayCommand(() => IsConfirmingSignOut = true);
        ConfirmSignOutCommand = new RelayCommand(() =>
        {
            IsConfirmingSignOut = false;
            SignOutRequested?.Invoke();
        });
        CancelSignOutCommand = new RelayCommand(() => IsConfirmingSignOut = false);
    }

    private OfflineBannerViewModel _offlineBanner;

    /// <summary>
    /// The reconnect banner for the chrome. It carries the demo lock, so its
    /// link and probing stop while a demo holds the window.
    /// </summary>
    public OfflineBannerViewModel OfflineBanner
    {
        get => _offlineBanner;
        set
        {
            // The banner takes the current demo lock before it is published, so it is never shown
            // unlocked while a demo holds the window.
            if (value != null) value.IsDemoLocked = IsDemoLocked;
            Set(ref _offlineBanner, value);
        }
    }
    private IKeyValueStore _sidebarStore;
    private bool _isSidebarCollapsed;
    private string _accountName = string.Empty;
    private string _accountDetail;
    private string _accountPhotoUrl;
    private bool _isConfirmingSignOut;

    /// <summary>Remembered across windows.</summary>
    public const string SidebarCollapsedKey = "macSidebarCollapsed";

    public const string ShowSidebarTitle = "Show Sidebar";
    public const string HideSidebarTitle = "Hide Sidebar";

    /// <summary>What the sidebar toggle names.</summary>
    public string SidebarToggleTitle => _isSidebarCollapsed ? ShowSidebarTitle : HideSidebarTitle;

    /// <summary>The wordmark's accessibility name.</summary>
    public const string WordmarkName = "On-Device assistant for OEMs — Action";

    /// <summary>The header's no-name face ("My Account"), named once so its automation label cannot drift from it.</summary>
    public const string MyAccountTitle = "My Account";

    /// <summary>
    /// The sidebar's bottom card is the signed-in user's face. Reads
    /// "My Account" until a connected account reports a name.
    /// </summary>
    public string AccountName { get => _accountName.Length > 0 ? _accountName : MyAccountTitle; set => Set(ref _accountName, value ?? string.Empty); }
    public bool HasAccountName => _accountName.Length > 0;

    /// <summary>The account's email, under its name. Optional: blank reads as none.</summary>
    public string AccountDetail { get => _accountDetail; set { if (Set(ref _accountDetail, string.IsNullOrWhiteSpace(value) ? null : value)) Raise(nameof(HasAccountDetail)); } }
    public bool HasAccountDetail => _accountDetail is not null;

    /// <summary>The account's avatar address.</summary>
    public string AccountPhotoUrl { get => _accountPhotoUrl; set => Set(ref _accountPhotoUrl, value); }

    /// <summary>True while the sidebar is eliciting sign-out confirmation inline.</summary>
    public bool IsConfirmingSignOut { get => _isConfirmingSignOut; set => Set(ref _isConfirmingSignOut, value); }

    /// <summary>The workspace header's sidebar button.</summary>
    public RelayCommand ToggleSidebarCommand { get; }
    public RelayCommand OpenPersonalizeCommand { get; }
    public RelayCommand RequestSignOutCommand { get; }
    public RelayCommand ConfirmSignOutCommand { get; }
    public RelayCommand CancelSignOutCommand { get; }

    public IKeyValueStore SidebarStore
    {
        get => _sidebarStore;
        set
        {
            _sidebarStore = value;
            // A missing store, missing key or unparsable text reads as expanded. Going through the
            // property writes the value back to the new store only when it differs from the
            // current state.
            IsSidebarCollapsed = bool.TryParse(value?.GetString(SidebarCollapsedKey), out var collapsed) && collapsed;
        }
    }

    public bool IsSidebarCollapsed
    {
        get => _isSidebarCollapsed;
        set
        {
            if (!Set(ref _isSidebarCollapsed, value)) return;
            Raise(nameof(SidebarToggleTitle));
            // Written as "true"/"false" so bool.TryParse reads it back.
            _sidebarStore?.SetString(SidebarCollapsedKey, value ? "true" : "false");
        }
    }

    /// <summary>Asks the sign-in seam to clear the session and return to the start view.</summary>
    public event Action SignOutRequested;

    public Pages.Home.HomeViewModel Home { get; set; }
    public Pages.Recent.RecentViewModel Recent { get; set; }
    public Pages.Personalize.PersonalizeHubViewModel Personalize { get; set; }
    public Pages.Search.GlobalSearchViewModel Search { get; set; }
    public Pages.Personalize.CortexComputer.CortexComputerViewModel Computer { get; set; }

    /// <summary>Builds the destination for a detail navigation target.</summary>
    public Func<NavTarget, object?> DetailFactory { get; set; }

    public Cortex.App.Shell.Studio.StudioRailViewModel Studio { get; set; }
    public Cortex.App.Shell.Studio.StudioTopBarViewModel StudioBar { get; set; }
    public Cortex.App.Shell.Studio.Tour.StudioTourStore StudioTour { get; set; }

    /// <summary>The ribbon's back arrow: step out of a detail.</summary>
    public RelayCommand BackFromDetailCommand { get; }

    /// <summary>What the Detail destination shows.</summary>
    public object Detail { get => _detail; private set => Set(ref _detail, value); }

    /// <summary>What the Detail destination is showing.</summary>
    public NavTarget DetailTarget { get => _detailTarget; private set => Set(ref _detailTarget, value); }

    /// <summary>
    /// Open a target. A detail opened from inside another detail stacks over
    /// it, and closing returns to that detail before leaving the two for what
    /// they overlay.
    /// </summary>
    public void Open(NavTarget target)
    {
        switch (target.Kind)
        {
            case "back":
                CloseDetail();
                return;
            case "call" when target.Id is null:
                PresentCall();
                return;
            case "notetake":
                PresentNotes(target.Id);
                return;
            case "meeting":
                // With a call live, or a recorder that is neither running nor able to begin, the
                // meeting link opens the notes list instead. A null Notes with no call falls to
                // PresentMeeting, which then does nothing.
                if ((Notes is { IsMeetingRunning: false, CanBeginMeeting: false } || Call.IsActive))
                {
                    Open(new NavTarget("notes"));
                }
                else
                {
                    PresentMeeting(target.Id);
                }
                return;
            case "home":
                Destination = ShellDestination.Home;
                return;
            case "recent":
                Destination = ShellDestination.Recent;
                return;
            case "personalize":
                OpenPersonalize(target.Id);
                return;
            case "personal":
                OpenPersonalize("personal");
                return;
            case "connected-apps":
                OpenPersonalize("connected-apps");
                return;
            case "routines":
                OpenPersonalize("routines");
                return;
            case "computer":
                if (ShowsCortexComputer)
                {
                    Destination = ShellDestination.CortexComputer;
                }
                else
                {
                    OpenPersonalize("cortex-computer");
                }
                return;
            case "account-deleted":
                SignOutRequested?.Invoke();
                return;
        }
        // A call with an id is built as a "recent/call" detail. DetailTarget keeps the rewritten
        // kind, so the comparison below and the demo check both see "recent/call".
        var opened = target.Kind == "call" ? target with { Kind = "recent/call" } : target;
        var detail = DetailFactory?.Invoke(opened);
        if (detail is null)
        {
            // With no detail built, "all-calls", "notes" and "approvals" with no id move to Recent, which lists the
            // calls, the notes and the pending approvals. Other unbuilt targets leave the window as it is.
            if (target is { Kind: "all-calls" or "notes" } or { Kind: "approvals", Id: null })
                Destination = ShellDestination.Recent;
            return;
        }
        // Entering Detail from another destination starts a fresh trail and remembers where to
        // return.
        if (Destination != ShellDestination.Detail)
        {
            _beforeDetail = Destination;
            _detailTrail.Clear();
        }
        else if (Detail is { } current && opened != DetailTarget)
        {
            _detailTrail.Push((current, DetailTarget));
        }
        DetailTarget = opened;
        Detail = detail;
        Destination = ShellDestination.Detail;
    }

    /// <summary>
    /// Personalize is a destination in the rail; its sections are state
    /// rather than a second place to go. An unknown or missing key shows the
    /// hub's index.
    /// </summary>
    public void OpenPersonalize(string key)
    {
        if (Personalize is { } hub)
        {
            // A null key or one the hub does not know shows the index. The destination changes
            // even without a hub.
            if (key is null) hub.Back();
            else if (!hub.Open(key)) hub.Back();
        }
        Destination = ShellDestination.Personalize;
    }

    /// <summary>The level a detail opened from, for the ribbon's back target.</summary>
    public ShellDestination DetailRoot => _beforeDetail;

    /// <summary>The levels the open detail overlays, nearest under first.</summary>
    public IReadOnlyList<object> DetailsUnder => _detailTrail.Reverse().Select(under => under.detail).ToList();

    /// <summary>Close several levels at once.</summary>
    public void CloseDetail(int levels)
    {
        // Pops levels - 1 entries, and CloseDetail pops one more. Example: levels = 3 over a trail
        // of 4 shows the third level down. Levels of 1 or less closes one level, and an exhausted
        // trail closes to the root.
        for (var level = 1; level < levels && _detailTrail.Count > 0; level++) _detailTrail.Pop();
        CloseDetail();
    }

    public void CloseDetail()
    {
        // A level the demo now refuses is popped and discarded rather than shown. Closing then
        // falls through to the level the details overlay and drops the rest of the trail.
        if (_detailTrail.TryPop(out var under) && !DemoRefuses(ShellDestination.Detail, under.target))
        {
            DetailTarget = under.target;
            Detail = under.detail;
        }
        else
        {
            // A root that is itself Detail would leave the frame on Detail with no detail to show,
            // so Home stands in for it.
            Destination = _beforeDetail == ShellDestination.Detail ? ShellDestination.Home : _beforeDetail;
            Detail = null;
            DetailTarget = null;
        }
    }

    /// <summary>Asks the window to show a desktop-control surface.</summary>
    public event Action<DesktopSurface> DesktopSurfaceRequested;

    /// <summary>Asks the window to put text on the clipboard.</summary>
    public event Action<CopyTarget> CopyRequested;

    /// <summary>Raised when a cortex: link arrives.</summary>
    public event Action<Uri> ProtocolLinkReceived;

    /// <summary>Asks the host to start a call with the request's mode, source and surface.</summary>
    public event Action<CallStartRequest> CallStartRequested;

    public event Action DictationToggleRequested;
    public event Action DictationStopRequested;
    public event Action<string> CommandSubmitted;

    public CallViewModel Call { get; }

    /// <summary>
    /// The on-device meeting note-taker. Null when meetings are disabled.
    /// </summary>
    public NotetakeViewModel Notes { get; }

    /// <summary>
    /// Call speech inside an open meeting. Null exactly when <see cref="Notes"/> is.
    /// </summary>
    public CallViewModel NotesCall { get; }

    public SignInViewModel SignIn { get; }
    public OrbPin OrbPin { get; set; }

    public PendingConsent PendingDesktopConsent
    {
        get => _pendingDesktopConsent;
        private set => Set(ref _pendingDesktopConsent, value);
    }

    public void RequestDesktopConsent(PendingConsent kind)
    {
        // The consent is stored even when event mode or a demo keeps the destination from
        // changing.
        PendingDesktopConsent = kind;
        Destination = ShellDestination.DesktopControl;
    }

    public PendingConsent TakeDesktopConsent()
    {
        // Read-and-clear: each pending consent is handed out once.
        var pending = PendingDesktopConsent;
        PendingDesktopConsent = PendingConsent.None;
        return pending;
    }

    /// <summary>
    /// The notice shown in the header when an event refused navigation. Null
    /// exactly when nothing is refused, which also hides it.
    /// </summary>
    public string EventRefusedLine { get => _eventRefused; set { if (Set(ref _eventRefused, value)) Raise(nameof(ShowsEventRefused)); } }

    /// <summary>Where the notice's fix goes. Null off-event.</summary>
    public Action OpenEventSettings { get; set; }

    public bool ShowsEventRefused => _eventRefused is not null;

    public System.Windows.Input.ICommand DismissEventRefusedCommand =>
        _dismissEventRefused ??= new RelayCommand(() => EventRefusedLine = null);

    private System.Windows.Input.ICommand _dismissEventRefused, _fixEventRefused;

    public System.Windows.Input.ICommand FixEventRefusedCommand => _fixEventRefused ??= new RelayCommand(
        () =>
        {
            // The notice is cleared before the settings open.
            EventRefusedLine = null;
            OpenEventSettings?.Invoke();
        });

    /// <summary>
    /// Event mode: the booth holds the window, destinations and links stay put,
    /// and the booth call is locked like a demo.
    /// </summary>
    public bool IsEventLocked
    {
        get => _eventLocked;
        set
        {
            if (!Set(ref _eventLocked, value)) return;
            // The booth call stays locked while either event mode or a demo holds the window.
            if (BoothCall is { } booth) booth.IsDemoLocked = value || IsDemoLocked;
        }
    }

    /// <summary>While event mode holds the booth up, no other cover replaces it.</summary>
    private bool EventRefuses(ShellCover to) => _eventLocked && _cover == ShellCover.Booth && to != ShellCover.Booth;

    /// <summary>
    /// The kiosk screen, held in memory for the whole run. It is never the
    /// active call, so ending whatever call is live never reaches it.
    /// </summary>
    public CallViewModel BoothCall { get; set; }

    /// <summary>Whether the booth keeps holding the microphone.</summary>
    public bool BoothHoldsMic => _boothLive;

    public event Action BoothBusy;

    /// <summary>
    /// Takes the surface over for the booth, remembering the real surface so
    /// dismissing it restores that.
    /// </summary>
    public void PresentBooth()
    {
        if (BoothCall is null) return;
        // Marked live even when the booth is already up. _beforeBooth is recorded only on the
        // first call, so a repeat never records the booth as the surface to return to.
        _boothLive = true;
        if (_cover == ShellCover.Booth) return;
        _beforeBooth = _cover;
        Cover = ShellCover.Booth;
    }

    /// <summary>The window is back where the user left it.</summary>
    public void DismissBooth()
    {
        _boothLive = false;
        // The surface to return to is dropped to none when its call or notes session ended
        // meanwhile.
        if (_cover == ShellCover.Booth) Cover = Restorable(_beforeBooth ?? ShellCover.None);
        _beforeBooth = null;
    }

    /// <summary>
    /// A call cover is restored only while the call is live or showing its offline screen, and a
    /// Notes cover only while notes run.
    /// </summary>
    private ShellCover Restorable(ShellCover before) => before switch
    {
        ShellCover.Call => Call.IsActive || Call.ShowsOffline ? before : ShellCover.None,
        ShellCover.Notes => Notes?.IsRunning == true ? before : ShellCover.None,
        _ => before,
    };

    /// <summary>Push the booth up if it was tucked away, and say no.</summary>
    private bool RefusedForBooth()
    {
        // Besides answering, this pushes the booth back up and raises BoothBusy, so a caller that
        // checks it starts nothing.
        if (!_boothLive) return false;
        if (_cover != ShellCover.Booth) Cover = ShellCover.Booth;
        BoothBusy?.Invoke();
        return true;
    }

    public bool ShowsSignIn { get => _showsSignIn; set => Set(ref _showsSignIn, value); }

    public RelayCommand NavigateCommand { get; }
    public RelayCommand StartConversationCommand { get; }
    public RelayCommand OpenDesktopControlCommand { get; }
    public RelayCommand OpenDesktopTaskCommand { get; }
    public RelayCommand OpenPastRunsCommand { get; }
    public RelayCommand DictateCommand { get; }
    public RelayCommand CopySpokenAnswerCommand { get; }
    public RelayCommand CopyLatestResultCommand { get; }
    public RelayCommand ToggleDictationCommand { get; }
    public RelayCommand SubmitCommandBarCommand { get; }
    public RelayCommand CloseCommandBarCommand { get; }

    public bool IsCommandBarShown { get => _isCommandBarShown; set => Set(ref _isCommandBarShown, value); }

    public string CommandBarText
    {
        get => _commandBarText;
        set { if (Set(ref _commandBarText, value)) { Raise(nameof(HasCommandBarText)); SubmitCommandBarCommand.RaiseCanExecuteChanged(); } }
    }

    public bool HasCommandBarText => _commandBarText.Length > 0;

    public string DictationStatus
    {
        get => _dictationStatus;
        set { if (Set(ref _dictationStatus, value)) Raise(nameof(HasDictationStatus)); }
    }

    public bool HasDictationStatus => !string.IsNullOrEmpty(_dictationStatus);

    public bool IsDictating { get => _isDictating; set => Set(ref _isDictating, value); }

    public void SubmitCommandBar()
    {
        var text = CommandBarText.Trim();
        if (text.Length == 0) return;
        // The bar is emptied before the event, so a handler sees an empty bar and may fill it
        // again.
        CommandBarText = string.Empty;
        CommandSubmitted?.Invoke(text);
    }

    /// <summary>The signed-in user's name, what the greeting addresses.</summary>
    public string DisplayName
    {
        get => _displayName;
        set { if (Set(ref _displayName, value)) Raise(nameof(HasDisplayName)); }
    }

    public bool HasDisplayName => _displayName.Length > 0;

    public string ServerIndicator
    {
        get => _serverIndicator;
        set { if (Set(ref _serverIndicator, value)) Raise(nameof(HasServerIndicator)); }
    }

    public bool HasServerIndicator => !string.IsNullOrEmpty(_serverIndicator);

    /// <summary>
    /// Where the content frame is. Leaving the Detail destination drops the
    /// detail and the levels under it.
    /// </summary>
    public ShellDestination Destination
    {
        get => _destination;
        set
        {
            // Event mode drops every destination change silently. That includes the ones made by
            // Open, CloseDetail and search, so a detail can stay open under it.
            if (_eventLocked) return;
            // A refused destination becomes Home rather than being ignored. For Detail the
            // predicate sees DetailTarget, which Open sets before it sets Destination, so the demo
            // judges the target that is about to open.
            if (DemoRefuses(value, value == ShellDestination.Detail ? DetailTarget : null))
                value = ShellDestination.Home;
            // The early return needs both an unchanged destination and no open detail. A demo
            // redirect in Open can leave a built detail behind while the frame stays on Home; this
            // clears it even though the destination did not change.
            if (!Set(ref _destination, value) && Detail is null) return;
            if (value != ShellDestination.Detail)
            {
                Detail = null;
                DetailTarget = null;
                _detailTrail.Clear();
            }
        }
    }

    /// <summary>
    /// Everything the visitor may reach, as one predicate. Null everywhere a
    /// demo is off: nothing refuses.
    /// </summary>
    public Func<ShellDestination, NavTarget, bool> DemoAllows
    {
        get => _demoAllows;
        set
        {
            _demoAllows = value;
            // The call and the banner take the lock from whether a predicate is set, not from what
            // it allows.
            Call.IsDemoLocked = value is not null;
            if (OfflineBanner is { } banner) banner.IsDemoLocked = value is not null;
            // Clearing the demo hides its settings panel, which cannot be shown unlocked.
            if (value is null) ShowsDemoSettings = false;
            Raise(nameof(IsDemoLocked));
        }
    }

    /// <summary>True while a demo declaration holds the window.</summary>
    public bool IsDemoLocked => _demoAllows is not null;

    /// <summary>The demo's settings panel; only shown while a demo holds the window.</summary>
    public bool ShowsDemoSettings
    {
        get => _showsDemoSettings;
        // Asking to show the panel with no demo stores false.
        set => Set(ref _showsDemoSettings, value && IsDemoLocked);
    }

    private bool DemoRefuses(ShellDestination to, NavTarget detail) =>
        _demoAllows?.Invoke(to, detail) == false;

    public string SearchQuery
    {
        get => _searchQuery;
        set
        {
            if (!Set(ref _searchQuery, value)) return;
            Raise(nameof(HasSearchQuery));
            // In Personalize without the studio, the query filters the hub's index and the
            // destination stays. The global search is not touched.
            if (Studio is null && Destination == ShellDestination.Personalize
                && Personalize is { } hub)
            {
                hub.Back();
                hub.Index.Query = value;
                return;
            }
            if (Search is { } search) search.Query = value;
            // An emptied query leaves the frame where it is.
            if (value.Length > 0) Destination = ShellDestination.Search;
        }
    }

    public bool HasSearchQuery => _searchQuery.Length > 0;

    public void SubmitSearch() => Destination = ShellDestination.Search;

    public void ClearSearch()
    {
        // Both queries are cleared below because the setter routes to only one of them and returns
        // early when the query is already empty.
        SearchQuery = string.Empty;
        if (Personalize is { } hub) hub.Index.Query = string.Empty;
        if (Search is { } search) search.Query = string.Empty;
    }

    /// <summary>Paused work holding the Recent sidebar badge.</summary>
    public int PendingCount
    {
        get => _pendingCount;
        set { if (Set(ref _pendingCount, value)) { Raise(nameof(RecentBadge)); Raise(nameof(HasRecentBadge)); } }
    }

    public bool HasRecentBadge => _pendingCount > 0;

    /// <summary>
    /// The Recent sidebar badge: the count itself, up to <see cref="BadgeCeiling"/>,
    /// then a lone "!".
    /// </summary>
    public string RecentBadge => BadgeText(_pendingCount);

    /// <summary>
    /// Examples: 0 or less gives null (no badge), 20 gives "20", 21 gives "!".
    /// </summary>
    public static string BadgeText(int count) => count switch
    {
        <= 0 => null,
        <= BadgeCeiling => count.ToString(),
        _ => "!",
    };

    /// <summary>Whether Cortex Computer is switched on.</summary>
    public bool ShowsCortexComputer { get => _showsCortexComputer; set => Set(ref _showsCortexComputer, value); }

    /// <summary>Whether desktop control is visible at all.</summary>
    public bool ShowsDesktopControl { get => _showsDesktopControl; set => Set(ref _showsDesktopControl, value); }

    /// <summary>Whether past desktop-control runs appear in the sidebar.</summary>
    public bool ShowsPastRuns { get => _showsPastRuns; set => Set(ref _showsPastRuns, value); }

    /// <summary>
    /// The intent router's handoff: show the translation surface and start the
    /// pair, when the requesting call is still up and a pair can be settled.
    /// </summary>
    public Task HandOverToTranslateAsync(
        TranslateRequest request,
        Func<bool> requestingCallUp,
        IKeyValueStore languages,
        string systemLanguage = null)
    {
        // The call is checked first; a call that is already gone starts nothing, not even the pair
        // lookup.
        if (!requestingCallUp()) return Task.CompletedTask;

        var pair = TranslateLanguagePair.Settle(
            request, languages, systemLanguage ?? TranslateLanguages.SystemLanguage());
        // No settled pair means no surface and no translation.
        if (pair is null) return Task.CompletedTask;

        PresentHere();
        return Call.StartTranslationAsync(pair);
    }

    public ShellCover Cover
    {
        get => _cover;
        private set
        {
            // Checked before Set, so a refused cover raises nothing and leaves the meeting surface
            // untouched.
            if (EventRefuses(value)) return;
            if (!Set(ref _cover, value)) return;
            Raise(nameof(IsCoverPresented));
            Raise(nameof(IsCallPresented));
            Raise(nameof(IsNotesPresented));
            ReflectMeetingScreen();
        }
    }

    /// <summary>A fullscreen cover: the voice conversation, Meeting Notes, or the booth.</summary>
    public bool IsCoverPresented => _cover != ShellCover.None;
    public bool IsCallPresented => _cover == ShellCover.Call;
    public bool IsNotesPresented => _cover == ShellCover.Notes;

    /// <summary>Whether starting a call will find its answer on this device.</summary>
    public Func<bool> StartsOffline { get; set; }

    /// <summary>
    /// The booth check comes first and may push the booth up; the host's offline answer is asked
    /// only when the booth is idle.
    /// </summary>
    public bool CallStartsOffline() => RefusedForBooth() || (StartsOffline?.Invoke() ?? false);

    /// <summary>Start the conversation, voice presented over the window.</summary>
    public void PresentCall()
    {
        // PresentOffline already refuses for the booth, so the second check only asks the host
        // whether the answer is on this device.
        if (PresentOffline(CortexMode.Talk, "home") || CallStartsOffline()) return;
        Cover = ShellCoverRules.WhenCallPresented(Cover);
        Call.StartAsync();
    }

    /// <summary>Start the conversation with a prompt already spoken.</summary>
    public void PresentCall(string prompt)
    {
        if (PresentOffline(CortexMode.Talk, "home") || CallStartsOffline()) return;
        Cover = ShellCoverRules.WhenCallPresented(Cover);
        Call.StartWithPromptAsync(prompt);
    }

    /// <summary>
    /// Start a call through the host when none is live; otherwise present the
    /// call in the window.
    /// </summary>
    public void StartInIsland(string source, string prompt = null)
    {
        // The host starts the call only when none is live and someone handles the request;
        // otherwise the call is presented in this window.
        if (!Call.IsActive && CallStartRequested is { } start)
        {
            if (PresentOffline(CortexMode.Talk, source) || CallStartsOffline()) return;
            start(new CallStartRequest(null, source, SurfaceFor(source), null, prompt));
            return;
        }
        if (prompt is null) PresentCall();
        else PresentCall(prompt);
    }

    public void PresentNotes(string sessionId = null)
    {
        if (Notes is not { } notes) return;
        Cover = ShellCoverRules.WhenNotesPresented(Cover);
        notes.Begin(sessionId);
    }

    public event Action MainWindowRequested;

    /// <summary>Null reads as nothing offered.</summary>
    public Func<ModesEnvironment> ModesEnvironment { get; set; }

    /// <summary>The app's key value store, for the recently used translate languages.</summary>
    public IKeyValueStore ModesStore { get; set; }

    /// <summary>
    /// The call panel's current use, asked of the host. Null reads as no panel.
    /// </summary>
    public Func<bool> CallInPanel { get; set; }

    /// <summary>Whether the call panel is the surface a call belongs in right now.</summary>
    public bool IsCallInPanel => CallInPanel?.Invoke() ?? false;

    public CallSurface SurfaceFor(string source) => ModeRouting.For(source, IsCallInPanel, IsCallPresented);

    private void PresentHere()
    {
        if (IsCallInPanel) return;
        Cover = ShellCoverRules.WhenCallPresented(Cover);
        MainWindowRequested?.Invoke();
    }

    /// <summary>Sets up the next call the way the request asks.</summary>
    public void Arm(CallStartRequest request)
    {
        if (request.Mode is { } mode) Call.StartNextCallIn(mode);
        if (request.Translation is { } translation) Call.StartNextCallTranslating(translation);
        // A request without a prompt clears any armed prompt so it does not leak into the next
        // call. An armed mode or translation is not cleared.
        if (request.Prompt is { } prompt) Call.StartNextCallWithPrompt(prompt);
        else Call.ForgetNextCallPrompt();
    }

    public ModesEnvironment Modes =>
        (ModesEnvironment?.Invoke() ?? Cortex.App.Modes.ModesEnvironment.None) with { WorkOffline = DesktopControlSettings.WorkOffline };

    public ModesCall ModesCall =>
        new(Call.IsActive, CallMainMode, Call.DictationPillShown, IsRecordingMeeting);

    /// <summary>
    /// One main mode only: Translate wins over Desktop, which wins over Coding.
    /// </summary>
    private CortexMode? CallMainMode =>
        Call.TranslateModeOn ? CortexMode.Translate
        : Call.DesktopModeOn ? CortexMode.Desktop
        : Call.CodingModeShown ? CortexMode.Coding
        : null;

    /// <summary>Which modes can start here.</summary>
    public IReadOnlyList<ModeRow> ModeRows => CortexModes.Rows(Modes, ModesCall);

    public IReadOnlyList<ModeRow> CallModeRows => CortexModes.CallMenu(Modes, ModesCall);

    /// <summary>The mode menu for a surface; <c>source</c> names the asker.</summary>
    public ModesMenuSource ModesMenu(string source) =>
        new(() => ModeRows, mode => ChooseMode(mode, source));

    /// <summary>One door for the screens that pick a mode.</summary>
    public void ChooseMode(CortexMode mode, string source)
    {
        var state = CortexModes.StateOf(mode, Modes, ModesCall);
        if (state == ModeState.NotOfflineYet) return;
        // Setup other than the offline model sends the user to Personalize's modes section.
        // Offline-model setup falls through and starts the mode.
        if (state == ModeState.NeedsSetup && CortexModes.SetupFor(mode, Modes) != ModeSetup.OfflineModel)
        {
            Open(new NavTarget("personalize", "modes"));
            MainWindowRequested?.Invoke();
            return;
        }
        if (ModeRouting.StartsAfresh(source)) StartAfreshAsync(mode, source);
        else StartMode(mode, source);
    }

    /// <summary>Start the mode, switching inside a live call where it can.</summary>
    public void StartMode(CortexMode mode, string source)
    {
        if (!CortexModes.Offered(mode, Modes)) return;
        if (Call.IsActive)
        {
            // Inside a call that talks on this PC, any mode but Talk ends it and starts fresh;
            // otherwise the mode is switched in place.
            if (mode != CortexMode.Talk && Call.TalksOnThisPc) StartAfreshAsync(mode, source);
            else SwitchMode(mode, source);
            return;
        }
        if (PresentOffline(mode, source)) return;
        switch (mode)
        {
            case CortexMode.Translate:
                StartTranslating(source);
                return;
            case CortexMode.Meeting:
                StartMeeting(SurfaceFor(source) == CallSurface.Panel);
                return;
            default:
                CallStartRequested?.Invoke(new CallStartRequest(StartModeFor(mode), source, SurfaceFor(source), null, null));
                return;
        }
    }

    /// <summary>The start argument for a mode; modes with their own shape (translate, meetings) answer null.</summary>
    public static CallStartMode? StartModeFor(CortexMode mode) => mode switch
    {
        CortexMode.Dictate => CallStartMode.Dictate,
        CortexMode.Desktop => CallStartMode.Desktop,
        CortexMode.Coding => CallStartMode.Coding,
        _ => null,
    };

    /// <summary>The desktop-mode key inside a call.</summary>
    public void DesktopModeKeyInCall(string source)
    {
        if (CutOverFromTranslate(CortexMode.Desktop, source)) return;
        if (Call.TalksOnThisPc) StartMode(CortexMode.Desktop, source);
        else Call.ToggleDesktopMode();
    }

    /// <summary>
    /// Holding a live translation, another mode starts a fresh run rather than
    /// switching inside it. True when the cut happened.
    /// </summary>
    public bool CutOverFromTranslate(CortexMode mode, string source)
    {
        // Translate and Meeting are left to their own paths and never cut over.
        if (!Call.TranslateModeOn || mode == CortexMode.Translate || mode == CortexMode.Meeting)
            return false;
        StartAfreshAsync(mode, source);
        return true;
    }

    /// <summary>
    /// A running translation was left on the call surface: the run ends and a
    /// fresh call opens in the mode it exited to, or Talk when that is not offered.
    /// </summary>
    public Task ExitTranslateAsync(TranslationExitTarget to)
    {
        if (!Call.TranslateModeOn) return Task.CompletedTask;
        var mode = CortexModes.ForTranslationExit(to);
        // An exit to a mode that is not offered lands in Talk.
        if (!CortexModes.Offered(mode, Modes)) mode = CortexMode.Talk;
        return StartAfreshAsync(mode, "translation_exit");
    }

    /// <summary>Switch the mode inside a running call.</summary>
    private void SwitchMode(CortexMode mode, string source)
    {
        if (CutOverFromTranslate(mode, source)) return;
        switch (mode)
        {
            case CortexMode.Talk:
                // Talk turns off only the first mode found on, in this order.
                if (Call.DesktopModeOn) Call.ToggleDesktopMode();
                else if (Call.CodingModeShown && Call.TurnOffCodingModeCommand.CanExecute(null)) Call.TurnOffCodingModeCommand.Execute(null);
                else if (Call.DictationPillShown) Call.ToggleDictation();
                return;
            case CortexMode.Translate:
                if (!Call.TranslateModeOn) StartTranslating(null);
                return;
            case CortexMode.Dictate:
                if (!Call.DictationPillShown) Call.ToggleDictation();
                return;
            case CortexMode.Desktop:
                if (!Call.DesktopModeOn) Call.ToggleDesktopMode();
                return;
            case CortexMode.Coding:
                Call.TurnOnCodingMode();
                return;
            case CortexMode.Meeting:
                HandOverToMeetingRecorderAsync(MeetingRecorderAction.Toggle, true);
                return;
        }
    }

    /// <summary>
    /// Starts translating with the remembered or system language pair, through
    /// the panel when the source belongs there.
    /// </summary>
    private void StartTranslating(string source)
    {
        var pair = TranslateLanguagePair.ForStart(ModesStore, TranslateLanguages.SystemLanguage());
        // The pair is recorded as recently used before the offline check, so it is recorded even
        // when translation starts offline.
        TranslateRecentPairs.Use(pair, ModesStore);
        // The panel is used only for a named source with no call live.
        var inPanel = source is not null && !Call.IsActive && SurfaceFor(source) == CallSurface.Panel;
        if (TranslatesOffline(pair, inPanel)) return;
        if (inPanel)
        {
            CallStartRequested?.Invoke(new CallStartRequest(null, source, CallSurface.Panel, pair, null));
            return;
        }
        PresentHere();
        Call.StartTranslationAsync(pair);
    }

    public void StartCall()
    {
        if (RefusedForBooth()) return;
        Call.StartAsync();
    }

    public void HideCallForSettings()
    {
        // A demo keeps the call cover up.
        if (Cover == ShellCover.Call && !IsDemoLocked) Cover = ShellCover.None;
    }

    public void DismissCall() => Call.EndAsync();

    /// <summary>Handles the links the app was activated with.</summary>
    public void HandleActivation(IEnumerable<string> args)
    {
        foreach (var arg in args)
        {
            var kind = ActivationLinks.Classify(arg, out var link);
            // Event mode is checked before the demo so the log names the lock that dropped the
            // link. Links of kind None pass through and the switch ignores them.
            if (kind != ActivationLinkKind.None && _eventLocked)
            {
                Log?.Invoke("[photo-booth] link dropped: event mode");
                continue;
            }
            if (kind != ActivationLinkKind.None && IsDemoLocked)
            {
                Log?.Invoke("[demo] link dropped kind=" + (kind == ActivationLinkKind.CortexLink ? CortexLinks.PushKind(link) : "connector"));
                continue;
            }
            switch (kind)
            {
                case ActivationLinkKind.CortexLink:
                    ProtocolLinkReceived?.Invoke(link);
                    if (CortexLinks.Call(link) is { } callLink)
                    {
                        // An unknown call link, or one arriving while a call is live, is dropped
                        // without routing.
                        if (callLink.Known && !Call.IsActive)
                            CallStartRequested?.Invoke(new CallStartRequest(callLink.Mode, "deeplink", SurfaceFor("deeplink"), null, null));
                        continue;
                    }
                    if (CortexLinks.Route(link) is { } target)
                    {
                        Analytics.Track(Cortex.Wire.Analytics.AnalyticsEvent.PushOpened, new[]
                        {
                            AnalyticsProperty.Enum("kind", CortexLinks.PushKind(link)),
                            AnalyticsProperty.Enum("action", "body"),
                            AnalyticsProperty.Enum("surface", "toast"),
                        });
                        Open(target);
                    }
                    continue;
                case ActivationLinkKind.ConnectorCallback:
                    OpenPersonalize("connected-apps");
                    continue;
            }
        }
    }

    private void RequestSurface(DesktopSurface surface) => DesktopSurfaceRequested?.Invoke(surface);

    public Island.IslandMeetingViewModel IslandMeeting { get; }

    public Func<bool> IslandTakesMeeting { get; set; }

    public Func<bool> MeetingOpensInIsland { get; set; }

    public bool TakeMeetingStoppedOnIsland()
    {
        var held = stoppedOnIsland;
        stoppedOnIsland = false;
        return held;
    }

    /// <summary>
    /// With no surface recorded, the island still counts as holding the meeting when meetings open
    /// there and the island is up.
    /// </summary>
    private bool MeetingHeldByIsland() => MeetingSurface switch
    {
        MeetingSurface.Island => true,
        MeetingSurface.None when MeetingOpensInIsland?.Invoke() is true => IslandMeeting?.IsUp is true,
        _ => false,
    };

    public MeetingSurface MeetingSurface
    {
        get => meetingSurface;
        private set => Set(ref meetingSurface, value);
    }

    public void FollowMeetingIn(MeetingSurface surface) => MeetingSurface = surface;

    public void LeaveMeetingSurface(MeetingSurface surface)
    {
        if (MeetingSurface != surface) return;
        // Leaving the island or another surface falls back to the screen when the main window is
        // shown with Notes presented; otherwise to none.
        MeetingSurface = surface is not MeetingSurface.Screen && mainWindowShown && IsNotesPresented
            ? MeetingSurface.Screen
            : MeetingSurface.None;
    }

    public void ReflectMainWindowShown(bool shown)
    {
        mainWindowShown = shown;
        ReflectMeetingScreen();
    }

    private void ReflectMeetingScreen()
    {
        // Called from the Cover setter and on window show or hide, so the screen surface tracks
        // both together.
        if (mainWindowShown && IsNotesPresented) FollowMeetingIn(MeetingSurface.Screen);
        else LeaveMeetingSurface(MeetingSurface.Screen);
    }

    /// <summary>Raised when the island carries the meeting instead of the window.</summary>
    public event Action IslandMeetingRequested;

    /// <summary>
    /// Every line in one open trace. The live app passes nothing, so none of
    /// it exists off the demo.
    /// </summary>
    public Action<string> Log { get; init; }

    public void PresentMeeting(string resumeSessionId = null)
    {
        if ((MeetingOpensInIsland?.Invoke() ?? false)
            && MeetingInIsland(resumeSessionId)) return;
        PresentMeetingInWindow(resumeSessionId);
    }

    private void PresentMeetingInWindow(string resumeSessionId = null)
    {
        if (Notes is not { } notes) return;
        // A running meeting is only brought forward; it is never begun twice.
        if (notes.IsMeetingRunning)
        {
            // Already recording: show the running meeting rather than starting again.
            Cover = ShellCoverRules.WhenNotesPresented(Cover);
            return;
        }
        // Nothing happens while a call holds the microphone, not even the cover change.
        if (!notes.CanBeginMeeting || Call.HoldsMicrophone) return;

        // The cover goes up and the offline microphone is released before the meeting begins, so
        // the recorder does not compete for it.
        Cover = ShellCoverRules.WhenNotesPresented(Cover);
        TakeMicFromOfflineCommands();
        notes.BeginMeeting(resumeSessionId);
    }

    /// <summary>
    /// Give up the microphone for a meeting: close a listening offline screen,
    /// or stop the offline listening loop.
    /// </summary>
    private void TakeMicFromOfflineCommands()
    {
        // The call is asked to end before the offline listeners are released.
        Call.EndAsked(CallEndSource.Mode);
        // A listening offline screen is closed; otherwise the offline loop is stopped directly.
        if (Call.ShowsOffline && Call.OfflineScreen is { Listens: true })
        {
            Call.CloseOfflineScreen();
            return;
        }
        OfflineListening?.Stop();
    }

    public void ShowMeetingScreen()
    {
        PresentMeetingInWindow();
        MainWindowRequested?.Invoke();
        FollowMeetingIn(MeetingSurface.Screen);
    }

    /// <summary>Whether a meeting is running.</summary>
    public bool IsRecordingMeeting => Notes?.IsMeetingRunning is true;

    /// <summary>
    /// The meeting call's output follows the meeting's spoken-answers control
    /// while there is one, and is unmuted again when it goes away.
    /// </summary>
    private void MatchMeetingSound(NotetakeViewModel notes)
    {
        if (NotesCall is null) return;
        // Three cases: a control present sets the mute to match it; a control just gone unmutes
        // once, tracked by meetingSoundMatched; otherwise nothing changed and no labels are
        // raised.
        if (notes.SpokenAnswers is { } control)
        {
            meetingSoundMatched = true;
            NotesCall.SetOutputMuted(!control.On);
        }
        else if (meetingSoundMatched)
        {
            meetingSoundMatched = false;
            NotesCall.SetOutputMuted(false);
        }
        else
        {
            return;
        }
        NotesCall.RaiseSoundLabels();
    }

    /// <summary>Act on a meeting recorder command asked from the call.</summary>
    public async Task HandOverToMeetingRecorderAsync(MeetingRecorderAction action, bool fromMenu = false)
    {
        if (Notes is not { } notes)
        {
            Log?.Invoke($"[meeting] hand-over dropped action={action.ToString().ToLowerInvariant()} reason=no_recorder");
            return;
        }
        if (action == MeetingRecorderAction.Stop)
        {
            // Stop never starts anything; with nothing recording it only logs.
            if (notes.IsMeetingRunning) await notes.EndAsync(finalize: true);
            else Log?.Invoke("[meeting] hand-over dropped action=stop reason=not_recording");
            return;
        }

        var inIsland = IsCallInPanel && (IslandTakesMeeting?.Invoke() ?? false);
        // A spoken request always counts as handing over a call. A menu request counts only when
        // the call turns out to hold the microphone.
        var handsOverACall = !fromMenu;
        // Raised for the whole hand-over; the finally lowers it on every exit, including the early
        // returns.
        if (inIsland) SetStartingAfresh(true);
        try
        {
            if (Call.HoldsMicrophone)
            {
                handsOverACall = true;
                if (fromMenu)
                {
                    await Call.EndIntoMeetingAsync();
                }
                // A spoken request waits for the call's line to play out,
                // then ends the call if it is still holding the microphone.
                else if (!await Call.MicrophoneReleasedAsync(LinePlayoutWait))
                {
                    Log?.Invoke($"[meeting] hand-over ending call reason=call_ended_late waited_ms={(int)LinePlayoutWait.TotalMilliseconds}");
                    await Call.EndAsync(CallEndSource.Mode);
                }
                // Both routes end here. The meeting never starts over a call that still has the
                // microphone.
                if (!await Call.MicrophoneReleasedAsync(MicrophoneReleaseWait))
                {
                    Log?.Invoke($"[meeting] hand-over dropped action=start reason=call_live waited_ms={(int)MicrophoneReleaseWait.TotalMilliseconds}");
                    return;
                }
                // A zero SpeakerSettle skips the delay entirely.
                if (SpeakerSettle > TimeSpan.Zero) await Task.Delay(SpeakerSettle);
            }

            // Checked after the wait, since ending the call can change whether a meeting may
            // begin.
            if (!notes.IsMeetingRunning && !notes.CanBeginMeeting)
            {
                var reason = notes.MeetingEntry == Cortex.Core.Features.Notetake.MeetingEntry.Busy ? "busy"
                    : "entry_" + notes.MeetingEntry.ToString().ToLowerInvariant();
                Log?.Invoke($"[meeting] hand-over dropped action=start reason={reason}");
                return;
            }

            StartMeeting(inIsland);
            if (handsOverACall) MeetingResume.HandedOver();
            Log?.Invoke($"[meeting] hand-over action=start by={(fromMenu ? "menu" : "voice")} where={(inIsland ? "island" : "window")} outcome={(notes.NeedsConsent ? "consent_pending" : notes.IsMeetingRunning ? "recording" : "opened")}");
        }
        finally
        {
            if (inIsland) SetStartingAfresh(false);
        }
    }

    /// <summary>
    /// The resume offer's button: go back to a conversation after a meeting.
    /// Same precondition as the orb: no call live.
    /// </summary>
    public void BackToCortex(string meetingId)
    {
        // While set, StartsOnThisPc answers false, so a Talk start shows the offline screen even
        // when the call would talk on this PC. The finally clears it on every path, including an
        // exception.
        resumingMeeting = true;
        try
        {
            if (PresentOffline(CortexMode.Talk, "home") || CallStartsOffline()) return;
        }
        finally
        {
            resumingMeeting = false;
        }
        // The offer is checked only after the offline and booth checks, so an offline or booth
        // refusal leaves the offer in place.
        if (!MeetingResume.Offers(meetingId))
        {
            Log?.Invoke("[meeting] back_to_cortex dropped reason=no_offer");
            return;
        }
        if (Call.IsActive)
        {
            // A live call is shown, but the offer is not taken, so it stays for later.
            Cover = ShellCoverRules.WhenCallPresented(Cover);
            Log?.Invoke("[meeting] back_to_cortex dropped reason=call_live");
            return;
        }
        MeetingResume.Take(meetingId);
        Cover = ShellCoverRules.WhenCallPresented(Cover);
        Log?.Invoke("[meeting] back_to_cortex call=resume");
        Call.ResumeAfterMeetingAsync(meetingId);
    }

    /// <summary>Stop a running meeting, or present a new one.</summary>
    public void ToggleMeeting()
    {
        if (Notes is not { } notes) return;
        // Ending is never refused by the booth; only starting is.
        if (notes.IsMeetingRunning) notes.EndAsync(finalize: true);
        else if (!RefusedForBooth()) PresentMeeting();
    }

    private void StartMeeting(bool inIsland)
    {
        // The island is tried when the caller asks for it or meetings open there by preference;
        // the screen is the fallback.
        if ((inIsland || (MeetingOpensInIsland?.Invoke() ?? false)) && MeetingInIsland()) return;
        ShowMeetingScreen();
    }

    /// <summary>
    /// Moves a meeting shown on the screen over to the island once consent no
    /// longer blocks it and the island is up and not finishing.
    /// </summary>
    private void HandMeetingToIsland()
    {
        // Only when meetings open in the island and the Notes cover is up. The island must be up
        // and not finishing or failed, and consent must be settled.
        if (MeetingOpensInIsland?.Invoke() != true || !IsNotesPresented) return;
        if (Notes is not { NeedsConsent: false } || IslandMeeting is not { IsUp: true, Phase: not (IslandMeetingPhase.Finishing or IslandMeetingPhase.Failed) }) return;
        if (!MeetingInIsland()) return;
        // The island now carries the meeting, so the Notes cover steps down the same way as when
        // Notes ends.
        Cover = ShellCoverRules.AfterNotesEnded(Cover);
        Log?.Invoke("[meeting] screen handed the meeting to the island");
    }

    /// <summary>
    /// Present the island's meeting surface: start the meeting if none runs
    /// yet, then show the expansion. Returns false when the island cannot
    /// carry it, so the caller falls back to the window.
    /// </summary>
    private bool MeetingInIsland(string resumeSessionId = null)
    {
        if (Notes is not { } notes) return false;
        if (IslandTakesMeeting?.Invoke() != true) return false;
        if (!notes.HasMeetingSession)
        {
            // A meeting that already has a session is only shown. A new one needs no recording,
            // the disclosure seen, permission to begin and a free microphone, or the caller falls
            // back to the window.
            if (notes.IsMeetingRunning || !notes.MeetingDisclosed || !notes.CanBeginMeeting || Call.HoldsMicrophone)
                return false;
            TakeMicFromOfflineCommands();
            notes.BeginMeeting(resumeSessionId);
        }

        IslandMeetingRequested?.Invoke();
        return true;
    }

    /// <summary>The offline mic loop, when the shell owns one.</summary>
    public IOfflineListening OfflineListening { get; set; }

    /// <summary>Whether a call started now talks on this PC.</summary>
    public Func<bool> TalksOnThisPc { get; set; }

    /// <summary>Whether the device the user is holding will take this start.</summary>
    public bool StartsOnThisPc(CallStartMode? mode) =>
        mode is null && !resumingMeeting && (TalksOnThisPc?.Invoke() ?? false);

    /// <summary>Whether the offline coding model is ready, read at the moment the card shows.</summary>
    public Func<bool> CodingModelReady { get; set; }

    /// <summary>
    /// No readiness check at all reads as needing a connection; a check that answers false reads as
    /// needing the model.
    /// </summary>
    private OfflineCodingState OfflineCoding =>
        CodingModelReady is { } ready
            ? ready() ? OfflineCodingState.Ready : OfflineCodingState.NeedsModel
            : OfflineCodingState.NeedsConnection;

    /// <summary>Whether meetings record offline on this device.</summary>
    public Func<bool> RecordsMeetingsOffline { get; set; }

    /// <summary>
    /// Asks the host to show the offline screen in the call panel; true when it
    /// did. Null keeps the window route.
    /// </summary>
    public Func<bool> OpenPanel { get; set; }

    public void ReflectWindowForward()
    {
        OfflineBanner?.CheckAsync();
        WindowForward.Raise();
    }

    /// <summary>
    /// Shows the offline screen for the mode when no call is live, the booth
    /// is not holding the microphone and the app is working offline. True
    /// when the screen is up.
    /// </summary>
    public bool ShowsOfflineScreen(CortexMode mode)
    {
        // The booth keeps the microphone, so no offline screen shows while it is live.
        if (!Call.IsActive && !_boothLive && OfflineListening is { WorkingOffline: true } offline)
        {
            // A plain Talk start that will talk on this PC needs no offline screen.
            if (mode == CortexMode.Talk && StartsOnThisPc(Call.NextCallMode))
                return false;
            // The armed mode is forgotten because the offline screen takes this start.
            Call.ForgetNextCallMode();
            var screen = OfflineCallScreen.For(mode, OfflineCoding);
            // When listening cannot start, the screen still shows but without listening and with a
            // line that says so.
            if (screen.Listens && !offline.Listen(mode))
                screen = screen with { Line = "Offline commands couldn't start on this computer.", Listens = false };
            Call.ShowOffline(screen);
            return true;
        }
        return false;
    }

    /// <summary>Re-shows the offline screen for its current mode, unless the island meeting is up.</summary>
    public bool ShowsOfflineInPanel() => IslandMeeting?.IsUp != true && ShowsOfflineScreen(Call.OfflineScreen?.Mode ?? CortexMode.Talk);

    /// <summary>Whether starting this mode here is an offline slip (true: it opened the offline door).</summary>
    public bool PresentOffline(CortexMode mode, string source)
    {
        // The booth refusal counts as handled, so callers stop as if the offline door had opened.
        if (RefusedForBooth()) return true;
        // Translation never starts on the offline screen; meetings that record
        // offline start as usual.
        if (mode == CortexMode.Translate
            || (mode == CortexMode.Meeting && RecordsMeetingsOffline?.Invoke() == true)
            || !ShowsOfflineScreen(mode))
            return false;
        // The panel is tried first when the source belongs there; the window cover is the
        // fallback.
        if (SurfaceFor(source) == CallSurface.Panel && OpenPanel?.Invoke() == true)
            return true;
        Cover = ShellCoverRules.WhenCallPresented(Cover);
        MainWindowRequested?.Invoke();
        return true;
    }

    /// <summary>A wake arrived while offline: the offline surface answers.</summary>
    public bool WakeOpensOffline() => PresentOffline(CortexMode.Talk, "wake_word");

    /// <summary>Offline, translation stops the offline listening and starts directly.</summary>
    private bool TranslatesOffline(TranslateLanguagePair pair, bool inPanel)
    {
        if (OfflineListening is not { WorkingOffline: true }) return false;
        // The offline loop is stopped first to free the microphone for translation.
        OfflineListening.Stop();
        // A panel that is not wanted or fails to open falls back to the window.
        if (!inPanel || OpenPanel?.Invoke() != true) PresentHere();
        Call.StartTranslationAsync(pair);
        return true;
    }

    /// <summary>
    /// Leaving a screen that had the microphone releases it.
    /// </summary>
    private void OnOfflineClosed(OfflineCallScreen closed)
    {
        if (closed.Listens) OfflineListening?.Stop();
    }

    /// <summary>
    /// The voice runtime was missing: the offline screen is shown instead of a
    /// broken call.
    /// </summary>
    private void OnVoiceRuntimeMissed() => ShowsOfflineScreen(CortexMode.Talk);

    /// <summary>
    /// Ends the live call and starts the mode once it has ended, back on the
    /// UI context the request came from.
    /// </summary>
    public async Task StartAfreshAsync(CortexMode mode, string source)
    {
        if (!CortexModes.Offered(mode, Modes)) return;
        if (!Call.IsActive)
        {
            StartMode(mode, source);
            return;
        }
        // Captured before the await. When there is one, the start is posted to it rather than run
        // inline in the continuation. With none, the start runs directly on whatever thread
        // resumed.
        var ui = SynchronizationContext.Current;
        SetStartingAfresh(true);
        try
        {
            await Call.EndAsync(CallEndSource.Mode);
        }
        catch
        {
            // A failed end clears the flag here and rethrows. On success StartEnded clears it once
            // the start has run.
            SetStartingAfresh(false);
            throw;
        }
        if (ui is null) StartEnded(mode, source);
        else ui.Post(_ => StartEnded(mode, source), null);
    }

    public bool IsStartingAfresh { get; private set; }

    private void SetStartingAfresh(bool on)
    {
        // Raised only on a real change, so nested start/stop pairs cost no extra notifications.
        if (IsStartingAfresh == on) return;
        IsStartingAfresh = on;
        Raise(nameof(IsStartingAfresh));
    }

    private void StartEnded(CortexMode mode, string source)
    {
        try
        {
            // Checked again because another call may have gone live between the end and this
            // posted turn; then nothing starts but the flag still clears.
            if (!Call.IsActive) StartMode(mode, source);
        }
        finally
        {
            SetStartingAfresh(false);
        }
    }
}
