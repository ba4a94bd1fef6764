using System.Collections.ObjectModel;
using System.ComponentModel;
using Cortex.App.Call;
using Cortex.App.Call.Coding;
using Cortex.App.Call.McpApproval;
using Cortex.App.Call.TicketForm;
using Cortex.App.Modes;
using Cortex.App.Pages.Recent;
using Cortex.App.Settings;
using Cortex.App.Shared;
using Cortex.App.Shared.Audio;
using Cortex.App.TaskSheet;
using Cortex.Core.Appearance.Orb;
using Cortex.Core.Appearance.Status;
using Cortex.Core.Desktop.Offline;
using Cortex.Core.Desktop.Offline.Coding;
using Cortex.Core.Desktop.Offline.VoiceRuntime;
using Cortex.Core.Features;
using Cortex.Core.Features.Approvals;
using Cortex.Core.Features.Mcp;
using Cortex.Core.Features.Mcp.Coding;
using Cortex.Core.Features.Uploads;
using Cortex.Core.Screens;
using Cortex.Core.Sessions.Translate;
using Cortex.Core.Voice;
using Cortex.Wire.Desktop;
using Cortex.Wire.Voice;

namespace Cortex.App.ViewModels;

using JobCardRef = Cortex.Core.Voice.JobCardRef;
using System.Windows.Input;
using Cortex.App.Island;

/// <summary>
/// The call screen's state over one ICallSession. Session events arrive on any thread and are
/// posted to the captured context before they touch state. Every property reads the last applied
/// snapshot, so the page sees one consistent picture per Apply.
/// </summary>
public sealed class CallViewModel : ObservableObject
{
    private CodingGuide? _codingGuide;
    private bool _codingHerePreviewed;
    private IslandConnectRequests? _islandConnect;

    /// <summary>
    /// True when something other than the coding hints holds the line below the
    /// orb. Owned by the page – the window decides, this only listens.
    /// </summary>
    public Func<bool>? HoldsCodingGuide { get; set; }

    /// <summary>
    /// What the guide sits at right now. Read by the page as it lays out,
    /// after asking <see cref="HoldsCodingGuide"/>.
    /// </summary>
    public CodingGuide? CodingGuide => _codingGuide;

    /// <summary>Whether the line has anything to hold.</summary>
    public bool ShowsCodingGuide => _codingGuide != null;

    /// <summary>
    /// Coding mode's place and hints. <see cref="CodingGuide"/> names what holds
    /// the line below the orb; this keeps those hints in step with the packs
    /// the local servers offer, because they are only made up from those.
    /// </summary>
    private void RefreshCoding()
    {
        // The panel goes first. It sets the coding place, the session and whether a panel exists,
        // and the guide below reads all three.
        RefreshCodingPanel();

        // A preview only lasts while coding mode is on; once the mode goes, the hints come from
        // the servers again.
        if (_snapshot.CodingMode is null) _codingHerePreviewed = false;
        // While a preview stands, the previewed agents and project are kept rather than recomputed
        // from the servers.
        if (!_codingHerePreviewed)
            _codingHere = _snapshot.CodingMode is null || _coding is null
                ? (Array.Empty<LocalMcpProjectAgent>(), null)
                : CodingModeText.Here(_coding.Servers);
        ReflectCodingGuide();
    }

    // What the POC is busy with right now – the same call the window makes, so
    // the page never tells a different story than the window.
    private CodingGuide? GuideNow()
    {
        // The window's claim wins; an unset delegate counts as no claim.
        if (HoldsCodingGuide?.Invoke() == true) return null;

        if (ShowsOffline)
        {
            // Listening offline and nothing asked yet – the guide names what
            // the POC listens to.
            var offline = _offlineScreen;
            return offline is { Mode: CortexMode.Coding, Listens: true } && NothingAskedYet
                ? CodingGuide.OnThisPc
                : null;
        }

        // Hints only show with the coding pill up and no session panel; the panel takes the line
        // when there is one.
        return !CodingModeShown || HasCodingPanel ? null : CodingGuide.With(_codingHere.agents, _codingHere.project);
    }

    // Nothing said and nothing asked.
    private bool NothingAskedYet =>
        string.IsNullOrEmpty(_snapshot.InterimUserText) &&
        !_snapshot.Transcript.Any(entry => entry.Role == TranscriptRole.User);

    private void ReflectCodingGuide()
    {
        var guide = GuideNow();
        // Raises only when the guide changes by value, so repeated refreshes stay quiet.
        if (Equals(guide, _codingGuide)) return;
        _codingGuide = guide;
        Raise(nameof(CodingGuide));
        Raise(nameof(ShowsCodingGuide));
    }

    /// <summary>
    /// Shows where a server is about to take the mode and what it offers,
    /// before the confirmation has come back. The preview is the same text the
    /// answer reflects – one place says it, not two that might drift.
    /// </summary>
    internal void PreviewCodingStart(IReadOnlyList<LocalMcpProjectAgent> agents, string? where,
        string? project)
    {
        // The preview flag set below keeps the next RefreshCoding from overwriting these hints
        // until the mode turns off.
        _codingWhere = where;
        _codingHere = (agents, project);
        _codingHerePreviewed = true;
        Raise(nameof(CodingModeTitle));
        Raise(nameof(CodingModePlace));
        ReflectCodingGuide();
    }

    /// <summary>
    /// Gateway-initiated device connects waiting for the user's verdict. Wired by the
    /// window; the call page renders them and the window raises OS notifications.
    /// </summary>
    public IslandConnectRequests? IslandConnect
    {
        get => _islandConnect;
        set
        {
            // The old requests are unhooked before the new ones are hooked, so a replaced object
            // no longer reaches this page. Setting null only unhooks.
            if (ReferenceEquals(_islandConnect, value)) return;
            if (_islandConnect != null)
            {
                _islandConnect.Changed -= RaiseIslandConnect;
                _islandConnect.Settled -= SayConnected;
            }
            _islandConnect = value;
            if (value != null)
            {
                value.Changed += RaiseIslandConnect;
                value.Settled += SayConnected;
            }
            RaiseIslandConnect();
        }
    }

    private void SayConnected(Cortex.App.Island.IslandConnectRequest request) =>
        IslandCards.Say(Cortex.App.Island.IslandDoneLine.Connected(request));

    private void RaiseIslandConnect() => Raise(nameof(IslandConnect));

    /// <summary>
    /// Clears the text a call left behind so starting again goes straight to
    /// talking instead of back through this screen.
    ///
    /// Returns false when nothing was cleared because a call is still active.
    /// </summary>
    public bool ClearConversation()
    {
        // The session's own state is checked too. _snapshot only changes when a posted Apply runs,
        // so it can still read idle while the session is already active.
        if (IsActive || _session.Current.IsActive) return false;

        // Set before Apply, so that snapshots still on their way from the session keep showing
        // Idle through Shown.
        _cleared = true;
        _heldTitle = null;
        _callStartedAt = null;
        Draft = string.Empty;
        // This has to come before Apply. With the offline coding screen listening, Apply rebuilds
        // the transcript from that screen's turns, and it leaves out only the turns recorded as
        // cleared.
        ForgetCodingTalk();
        Apply(CallSnapshot.Idle);
        Raise(nameof(CallStartedAt));
        return true;
    }

    /// <summary>
    /// Hangs up and waits until the mic is actually free, then clears.
    /// ClearConversation is a no-op until the session goes idle.
    /// </summary>
    public async Task<bool> EndAndClearAsync()
    {
        // Not awaited, because a stop that never finishes would hold the clear forever. The wait
        // below is bounded at EndLandsWithin, five seconds, and its result is ignored, so the
        // clear is tried either way.
        _ = EndAsync();
        // The session going idle is the host's. Waiting on this view model's
        // own IsActive would wait on an object the hang-up always replaces; an
        // answer that never comes clears anyway.
        await MicrophoneReleasedAsync(EndLandsWithin).ConfigureAwait(false);

        // The clear runs on the dispatcher.
        var cleared = new TaskCompletionSource<bool>(TaskCreationOptions.RunContinuationsAsynchronously);
        // ClearConversation can still answer false here if the session has not gone idle within
        // the deadline.
        _ui.Post(_ => cleared.TrySetResult(ClearConversation()), null);
        return await cleared.Task.ConfigureAwait(false);
    }

    private bool _cleared;

    /// <summary>
    /// Clearing sets _cleared, so it is reset straight after. Otherwise the new call's snapshots
    /// from before it goes active would be swapped for Idle. When afresh is false the old
    /// transcript stays.
    /// </summary>
    private void Starting(bool afresh)
    {
        if (afresh) ClearConversation();
        _cleared = false;
    }

    // A cleared conversation stays cleared until the next call goes active.
    private CallSnapshot Shown(CallSnapshot snapshot)
    {
        // Any active snapshot lifts the clear, so the next call shows from its first active
        // change.
        if (snapshot.IsActive) _cleared = false;
        return _cleared ? CallSnapshot.Idle : snapshot;
    }

    // Left empty, Post's inline default keeps headless use working without
    // extra wiring.
    private sealed class InlineSynchronizationContext : SynchronizationContext
    {
        /// <summary>
        /// Both run the callback on the calling thread, so without a real context every posted
        /// update happens synchronously.
        /// </summary>
        public override void Post(SendOrPostCallback d, object? state) => d(state);

        public override void Send(SendOrPostCallback d, object? state) => d(state);
    }

    private readonly ICallSession _session;
    private readonly Dictionary<string, TicketFormCardViewModel> _cards = new(StringComparer.Ordinal);
    private readonly SynchronizationContext _ui;
    private readonly Action<Uri> _openLink;
    private CallSnapshot _snapshot = CallSnapshot.Idle;
    private CallSnapshot _beneath = CallSnapshot.Idle;
    private CallStatus _status = CallSnapshot.Idle.Status;
    private (IReadOnlyList<LocalMcpProjectAgent> agents, string? project) _codingHere =
        (Array.Empty<LocalMcpProjectAgent>(), null);
    private readonly Dictionary<string, JobLineViewModel> _jobs = new(StringComparer.Ordinal);
    private readonly Dictionary<string, DesktopTaskLineViewModel> _tasks = new(StringComparer.Ordinal);
    private Func<string, Cortex.Core.Features.ResearchJobs.ResearchJob?> _liveJob = _ => null;
    private ComposerMute _compose = ComposerMute.Closed;
    /// <summary>
    /// Offline coding turn numbers hidden by a clear.
    /// </summary>
    private readonly HashSet<int> _codingCleared = [];

    private string? _seedPrompt;
    private CallStartMode? _startMode;
    private TranslateLanguagePair? _startTranslating;
    private bool _toggleDictationOnLive;
    private bool _desktopModeOnLive;
    private bool _codingModeOnLive;
    private bool _outputMuted;
    private bool _demoLocked;
    /// <summary>
    /// Counts Ended raises, so a posted end check can tell whether one already happened.
    /// </summary>
    private int _endAnnouncements;
    private DateTimeOffset? _callStartedAt;
    private int _codingAsks;
    private int _localApprovalsQueued;
    private ApprovalStore? _approvals;

    public CallViewModel(ICallSession session, SynchronizationContext? ui = null, Action<Uri>? openLink = null)
    {
        _session = session;
        // An explicit context wins, then the constructing thread's, then the inline one.
        _ui = ui ?? SynchronizationContext.Current ?? new InlineSynchronizationContext();
        _openLink = openLink ?? (_ => { });

        EndCommand = new RelayCommand(() => _ = EndAsync(CallEndSource.Button));
        ToggleMuteCommand = new RelayCommand(() => _ = ToggleMute(ToggleSource.Button));
        // Interrupt only counts while the agent is speaking or a clip plays; the same session call
        // stops either.
        InterruptCommand = new RelayCommand(_session.Interrupt, () => IsAgentSpeaking || IsPlayingClip);
        SendCommand = new RelayCommand(Send, CanSend);
        ToggleSoundCommand = new RelayCommand(() => _ = ToggleSound(ToggleSource.Button));
        // Typing is unavailable in translation, on the offline screen and where the host turns it
        // off.
        ToggleComposeCommand = new RelayCommand(
            () => { if (IsComposing) DoneTyping(); else BeginTyping(); },
            () => !TranslateModeOn && !ShowsOffline && TypingOn());
        DoneTypingCommand = new RelayCommand(DoneTyping, () => IsComposing);
        StopClipCommand = new RelayCommand(_session.Interrupt, () => IsPlayingClip);
        // The photo command does nothing itself. It is there for its can-execute, while the page
        // sends through SendPhotoAsync.
        PhotoCommand = new RelayCommand(() => { }, () => PhotoAvailable);
        TurnOffDesktopModeCommand =
            new RelayCommand(_session.TurnOffDesktopMode, () => DesktopModeOn && !DesktopModeTurningOff);
        TurnOffCodingModeCommand =
            new RelayCommand(_session.TurnOffCodingMode, () => CodingModeShown && !CodingModeTurningOff);
        StopCaptureCommand = new RelayCommand(_session.StopCapture, () => HasCaptureLine);
        StopTranslatingCommand = new RelayCommand(() => _ = EndAsync(), () => TranslateModeOn);
        RepeatTranslationCommand = new RelayCommand(_session.RepeatTranslation, () => CanRepeatTranslation);
        SayLineAgainCommand = LineCommand(TranslationLineAction.SayAgain);
        TranslateLineOtherWayCommand = LineCommand(TranslationLineAction.TranslateOtherWay);
        SayLineClearerCommand = LineCommand(TranslationLineAction.SayClearer);
        TranslatePicker = new TranslatePickerViewModel(
            () => _snapshot.Translation,
            _session.SetTranslationLanguages,
            () => _session.RecentTranslationPairs,
            () => _ = EndAsync(),
            () => _session.TranslateEarlyVoices,
            () => _session.TranslateIntro,
            on => _session.TranslateIntro = on);
        ModesPicker = new ModesPickerViewModel(() => Modes);

        IslandCards = new IslandCardsViewModel(_ui, _openLink, ScreensStill.Clock, null);

        _session.Changed += OnSessionChanged;
        // The session raises these from its own thread, so they are re-posted and subscribers
        // always hear them on the dispatcher.
        _session.MeetingRecorderRequested += action => _ui.Post(_ =>
            MeetingRecorderRequested?.Invoke(action), null);
        _session.TranslationExitRequested += to => _ui.Post(_ =>
            TranslationExitRequested?.Invoke(to), null);
        // The first state is applied directly on the constructing thread, without Shown. _cleared
        // starts false, so nothing is hidden.
        Apply(_session.Current);
    }

    /// <summary>Raised after the call fully finishes (status went to Ended and the session is idle).</summary>
    public event Action? Ended;

    /// <summary>
    /// The live call's speaking trail. Owned here – island-shaped, but small and
    /// self-maintaining, so the control panel needs no window surface of its own.
    /// </summary>
    public IslandCardsViewModel IslandCards { get; }

    /// <summary>
    /// How long EndAndClearAsync waits for the microphone before clearing anyway.
    /// </summary>
    private static readonly TimeSpan EndLandsWithin = TimeSpan.FromSeconds(5);

    /// <summary>
    /// Raised on a mic toggle, with which way and where it came from.
    /// </summary>
    public event Action<bool, ToggleSource>? MicToggled;

    public event Action<bool, ToggleSource>? SoundToggled;

    /// <summary>
    /// A recorder action a spoken meeting word asked for, for whoever hosts the
    /// recorder. Marshalled to the dispatcher like the rest of the session's
    /// events.
    /// </summary>
    public event Action<Cortex.Wire.Meetings.MeetingRecorderAction>? MeetingRecorderRequested;

    /// <summary>A spoken or typed Exit leaving a live translation, for whoever hangs up.</summary>
    public event Action<TranslationExitTarget>? TranslationExitRequested;

    public RelayCommand EndCommand { get; }
    public RelayCommand ToggleMuteCommand { get; }
    public RelayCommand InterruptCommand { get; }
    public RelayCommand SendCommand { get; }
    public RelayCommand ToggleSoundCommand { get; }
    public RelayCommand ToggleComposeCommand { get; }

    /// <summary>Whether typing is offered at all; on unless the host says otherwise.</summary>
    public Func<bool> TypingOn { get; init; } = () => true;

    public bool ShowsTyping => TypingOn();
    public RelayCommand DoneTypingCommand { get; }
    public RelayCommand StopClipCommand { get; }
    public RelayCommand PhotoCommand { get; }
    public RelayCommand TurnOffDesktopModeCommand { get; }
    public RelayCommand TurnOffCodingModeCommand { get; }
    public RelayCommand StopCaptureCommand { get; }
    public RelayCommand StopTranslatingCommand { get; }
    public RelayCommand RepeatTranslationCommand { get; }
    public RelayCommand SayLineAgainCommand { get; }
    public RelayCommand TranslateLineOtherWayCommand { get; }
    public RelayCommand SayLineClearerCommand { get; }
    public TranslatePickerViewModel TranslatePicker { get; }

    /// <summary>Hands a line card's address to the host that knows the browser.</summary>
    public void OpenLink(Uri uri) => _openLink(uri);

    private TranscriptEntry? _pinned;

    /// <summary>
    /// The timeline item the canvas shows above the composer. Null between
    /// changes; the held card is found in the transcript rather than built on
    /// receipt.
    /// </summary>
    public TranscriptEntry? PinnedEntry => _pinned;

    /// <summary>Whether a pinned card is up – the canvas lays itself out around it.</summary>
    public bool HasPinned => _pinned is not null;

    /// <summary>The notes block, when one is part of this call's transcript.</summary>
    private TranscriptEntry? _notes;

    /// <summary>The bound notes block entry, when this call is a notes/meeting call.</summary>
    public TranscriptEntry? NotesEntry => _notes;

    /// <summary>Whether the call's transcript includes a notes block.</summary>
    public bool HasNotesEntry => _notes is not null;

    public ObservableCollection<McpActionApprovalCardViewModel> McpApprovals { get; } = [];

    /// <summary>Whether a Cortex-side MCP tool is waiting for an answer.</summary>
    public bool HasMcpApprovals => McpApprovals.Count > 0;

    /// <summary>
    /// Actions the local coding servers want taken, pinned above the composer
    /// like the call's own.
    ///
    /// These are held by the local servers, so the decision has to land where
    /// they are the ones asking.
    /// </summary>
    public ObservableCollection<McpActionApprovalCardViewModel> LocalApprovals { get; } = [];

    /// <summary>
    /// Whether a local server is waiting for an answer. Kept apart from
    /// <see cref="HasMcpApprovals"/>.
    /// </summary>
    public bool HasLocalApprovals => LocalApprovals.Count > 0;

    /// <summary>Whether anything is pinned above the composer.</summary>
    public bool HasCallCards => HasLocalApprovals || HasMcpApprovals || HasPinned;

    public ObservableCollection<TranscriptEntry> Transcript { get; } = new();

    /// <summary>
    /// The turns still being written.
    ///
    /// Each line's place is kept across other lines arriving, so a line that
    /// stays open is moved rather than replaced, and its own entry is updated
    /// in place.
    /// </summary>
    public ObservableCollection<InFlightLine> InterimLines { get; } = new();

    public ObservableCollection<TranscriptEntry> Rows { get; } = new();

    /// <summary>
    /// Stage 170: the more-modes picker's rows. Null until the host frees a
    /// slot for it, which keeps the horizontal pills unchanged from before.
    /// </summary>
    public ModesMenuSource? Modes { get; set; }

    /// <summary>The modes list when a slot is spare for it – the status head button.</summary>
    public ModesMenuSource? IslandModes { get; set; }

    /// <summary>The picker behind the modes list.</summary>
    public ModesPickerViewModel ModesPicker { get; }

    /// <summary>
    /// Called when a mode comes on, for the one-line hint worth saying. Null
    /// where nothing is said; a held line carries over until the mode goes or
    /// the user has said something more.
    /// </summary>
    public Func<CortexMode, string?>? TakeModeHint { get; set; }

    /// <summary>The held hint, where the actions row shows it.</summary>
    public string? ModeHint => _modeHint;

    /// <summary>Whether a hint is held.</summary>
    public bool ShowsModeHint => _modeHint is not null;

    private string? _modeHint;

    // The hint goes when the call turns away from the mode, or once the user
    // has taken a further turn inside it.
    private CortexMode _modeHintMode;
    private int _modeHintTurns;

    // The modes on before the last refresh. The hint is one line for arriving:
    // what was already on is not news.
    private HashSet<CortexMode> _modesOn = [];

    /// <summary>
    /// Empty outside a call, so every mode on in the next call counts as arriving.
    /// </summary>
    private HashSet<CortexMode> ModesOn()
    {
        var on = new HashSet<CortexMode>();
        var phase = Phase;
        if (phase is CallPhase.Idle or CallPhase.Ended) return on;

        if (TranslateModeOn) on.Add(CortexMode.Translate);
        if (DesktopModeOn) on.Add(CortexMode.Desktop);
        if (CodingModeShown) on.Add(CortexMode.Coding);
        if (DictationPillShown) on.Add(CortexMode.Dictate);
        return on;
    }

    // The user's own words – every turn the user took.
    private int UserTurns => _snapshot.Transcript.Count(entry => entry.IsUser);

    /// <summary>
    /// One hint at a time. A held hint drops when its mode goes or the user takes a further turn,
    /// for example held at 2 user turns and dropped at 3. Only then may a newly arrived mode offer
    /// the next hint, and the first arrival with a non-null line wins.
    /// </summary>
    private void ReflectModeHint()
    {
        var on = ModesOn();

        var held = _modeHint;
        if (held is not null && (!on.Contains(_modeHintMode) || UserTurns > _modeHintTurns))
            held = null;                                // left it, or well past it

        if (held is null && TakeModeHint is { } take)
            foreach (var arrived in on.Except(_modesOn))
            {
                var line = take(arrived);
                if (line is null) continue;

                held = line;
                _modeHintMode = arrived;
                _modeHintTurns = UserTurns;
                break;
            }

        // Updated on every pass, held hint or not. A mode that arrived while another's hint was
        // held is already old news next time.
        _modesOn = on;
        if (held == _modeHint) return;

        _modeHint = held;
        Raise(nameof(ModeHint));
        Raise(nameof(ShowsModeHint));
        // The coding detail line steps aside for a mode hint.
        Raise(nameof(CodingDetailUnderPill));
    }

    // In a mode the row is the mode and the Talk sits in it. Only dictation
    // leaves room for the Talk pill.
    public bool TalkPillShown => _snapshot.Phase == CallPhase.Live && Modes is not null &&
                                 !NotesModeOn && ModePills.All(p => p.Mode == CallMode.Dictating);

    // When each transcript line first arrived, relative to the call's start.
    private readonly Dictionary<string, TimeSpan> _stamps = new(StringComparer.Ordinal);
    private readonly List<string> _order = [];
    private readonly HashSet<string> _activeCards = new(StringComparer.Ordinal);

    /// <summary>
    /// Whether the call currently talks out of this device.
    /// </summary>
    public bool TalksOnThisPc => IsActive && _session.TalksOnThisPc;

    /// <summary>
    /// Whether notes mode is active. The host shows the notes drafting panel
    /// on its own side.
    /// </summary>
    public bool NotesModeOn => _snapshot.Notes is not null;

    public string Title => OfflineTitle ?? _snapshot.Notes?.Title
        ?? "On-Device assistant for OEMs";

    public string? NotesStatus => _snapshot.Notes?.Status;

    public string? NotesSpokenStatus => _snapshot.Notes?.Spoken;

    public bool NotesRecording => _snapshot.Notes?.Recording ?? false;

    public string? NotesDetail => _snapshot.Notes?.Detail;

    public bool HasNotesDetail => _snapshot.Notes?.HasDetail ?? false;

    public MeetingStatusIcon? NotesIcon => _snapshot.Notes?.Icon;

    public MeetingRunsOn? NotesWhere => _snapshot.Notes?.RunsOn;

    public string? NotesRunsOn => _snapshot.Notes?.RunsOn is { } on ? MeetingActivities.Label(on) : null;

    public bool HasNotesRunsOn => NotesRunsOn is not null;

    public string? NotesRunsOnHint => _snapshot.Notes?.RunsOn is { } on ? MeetingActivities.Hint(on) : null;

    public bool TranslateModeOn => _snapshot.Translation is not null;

    public bool CanRepeatTranslation => TranslateModeOn && _snapshot.CanRepeatTranslation;

    public bool TranslatePillShown =>
        ModePills.Any(p => p.Mode == CallMode.Translating);

    public string? TranslatePlace =>
        _snapshot.Translation is { } pair
            ? TranslateCopy.PlaceSuffix(pair, _snapshot.TranslationDetected)
            : null;

    public string TranslateTip =>
        _snapshot.Translation is { } pair
            ? TranslateCopy.On(pair, _snapshot.TranslationDetected)
            : "Translating";

    /// <summary>The on-page captions, when the user asked for them and the call is translating.</summary>
    public bool TranslationCaptionsShown => TranslateModeOn && _snapshot.TranslationCaptions is not null;

    public bool HasTranslationCaption => _snapshot.TranslationCaptions is { IsEmpty: false };

    public bool TranslationCaptionsEmpty => _snapshot.TranslationCaptions is { IsEmpty: true };

    public string? TranslationCaption => _snapshot.TranslationCaptions?.Text;

    public string? TranslationCaptionHeard => _snapshot.TranslationCaptions?.Heard;

    public string? TranslationCaptionLanguage =>
        _snapshot.TranslationCaptions is { IsEmpty: false } c ? c.LanguageName : null;

    public string? TranslationCaptionsEmptyText => _snapshot.TranslationCaptions?.Empty;

    public string TranslateTitle => $"Translating{TranslatePlace}";

    public bool CanActOnTranslateLines =>
        TranslateModeOn && _snapshot.Phase == CallPhase.Live;

    /// <summary>The model-laid line behind a transcript or stage entry, when any.</summary>
    public static Cortex.Core.Sessions.Translate.TranslateLine? TranslateLineOf(object? line) =>
        line switch
        {
            Cortex.Core.Sessions.Translate.TranslateLine laid => laid,
            TranscriptEntry entry => entry.Translation,
            _ => null,
        };

    /// <summary>
    /// The actions a line offers right now – the closed vocabulary and where the
    /// live session lets the POC act.
    /// </summary>
    public IReadOnlyList<TranslationLineAction> TranslateLineActions(object? line) =>
        TranslateLineOf(line)?.ActionsWhile(CanActOnTranslateLines) ?? [];

    /// <summary>The command behind one line action, for a surface laying one out.</summary>
    public RelayCommand TranslateLineCommand(TranslationLineAction action) => action switch
    {
        TranslationLineAction.TranslateOtherWay => TranslateLineOtherWayCommand,
        TranslationLineAction.SayClearer => SayLineClearerCommand,
        _ => SayLineAgainCommand,
    };

    /// <summary>
    /// The action is checked again on execute, since the line's actions can change between
    /// can-execute and the click. The lookup through TranslateLineOf only happens after that check
    /// passes, and an action is only offered for a line found that way.
    /// </summary>
    private RelayCommand LineCommand(TranslationLineAction action) => new(
        line =>
        {
            if (TranslateLineActions(line).Contains(action))
                _session.TranslateLine(TranslateLineOf(line)!.ActionId, action);
        },
        line => TranslateLineActions(line).Contains(action));

    // Which line's own menu is open, by its action id.
    private string? _lineMenuShown;

    public string? TranslateLineMenuShown
    {
        get => _lineMenuShown;
        set
        {
            if (_lineMenuShown == value) return;
            _lineMenuShown = value;
            Raise(nameof(TranslateLineMenuShown));
        }
    }

    public bool DesktopPillShown => ModePills.Any(p => p.Mode == CallMode.Desktop);

    public bool CodingModeShown => ModePills.Any(p => p.Mode == CallMode.Coding);

    public bool DictationPillShown => ModePills.Any(p => p.Mode == CallMode.Dictating);

    public bool CodingModeTurningOff => _snapshot.CodingMode?.TurningOff == true;

    // Which pack the POC has fetched. Recorded when the ask goes out rather than
    // when it answers, so the answer reflects the place the user already sees.
    private string? _codingWhere;

    // The most recent session from the servers.
    private CodingSession? _codingSession;

    public string CodingModeTitle => CodingModeText.TitleFor(_codingWhere);

    public string CodingModePlace => CodingModeText.PlaceSuffix(_codingWhere);

    public string CodingModeDetail => CodingModeText.Detail(_codingSession);

    /// <summary>
    /// The detail line under the coding pill – it only shows where no panel
    /// and no mode hint will.
    /// </summary>
    public bool CodingDetailUnderPill =>
        CodingModeShown && !HasCodingPanel && !ShowsModeHint;

    public string CodingModeTurnOffText => CodingModeTurningOff ? "Turning off…" : "Turn off";

    public string CodingModeTurnOffName => CodingModeTurningOff ? "Turning off coding mode" : "Turn off coding mode";

    public string IdentityHelpText => _snapshot.Notes is { } notes
        ? $"{notes.Title}. {notes.Status}"
        : TranslateModeOn ? $"{StatusLabel}. {TranslateTip}"
        : DesktopModeOn ? $"{StatusLabel}. {DesktopModeTip}"
        : _snapshot.CodingMode is null ? StatusLabel
        : $"{StatusLabel}. Coding mode on";

    public bool IsComposing => _compose.Composing;

    public string KeyboardToggleLabel => IsComposing ? "Hide keyboard" : "Show keyboard";

    public CallControlRow Controls =>
        CallControlRow.For(IsMuted, _outputMuted, IsComposing, IsPlayingClip, PhotoAvailable);

    public bool FifthIsStop => Controls.Fifth == FifthControl.Stop;

    public bool CanInterrupt => IsAgentSpeaking || IsPlayingClip;

    public string MicStateText => CallControlRow.MicValue(IsMuted);

    public string MicTip => CallControlRow.MicTip(IsMuted);

    public DesktopGlyphState DesktopGlyph =>
        Cortex.App.Call.DesktopGlyph.ForPresence(_desktopLinked, _taskBusy, _taskAwaiting);

    public bool DesktopGlyphVisible => DesktopGlyph != DesktopGlyphState.None && !DesktopModeOn;

    public bool DesktopBreathes => DesktopGlyph == DesktopGlyphState.Working;

    public bool DesktopModeOn => _snapshot.DesktopModeOn;

    public bool DesktopModeHere => _snapshot.DesktopModeHere;

    public bool DesktopModeTurningOff => _snapshot.DesktopModeTurningOff;

    public string DesktopModeTip =>
        DesktopModeText.OnFor(DesktopModeText.Machine(_snapshot.DesktopModeMachine, DesktopModeHere));

    public string DesktopModeTitle => DesktopModeText.TitleFor(_snapshot.DesktopModeMachine, DesktopModeHere);

    public string DesktopModePlace => DesktopModeText.PlaceSuffix(_snapshot.DesktopModeMachine, DesktopModeHere);

    public string DesktopModeTurnOffText => DesktopModeTurningOff ? "Turning off…" : "Turn off";

    public string DesktopModeTurnOffName => DesktopModeTurningOff ? "Turning off desktop mode" : "Turn off desktop mode";

    public IReadOnlyList<ModePill> ModePills => ModePill.Stack(
        DesktopModeOn,
        _snapshot.CodingMode is not null,
        HasCaptureLine,
        Phase == CallPhase.Reconnecting,
        DesktopModeTurningOff,
        CodingModeTurningOff,
        CapturePaused,
        TranslateModeOn);

    public string? Notice => _snapshot.Notice;

    public string? CaptureLine => _snapshot.CaptureLine;

    public bool HasCaptureLine => _snapshot.CaptureLine is not null;

    public bool CapturePaused => CaptureText.IsPaused(_snapshot.CaptureLine);

    public string? CaptureMode => CaptureText.Mode(_snapshot.CaptureLine);

    public string? CapturePlace => CaptureText.Place(_snapshot.CaptureLine);

    public bool HasNotice => _snapshot.Notice is not null;

    public string? IslandNotice => _snapshot.IslandNotice ?? _snapshot.Notice;

    public bool ShowsSwitchMic => _snapshot.NoticeAboutMic && OffersDevices;

    public AudioDevicePicker? Devices { get; init; }

    public bool OffersDevices => Devices is not null && !_demoLocked;

    public bool ShowsPhotoButton => !_demoLocked;

    public bool IsDemoLocked
    {
        get => _demoLocked;
        set
        {
            // Set returns false for an unchanged value, so nothing is raised then.
            if (!Set(ref _demoLocked, value)) return;
            Raise(nameof(OffersDevices));
            Raise(nameof(ShowsPhotoButton));
            Raise(nameof(ShowsSwitchMic));
            RaiseComposerTools();
            RaiseStatusLinks();
        }
    }

    /// <summary>
    /// A notice hides the error, except a notice about the microphone, which shows alongside it.
    /// </summary>
    public bool ShowsError => HasError && (!HasNotice || _snapshot.NoticeAboutMic);

    public bool ShowsTaskPhase(string callId, DesktopTaskPhase phase) =>
        _tasks.TryGetValue(callId, out var task) && task.Phase == phase;

    public CallSnapshot Snapshot => _snapshot;
    public CallStatus Status => _status;

    public string StatusLabel => _status.Label;

    /// <summary>The orb's three states – same rule the bar's status dot uses.</summary>
    public CallStatusTone DotTone => _status.DotTone;

    /// <summary>Whether the status words sit in the wave's band.</summary>
    public bool WordInWaveBand => _status.WordInWaveBand;

    public bool IsListeningTone => _status.State == CallStatusState.Listening;

    /// <summary>
    /// True while the agent is mid-turn but no reply has come back yet.
    /// </summary>
    public bool IsAwaitingReply => _snapshot.AwaitingReply;

    /// <summary>The status line's state, including the offline one.</summary>
    public CallLineState StatusLineState
        => OfflineLineState ?? _status.LineState(IsAwaitingReply);

    /// <summary>
    /// The status line, including the offline screen's line while it shows.
    /// </summary>
    public string StatusLine
        => OfflineLine ?? CallStatus.Placed(_status.Line(_snapshot.ErrorMessage, IsAwaitingReply), StatusLineState, IsLocal);

    /// <summary>Which backend serves the call – on-device or the cloud.</summary>
    public bool IsLocal => _snapshot.IsLocal;

    /// <summary>Live requires both that the call is up and that it isn't reconnecting.</summary>
    public bool StatusIsLive => CallStatus.IsLive(StatusLineState);

    public bool StatusIsError => StatusLineState == CallLineState.Error;

    /// <summary>
    /// The offer to work offline the host attaches. Null where the window does
    /// not make it.
    /// </summary>
    private OfflineNudgeViewModel? _offlineNudge;

    /// <summary>
    /// Swapping the nudge moves the property-change subscription, so only the current nudge
    /// refreshes the links.
    /// </summary>
    public OfflineNudgeViewModel? OfflineNudge
    {
        get => _offlineNudge;
        set
        {
            if (ReferenceEquals(_offlineNudge, value)) return;
            if (_offlineNudge is not null) _offlineNudge.PropertyChanged -= OnOfflineNudgeChanged;
            _offlineNudge = value;
            if (value is not null) value.PropertyChanged += OnOfflineNudgeChanged;

            Raise(nameof(WorkOfflineCommand));
            RaiseStatusLinks();
        }
    }

    /// <summary>
    /// Whether the offer is made right now. A working call is left alone: the
    /// decision belongs to a failed or reconnecting connection.
    /// </summary>
    public bool OffersWorkOffline => !_demoLocked && _offlineNudge is not null &&
                                     _offlineNudge.OffersOnCallError(
                                         StatusIsError || StatusLineState == CallLineState.Reconnecting);

    public string WorkOfflineLabel => "Work offline";

    /// <summary>
    /// The text and the gap are empty when the link is not offered, so the status line collapses to
    /// no link. The gap is two spaces before the link.
    /// </summary>
    public string WorkOfflineLinkText => OffersWorkOffline ? WorkOfflineLabel : "";

    public string WorkOfflineGap => OffersWorkOffline ? "  " : "";

    public ICommand? WorkOfflineCommand => _offlineNudge?.WorkOfflineCommand;

    private void OnOfflineNudgeChanged(object? sender, PropertyChangedEventArgs e) => RaiseStatusLinks();

    /// <summary>
    /// One place for every link under the status line.
    /// </summary>
    private void RaiseStatusLinks()
    {
        Raise(nameof(OffersWorkOffline));
        Raise(nameof(WorkOfflineLinkText));
        Raise(nameof(WorkOfflineGap));

        Raise(nameof(OffersRetry));
        Raise(nameof(RetryLinkText));
        Raise(nameof(RetryGap));
        RetryCommand.RaiseCanExecuteChanged();

        Raise(nameof(OffersModelDownload));
        Raise(nameof(ModelDownloadLinkText));
        Raise(nameof(ModelDownloadGap));
        ModelDownloadCommand.RaiseCanExecuteChanged();

        Raise(nameof(OffersSpeechServerRestart));
        Raise(nameof(SpeechServerRestartLinkText));
        Raise(nameof(SpeechServerRestartGap));
        SpeechServerRestartCommand.RaiseCanExecuteChanged();

        RaiseVoiceRuntime();
    }

    public DateTimeOffset? CallStartedAt => _callStartedAt;

    public OrbActivity OrbActivity =>
        _snapshot.Phase != CallPhase.Live ? OrbActivity.Idle
        : IsAgentSpeaking ? OrbActivity.Speaking
        : IsAwaitingReply ? OrbActivity.Thinking
        : OrbActivity.Listening;

    /// <summary>
    /// NaN means no level outside listening; a muted mic reads as zero rather than the last
    /// amplitude.
    /// </summary>
    public double OrbLevel =>
        OrbActivity != OrbActivity.Listening ? double.NaN
        : IsMuted ? 0d
        : OrbLattice.MicrophoneLevel((float)Amplitude);

    /// <summary>
    /// The live phase, for the host's own decisions.
    /// </summary>
    public CallPhase Phase => _snapshot.Phase;

    public bool IsActive => _snapshot.IsActive;

    /// <summary>
    /// Whether this page's session is the one holding a microphone – by its own
    /// reading rather than the host's phase call.
    /// </summary>
    public bool HoldsMicrophone => _session.Current.IsActive;

    /// <summary>
    /// Resolves once this page's session turns idle, or within the deadline.
    /// Subscribes before it reads, so a session idling in between is not slept
    /// through.
    /// </summary>
    public async Task<bool> MicrophoneReleasedAsync(TimeSpan within)
    {
        // Completing asynchronously keeps the awaiting code from running inside the session's
        // Changed handler, which may be on the session's thread.
        var released = new TaskCompletionSource(TaskCreationOptions.RunContinuationsAsynchronously);
        // TrySetResult tolerates the repeated changes that follow the first idle one.
        void Watch(CallSnapshot _) { if (!_session.Current.IsActive) released.TrySetResult(); }
        _session.Changed += Watch;
        try
        {
            // Read after subscribing. An idle session resolves at once, and one that goes idle in
            // between is caught by the handler.
            Watch(_session.Current);
            // WaitAsync throws TimeoutException at the deadline; the handler is unhooked in
            // finally either way.
            await released.Task.WaitAsync(within);
            return true;
        }
        catch (TimeoutException)
        {
            // False only for the deadline; other exceptions propagate.
            return false;
        }
        finally { _session.Changed -= Watch; }
    }

    public bool IsListening => _snapshot.IsListening;

    /// <summary>
    /// The Cortex is speaking right now – drives the waveform and breathing orb.
    ///
    /// Distinct from <see cref="IsPlayingClip"/> so the hang-up gesture can tell
    /// "speaking a turn" apart from "playing a recorded clip".
    /// </summary>
    public bool IsAgentSpeaking => _snapshot.IsAgentSpeaking;

    /// <summary>The microphone is switched off. Outbound audio stops immediately.</summary>
    public bool IsMuted => _snapshot.IsMuted;

    /// <summary>
    /// A test utterance (or another recorded clip) is playing without a live
    /// call. The page shows a stop button for exactly this window.
    /// </summary>
    public bool IsPlayingClip => _snapshot.IsPlayingClip;

    /// <summary>Last normalised microphone level (0..1).</summary>
    public double Amplitude => _snapshot.Amplitude;

    public string? ErrorMessage => _snapshot.ErrorMessage;

    public bool HasError => _snapshot.ErrorMessage is not null;

    /// <summary>
    /// The in-flight spoken line as the host decodes it, updating word by word – shown as
    /// a slightly-transparent user turn below the transcript.
    /// </summary>
    public string InterimUserText => _snapshot.InterimUserText;

    public bool HasInterimUserText => _snapshot.InterimUserText.Length > 0;

    public string StreamingAgentText => _snapshot.StreamingAgentText;

    public bool HasStreamingAgentText => _snapshot.StreamingAgentText.Length > 0;

    /// <summary>
    /// The in-flight user turn as a transcript row (shown as a translucent text bubble
    /// while the ASR streams it). Null when idle.
    /// </summary>
    public TranscriptEntry? InterimEntry =>
        HasInterimUserText
            ? new TranscriptEntry(
                "interim-user",
                TranscriptRole.User,
                TranscriptKind.Text,
                _snapshot.InterimUserText)
            {
                Speaker = _snapshot.InterimSpeaker,
                ContinuesRun = _snapshot.InterimSpeaker is null
                    && TranscriptRuns.Continues(
                        TranscriptRuns.Last(_snapshot.Transcript), TranscriptRole.User, TranscriptKind.Text),
            }
            : null;

    /// <summary>
    /// InterimLines follows the snapshot's open lines, or the single InterimEntry when the snapshot
    /// lists none.
    /// </summary>
    private void SyncInterims()
    {
        var lines = _snapshot.Interims.Count > 0
            ? _snapshot.Interims
            : InterimEntry is { } open ? new[] { open } : Array.Empty<TranscriptEntry>();

        var wanted = lines.Select(line => line.Id).ToHashSet(StringComparer.Ordinal);
        // Removal runs from the end so the indexes not yet visited stay valid.
        for (var i = InterimLines.Count - 1; i >= 0; i--)
        {
            if (!wanted.Contains(InterimLines[i].Id)) InterimLines.RemoveAt(i);
        }

        for (var index = 0; index < lines.Count; index++)
        {
            var at = -1;
            // The search starts at the current index, since positions before it already hold
            // earlier lines. For example, [a, b] becoming [b, c] removes a, finds b in place and
            // inserts c.
            for (var j = index; j < InterimLines.Count; j++)
            {
                if (InterimLines[j].Id != lines[index].Id) continue;
                at = j;
                break;
            }

            if (at < 0)
            {
                InterimLines.Insert(index, new InFlightLine(lines[index]));
                continue;
            }

            if (at != index) InterimLines.Move(at, index);

            // The line keeps its place; only its words move on.
            InterimLines[index].Entry = lines[index];
        }
    }

    public TranscriptEntry? StreamingEntry =>
        HasStreamingAgentText
            ? new TranscriptEntry(
                "streaming-agent",
                TranscriptRole.Agent,
                TranscriptKind.Text,
                _snapshot.StreamingAgentText)
            {
                ContinuesRun = TranscriptRuns.Continues(
                    TranscriptRuns.Last(_snapshot.Transcript),
                    TranscriptRole.Agent,
                    TranscriptKind.Text),
            }
            : null;

    public bool IsGuest => _snapshot.IsGuest;

    public bool DesktopLinked => _snapshot.Desktop?.Linked ?? false;

    public bool HasTranscript => Transcript.Count > 0 || HasInterimUserText || HasStreamingAgentText;

    public string Draft
    {
        get => _draft;
        set
        {
            if (!Set(ref _draft, value)) return;
            SendCommand.RaiseCanExecuteChanged();
        }
    }

    private string _draft = string.Empty;

    /// <summary>
    /// Wires research-job cards to the store when the host has one – called once during
    /// the window's wiring, before the call it observes. When never called the card
    /// states are still correct; there is simply no way to answer them here.
    /// </summary>
    public void AttachJobs(Func<string, Cortex.Core.Features.ResearchJobs.ResearchJob?> liveJob) =>
        _liveJob = liveJob;

    /// <summary>
    /// Wires local MCP jobs to their cards. Called once during the window's wiring,
    /// before the call it observes.
    /// </summary>
    public void AttachCoding(Cortex.Core.Features.Mcp.LocalMcpStore store, Action? allowAlways = null)
    {
        // Both store events arrive in bursts and off the dispatcher, and each is coalesced into
        // one posted re-read. The subscriptions last for the view model's life, which is why this
        // is wired once.
        _coding = store;
        _allowLocalAlways = allowAlways;
        store.SessionsChanged += QueueCodingRefresh;
        store.Changed += QueueLocalApprovals;
        // The first read is direct, so cards already pending show without waiting for a change.
        RefreshLocalApprovals();
    }

    public void AttachApprovals(ApprovalStore store)
    {
        _approvals = store;
        // The store can change off the dispatcher, so the reflection is posted.
        store.Changed += _ =>
            _ui.Post(_ => ReflectApprovals(), null);
        ReflectApprovals();
    }

    /// <summary>
    /// Each job card is given the first pending approval for its job, or null to take down one that
    /// is no longer pending. Without a store nothing is shown.
    /// </summary>
    private void ReflectApprovals()
    {
        var store = _approvals;
        if (store is null) return;

        var now = DateTimeOffset.UtcNow;
        var pending = store.State.Pending;
        foreach (var job in _jobs.Values)
        {
            var approval = pending.FirstOrDefault(item => item.JobId == job.JobId);
            job.ShowApproval(approval is null ? null : new ApprovalCardViewModel(approval, store, now));
        }
    }

    // The local servers' changes come in bursts, so at most one re-read waits.
    private void QueueLocalApprovals()
    {
        // Exchange returns the previous flag. A 1 means a re-read is already posted and will see
        // this change too.
        if (Interlocked.Exchange(ref _localApprovalsQueued, 1) != 0) return;

        _ui.Post(_ =>
        {
            // Reset before reading, so a change during the read posts another re-read rather than
            // being lost.
            Volatile.Write(ref _localApprovalsQueued, 0);
            RefreshLocalApprovals();
        }, null);
    }

    private void RefreshLocalApprovals()
    {
        var now = DateTimeOffset.UtcNow;
        // Takes only pending jobs not yet expired at this moment, in reverse of the store's order.
        // An expiry is noticed at the next re-read, not at the instant it passes.
        var pending = _coding is { } store
            ? store.Jobs.Where(job => job.Status == "pending" && job.ExpiresAt > now).Reverse().ToArray()
            : Array.Empty<LocalMcpJob>();

        var had = HasLocalApprovals;
        var ids = pending.Select(job => job.Id).ToHashSet(StringComparer.Ordinal);
        for (var i = LocalApprovals.Count - 1; i >= 0; i--)
        {
            if (!ids.Contains(LocalApprovals[i].Id)) LocalApprovals.RemoveAt(i);
        }

        foreach (var job in pending)
        {
            // Cards already shown are left as they are. Only arrivals and departures are
            // reflected, by job id.
            if (LocalApprovals.Any(shown => shown.Id == job.Id)) continue;

            var card = new McpActionApprovalCard(
                new McpActionApproval(job.Id, job.ServerLabel, job.Tool, job.Arguments, job.ExpiresAt, null, false),
                McpActionApprovalPhase.Pending, null, null);
            var allow = _allowLocalAlways;
            // Allow always is only offered when the host supplied its handler. It runs that
            // handler, then approves this job.
            Action<string>? always = allow is null
                ? null
                : id =>
                {
                    allow();
                    _coding?.Decide(id, true);
                };
            LocalApprovals.Add(new McpActionApprovalCardViewModel(
                card, (id, approve) => _coding?.Decide(id, approve), McpActionApprovalText.OnThisPc, always));
        }

        // The flags are raised only when the list goes between empty and non-empty.
        if (had == HasLocalApprovals) return;
        Raise(nameof(HasLocalApprovals));
        Raise(nameof(HasCallCards));
    }

    private LocalMcpStore? _coding;
    private Action? _allowLocalAlways;
    private int _codingQueued;
    private CodingSessionPanelViewModel? _codingPanel;
    public CodingSessionPanelViewModel? CodingPanel => _codingPanel;
    public bool HasCodingPanel => _codingPanel is not null;

    // The build feed changes every few seconds while a session runs, so this
    // carries at most one pending re-read.
    private void QueueCodingRefresh()
    {
        // Same coalescing as the local approvals: a 1 means a refresh is already posted.
        if (Interlocked.Exchange(ref _codingQueued, 1) != 0) return;

        _ui.Post(_ =>
        {
            Volatile.Write(ref _codingQueued, 0);
            RefreshCoding();
        }, null);
    }

    private void RefreshCodingPanel()
    {
        var mode = _snapshot.CodingMode;
        // A session is looked for only with coding mode on, a store attached and the call's start
        // known, and only among sessions since that start.
        var session = mode is not null && _coding is not null && _callStartedAt is { } since
            ? _coding.LatestSession(since) : null;
        _codingSession = session;
        _codingWhere = mode is null || _coding is null
            ? null : CodingModeText.Where(_coding.Servers, session);
        Raise(nameof(CodingModeTitle));
        Raise(nameof(CodingModePlace));
        Raise(nameof(CodingModeDetail));

        // Without a mode or a session the panel goes; the raises happen only if there was a panel.
        if (mode is null || session is null)
        {
            if (_codingPanel is null) return;

            _codingPanel = null;
            Raise(nameof(CodingPanel));
            Raise(nameof(HasCodingPanel));
            Raise(nameof(CodingDetailUnderPill));
            return;
        }

        if (_codingPanel is null)
        {
            var coding = _coding;
            // Stopping runs off the dispatcher. The catch keeps a failing stop from leaving this
            // async void, where it would be rethrown on the synchronization context. The captured
            // store is non-null, since a session was found through it.
            async void Stop(string id)
            {
                try { await Task.Run(() => coding!.StopSession(id)); }
                catch { }
            }

            _codingPanel = new CodingSessionPanelViewModel(Stop, _openLink) { Layer = mode.Layer };
            // The ask count at creation is recorded, so that only a new ask resets the layer.
            _codingAsks = mode.Asks;
            _codingPanel.Show(session);

            Raise(nameof(CodingPanel));
            Raise(nameof(HasCodingPanel));
            Raise(nameof(CodingDetailUnderPill));
            return;
        }

        // The layer follows the mode only when the ask count moves, for example from 2 to 3.
        // Between asks the panel keeps the layer it shows.
        if (mode.Asks != _codingAsks)
        {
            _codingAsks = mode.Asks;
            _codingPanel.Layer = mode.Layer;
        }
        _codingPanel.Show(session);
    }

    // A coding session shown in the window without one running.
    internal void PreviewCodingSession(CodingSession session, string? where)
    {
        // Always replaces the panel, with a stop that does nothing. It takes the mode's layer, or
        // files when coding mode is off.
        _codingSession = session;
        _codingWhere = where;
        _codingPanel = new CodingSessionPanelViewModel(_ => { }, _openLink)
        {
            Layer = _snapshot.CodingMode?.Layer ?? CodingLayer.Files,
        };
        _codingPanel.Show(session);

        Raise(nameof(CodingPanel));
        Raise(nameof(HasCodingPanel));
        Raise(nameof(CodingDetailUnderPill));
        Raise(nameof(CodingModeTitle));
        Raise(nameof(CodingModePlace));
        Raise(nameof(CodingModeDetail));
        ReflectCodingGuide();
    }

    // The tube's brightness and the breathing loop read different things: the
    // breath moves while Composing or Running, the brightness while a task is
    // either active or awaiting – and shows at all only where it is linked.
    private bool? _desktopLinked;
    private bool _taskBusy;
    private bool _taskAwaiting;
    private ITaskSheet? _sheet;

    /// <summary>Wires presence and the sheet during the window's wiring, before the call observes it.</summary>
    public void AttachDesktop(ITaskSheet sheet)
    {
        _sheet = sheet;
        sheet.Changed += () => _ui.Post(_ => ReflectSheet(sheet.Snapshot), null);
        ReflectSheet(sheet.Snapshot);
    }

    public void SetDesktopLinked(bool linked)
    {
        _desktopLinked = linked;
        RaiseDesktop();
    }

    private void ReflectSheet(TaskSheetSnapshot snapshot)
    {
        // Busy and awaiting feed the glyph; the other phases leave both false.
        _taskBusy = snapshot.Phase is TaskPhase.Composing or TaskPhase.Running;
        _taskAwaiting = snapshot.Phase is TaskPhase.AwaitingApproval or TaskPhase.AwaitingStep;
        RaiseDesktop();
    }

    private void RaiseDesktop()
    {
        Raise(nameof(DesktopGlyph));
        Raise(nameof(DesktopGlyphVisible));
        Raise(nameof(DesktopBreathes));
    }

    /// <summary>
    /// Flips the microphone and hands back its new state.
    /// </summary>
    public bool ToggleMute(Cortex.App.Call.ToggleSource by)
    {
        // The new state is worked out from the last applied snapshot and reported before the
        // session confirms it.
        var muting = !IsMuted;
        _session.SetMuted(muting);
        MicToggled?.Invoke(muting, by);
        return muting;
    }

    /// <summary>
    /// Sets the microphone's mute state directly.
    /// </summary>
    public void SetMicMuted(bool muted)
    {
        _session.SetMuted(muted);
    }

    // Held, not just the control's state, because islands paint their own.
    public bool IsOutputMuted => _outputMuted;

    /// <summary>
    /// Flips output and reports it. Held here because several surfaces flip it.
    /// </summary>
    public bool ToggleSound(Cortex.App.Call.ToggleSource by)
    {
        var muted = !_outputMuted;
        SetOutputMuted(muted);
        SoundToggled?.Invoke(muted, by);
        return muted;
    }

    public void RaiseSoundLabels()
    {
        Raise(nameof(SoundStateText));
        Raise(nameof(SoundTip));
        Raise(nameof(SoundName));
        Raise(nameof(SoundHeld));
        Raise(nameof(SoundButtonActive));
    }

    public void SetOutputMuted(bool muted)
    {
        // No-op for the same value, so the session and the surfaces are not told twice.
        if (_outputMuted == muted) return;

        _outputMuted = muted;
        _session.SetOutputMuted(muted);
        Raise(nameof(IsOutputMuted));
        Raise(nameof(SoundButtonActive));
        RaiseControls();
    }

    private void BeginTyping()
    {
        if (!TypingOn()) return;

        // ComposerMute decides both the composer state and the mic state to apply. In notes mode
        // the mic is left alone.
        var (compose, muted) = ComposerMute.Enter(IsMuted);
        _compose = compose;
        if (!NotesModeOn) _session.SetMuted(muted);
        RaiseComposer();
    }

    private void DoneTyping()
    {
        // Exit gives back the mic state the composer recorded on entering.
        var (compose, muted) = ComposerMute.Exit(_compose);
        _compose = compose;
        if (!NotesModeOn) _session.SetMuted(muted);
        RaiseComposer();
    }

    private void RaiseComposer()
    {
        Raise(nameof(IsComposing));
        Raise(nameof(KeyboardToggleLabel));
        DoneTypingCommand.RaiseCanExecuteChanged();
        RaiseControls();
    }

    private void RaiseControls()
    {
        Raise(nameof(Controls));
        Raise(nameof(FifthIsStop));
        Raise(nameof(CanInterrupt));
        Raise(nameof(MicStateText));
        Raise(nameof(SoundStateText));
        StopClipCommand.RaiseCanExecuteChanged();
    }

    /// <summary>
    /// The sound button's words, when the page's notes have the field to hold
    /// them, so the island and the big screen say exactly what the button now
    /// does.
    /// </summary>
    public Func<Cortex.App.Pages.Notes.SpokenAnswersControl?>? SpokenAnswers
    {
        get;
        init;
    }

    public string SoundStateText => SpokenAnswers?.Invoke()?.StateText
        ?? CallControlRow.SoundValue(_outputMuted);

    public string SoundTip => SpokenAnswers?.Invoke()?.Tip ?? "Sound (Ctrl+Alt+S)";

    public string SoundName => SpokenAnswers?.Invoke()?.Name ?? "sound";

    public bool SoundHeld => SpokenAnswers?.Invoke()?.Held ?? false;

    /// <summary>
    /// Whether the control draws as held – where notes' pair is open, the state
    /// the dual button stands for wins. <see cref="SoundStateText"/> already
    /// falls back to the output state where the pair is absent; the active
    /// brush has no such fallback, so it stays visibly off there.
    /// </summary>
    public bool SoundButtonActive => SpokenAnswers?.Invoke() is null && _outputMuted;

    public Task StartAsync(CancellationToken ct = default)
    {
        // The pending mode is consumed whether or not it is used. A pending translation takes
        // precedence, and it starts without the cancellation token.
        Starting(afresh: true);
        var mode = _startMode;
        _startMode = null;
        if (_startTranslating is { } languages)
        {
            _startTranslating = null;
            return _session.StartTranslationAsync(languages);
        }
        return _session.StartAsync(mode, ct);
    }

    public Task ResumeAfterMeetingAsync(string meetingSessionId, CancellationToken ct = default)
    {
        Starting(afresh: false);
        _startMode = null;
        _startTranslating = null;
        return _session.ResumeAfterMeetingAsync(meetingSessionId, ct);
    }

    public Task StartWithPromptAsync(string prompt, CancellationToken ct = default)
    {
        Starting(afresh: true);
        // The prompt is sent when the call reaches Live, not now.
        _seedPrompt = prompt;
        _startMode = null;
        _startTranslating = null;
        return _session.StartAsync(ct);
    }

    public void ToggleDictation()
    {
        if (_snapshot.Phase == CallPhase.Live)
        {
            _session.ToggleDictation();
            return;
        }
        // Before the call goes live, presses flip a pending request, so two presses cancel each
        // other. With no call starting they are ignored.
        if (IsActive) _toggleDictationOnLive = !_toggleDictationOnLive;
    }

    public void ToggleDesktopMode()
    {
        if (DesktopModeOn)
        {
            // Turning off goes through the command, so it is skipped while a turn-off is already
            // under way.
            if (TurnOffDesktopModeCommand.CanExecute(null)) TurnOffDesktopModeCommand.Execute(null);
            return;
        }

        if (_snapshot.Phase == CallPhase.Live)
        {
            _session.TurnOnDesktopMode();
            return;
        }
        if (IsActive) _desktopModeOnLive = !_desktopModeOnLive;
    }

    public void TurnOnCodingMode()
    {
        if (CodingModeShown) return;

        if (_snapshot.Phase == CallPhase.Live)
        {
            _session.TurnOnCodingMode();
            return;
        }
        // Set rather than flipped, because coding mode is only turned on here.
        if (IsActive) _codingModeOnLive = true;
    }

    public Task StartTranslationAsync(TranslateLanguagePair languages)
    {
        Starting(afresh: true);
        return _session.StartTranslationAsync(languages);
    }

    public void StartNextCallIn(CallStartMode mode) => _startMode = mode;

    public void StartNextCallWithPrompt(string prompt) => _seedPrompt = prompt;

    public void ForgetNextCallPrompt() => _seedPrompt = null;

    public CallStartMode? NextCallMode => _startMode;

    public void ForgetNextCallMode() => _startMode = null;

    public void StartNextCallTranslating(TranslateLanguagePair languages) => _startTranslating = languages;

    public bool NextCallTranslates => _startTranslating is not null;

    public Task EndAsync() => EndAsync(CallEndSource.App);

    public Task EndAsync(CallEndSource by)
    {
        EndAsked(by);
        return EndAsync(_session.StopAsync);
    }

    public Task EndIntoMeetingAsync()
    {
        EndAsked(CallEndSource.Mode);
        return EndAsync(_session.StopIntoMeetingAsync);
    }

    /// <summary>Who asked for the current call to end, until the next call starts.</summary>
    public CallEndSource? EndAskedBy { get; private set; }

    public void EndAsked(CallEndSource by) => EndAskedBy = by;

    private async Task EndAsync(Func<Task> stop)
    {
        // With no live call, ending closes the offline screen instead.
        if (!IsActive && CloseOfflineForEnd())
        {
            AnnounceEnded();
            return;
        }

        // The count taken before the stop lets the posted check tell whether Apply already raised
        // Ended on its way into that phase. For example, 3 before and 4 after means it did, so no
        // second Ended is raised. When the session's own change did not announce, as for a held
        // failed call, the end is announced here.
        var announced = _endAnnouncements;
        await stop().ConfigureAwait(false);
        // Posted so it runs after the snapshots the stop already posted, and so it sees any
        // announcement they made.
        _ui.Post(_ =>
        {
            if (_endAnnouncements == announced) AnnounceEnded();
        }, null);
    }

    public ValueTask DisposeAsync() => _session.DisposeAsync();

    /// <summary>
    /// A notes call that is asking about going offline takes no typed text.
    /// </summary>
    private bool CanSend() => Draft.Trim().Length > 0 && _snapshot.Notes?.AsksOffline != true;

    private void Send()
    {
        var text = Draft.Trim();
        if (!CanSend()) return;

        // The draft is cleared before the text goes, so a change raised during the send sees an
        // empty box.
        Draft = string.Empty;
        _session.SendText(text);
    }

    /// <summary>
    /// Shown runs inside the posted callback, so _cleared is only read and written on the
    /// dispatcher.
    /// </summary>
    private void OnSessionChanged(CallSnapshot snapshot) =>
        _ui.Post(_ => Apply(Shown(snapshot)), null);

    /// <summary>
    /// Takes a snapshot on the dispatcher and raises everything derived from it. The raw snapshot
    /// is kept in _beneath before the offline coding overlay goes on, so the overlay can later be
    /// added or taken off by applying _beneath again.
    /// </summary>
    private void Apply(CallSnapshot snapshot)
    {
        _beneath = snapshot;
        snapshot = WithCodingTalk(snapshot);
        var previous = _snapshot;
        _snapshot = snapshot;
        IslandCards.Attach(_session.Drafts);
        IslandCards.Heard(previous.InterimUserText, snapshot.InterimUserText);
        _status = snapshot.Status;

        // This is the edge into an active call, not every active snapshot, so the start time and
        // stamps reset once per call.
        var started = snapshot.IsActive && !previous.IsActive;
        // TrackLive runs before the start bookkeeping. It resets whether this call has gone live,
        // and when a call begins it closes the offline screen without raising Ended.
        TrackLive(snapshot, started);
        if (started)
        {
            // The session's own start time wins; the clock only fills in when the session reports
            // none.
            _callStartedAt = snapshot.StartedAt ?? Now;
            // Line offsets are measured from the new start, so the old call's stamps go.
            _stamps.Clear();
            EndAskedBy = null;
        }

        // A running call whose start the session now reports differently.
        var restarted = !started && snapshot.IsActive
                        && snapshot.StartedAt is { } startedAt && startedAt != _callStartedAt;
        // Only the start moves; lines already stamped keep the offsets they were given.
        if (restarted) _callStartedAt = snapshot.StartedAt;

        // CodingMode is compared by value, so a changed ask count or layer also refreshes the
        // panel.
        if (started || previous.CodingMode != snapshot.CodingMode) RefreshCoding();

        // Translation coming on closes the keyboard directly rather than through DoneTyping, so
        // the mic state the composer saved is not put back.
        if (snapshot.Translation is not null && previous.Translation is null && IsComposing)
        {
            _compose = ComposerMute.Closed;
            RaiseComposer();
        }

        // The transcript goes first. It creates the job and task cards and settles the pinned and
        // notes entries that the raises below read.
        SyncTranscript(snapshot.Transcript);
        SyncInterims();
        SyncMcpApprovals(snapshot.McpApprovals);

        Raise(nameof(Snapshot));
        Raise(nameof(Status));
        Raise(nameof(StatusLabel));
        Raise(nameof(DesktopModeOn));
        Raise(nameof(DesktopModeHere));
        Raise(nameof(DesktopModeTurningOff));
        Raise(nameof(DesktopModeTip));
        Raise(nameof(DesktopModeTitle));
        Raise(nameof(DesktopModePlace));
        Raise(nameof(DesktopModeTurnOffText));
        Raise(nameof(DesktopModeTurnOffName));
        Raise(nameof(Notice));
        Raise(nameof(HasNotice));
        Raise(nameof(IslandNotice));
        Raise(nameof(ShowsSwitchMic));
        Raise(nameof(CaptureLine));
        Raise(nameof(HasCaptureLine));
        Raise(nameof(CapturePaused));
        Raise(nameof(CaptureMode));
        Raise(nameof(CapturePlace));
        StopCaptureCommand.RaiseCanExecuteChanged();
        Raise(nameof(ShowsError));
        RaiseDesktop();
        TurnOffDesktopModeCommand.RaiseCanExecuteChanged();
        Raise(nameof(ModePills));
        Raise(nameof(TranslateModeOn));
        Raise(nameof(TranslatePillShown));
        Raise(nameof(TranslatePlace));
        Raise(nameof(TranslateTip));
        Raise(nameof(TranslateTitle));
        Raise(nameof(TranslationCaptionsShown));
        Raise(nameof(HasTranslationCaption));
        Raise(nameof(TranslationCaptionsEmpty));
        Raise(nameof(TranslationCaption));
        Raise(nameof(TranslationCaptionHeard));
        Raise(nameof(TranslationCaptionLanguage));
        Raise(nameof(TranslationCaptionsEmptyText));
        StopTranslatingCommand.RaiseCanExecuteChanged();
        Raise(nameof(CanRepeatTranslation));
        RepeatTranslationCommand.RaiseCanExecuteChanged();
        Raise(nameof(CanActOnTranslateLines));
        SayLineAgainCommand.RaiseCanExecuteChanged();
        TranslateLineOtherWayCommand.RaiseCanExecuteChanged();
        SayLineClearerCommand.RaiseCanExecuteChanged();
        TranslatePicker.Refresh();
        RaiseComposerTools();
        Raise(nameof(ShowsTyping));
        // The host may withdraw typing while the composer is open. DoneTyping then closes the
        // composer and restores the mic.
        if (IsComposing && !TypingOn()) DoneTyping();
        Raise(nameof(DesktopPillShown));
        Raise(nameof(CodingModeShown));
        Raise(nameof(DictationPillShown));
        Raise(nameof(TalkPillShown));
        ReflectModeHint();
        Raise(nameof(CodingDetailUnderPill));
        Raise(nameof(CodingModeTurningOff));
        Raise(nameof(CodingModeTurnOffText));
        Raise(nameof(CodingModeTurnOffName));
        TurnOffCodingModeCommand.RaiseCanExecuteChanged();
        ReflectCodingGuide();
        Raise(nameof(IdentityHelpText));
        Raise(nameof(DotTone));
        Raise(nameof(WordInWaveBand));
        Raise(nameof(IsListeningTone));
        Raise(nameof(Phase));
        Raise(nameof(IsActive));
        Raise(nameof(IsListening));
        Raise(nameof(IsAgentSpeaking));
        Raise(nameof(IsMuted));
        Raise(nameof(MicTip));
        Raise(nameof(IsPlayingClip));
        Raise(nameof(Amplitude));
        Raise(nameof(StatusLine));
        Raise(nameof(IsLocal));
        Raise(nameof(IsAwaitingReply));
        Raise(nameof(StatusLineState));
        Raise(nameof(StatusIsLive));
        Raise(nameof(StatusIsError));
        RaiseStatusLinks();
        NoteRuntimeMissed();
        Raise(nameof(OrbActivity));
        Raise(nameof(OrbLevel));
        if (started || restarted) Raise(nameof(CallStartedAt));
        Raise(nameof(NotesModeOn));
        Raise(nameof(Title));
        Raise(nameof(NotesStatus));
        Raise(nameof(NotesSpokenStatus));
        Raise(nameof(NotesRecording));
        Raise(nameof(NotesDetail));
        Raise(nameof(HasNotesDetail));
        Raise(nameof(NotesIcon));
        Raise(nameof(NotesWhere));
        Raise(nameof(NotesRunsOn));
        Raise(nameof(HasNotesRunsOn));
        Raise(nameof(NotesRunsOnHint));
        Raise("HasNotesRunsOn");
        Raise(nameof(ErrorMessage));
        Raise(nameof(HasError));
        Raise(nameof(InterimUserText));
        Raise(nameof(HasInterimUserText));
        Raise(nameof(StreamingAgentText));
        Raise(nameof(HasStreamingAgentText));
        Raise(nameof(InterimEntry));
        Raise(nameof(StreamingEntry));
        Raise(nameof(IsGuest));
        Raise(nameof(DesktopLinked));
        Raise(nameof(HasTranscript));
        InterruptCommand.RaiseCanExecuteChanged();
        RaiseControls();

        // Only a snapshot that carries desktop state overrides the linked flag; otherwise the
        // value from SetDesktopLinked stands.
        if (_desktopLinked != snapshot.Desktop?.Linked && snapshot.Desktop is { } desktop)
        {
            _desktopLinked = desktop.Linked;
            RaiseDesktop();
        }

        // Fires on the edge into Live, not on every live snapshot, so each deferred request is
        // sent once. The prompt goes first, then dictation, desktop and coding.
        if (snapshot.Phase == CallPhase.Live && previous.Phase != CallPhase.Live)
        {
            // What was asked for before the call went live is done now.
            if (_seedPrompt is { } prompt)
            {
                _seedPrompt = null;
                _session.SendText(prompt);
            }
            if (_toggleDictationOnLive)
            {
                _toggleDictationOnLive = false;
                _session.ToggleDictation();
            }
            if (_desktopModeOnLive)
            {
                _desktopModeOnLive = false;
                _session.TurnOnDesktopMode();
            }
            if (_codingModeOnLive)
            {
                _codingModeOnLive = false;
                _session.TurnOnCodingMode();
            }
        }
        else if (snapshot.Phase == CallPhase.Ended)
        {
            // An ended call drops every request held for a call that will not go live, and closes
            // the modes picker.
            _seedPrompt = null;
            _startMode = null;
            _startTranslating = null;
            _toggleDictationOnLive = false;
            _desktopModeOnLive = false;
            _codingModeOnLive = false;
            ModesPicker.IsOpen = false;
        }

        // Ended is raised once, on the edge into Ended. It is not raised for a failed call held on
        // screen with its error.
        if (previous.Phase != CallPhase.Ended && snapshot.Phase == CallPhase.Ended
            && !HoldsFailedCall(previous, snapshot))
            AnnounceEnded();
    }

    private static DateTimeOffset Now => ScreensStill.Clock.GetUtcNow();

    private void AnnounceEnded()
    {
        _endAnnouncements++;
        Ended?.Invoke();
    }

    private void SyncTranscript(IReadOnlyList<TranscriptEntry> incoming)
    {
        // Counted before WithCard runs, so a job card created by this snapshot gets its pending
        // approval at once below.
        var jobsBefore = _jobs.Count;
        // Cards are swapped in before stamping, so the stamped entries carry the live view models.
        var entries = incoming.Select(WithCard).Select(Stamped).ToArray();
        // The pinned entry is taken from the whole list. The full transcript keeps it, while Rows
        // leave it out along with hidden and held-above entries.
        var pinned = TranscriptCards.Pinned(entries);
        Reconcile(Transcript, entries);
        IslandCards.Observe(Transcript);

        var ordered = InDisplayOrder(entries);
        // The last held-above entry is the notes block.
        var notes = entries.LastOrDefault(TranscriptCards.HeldAbove);
        Reconcile(Rows, ordered
            .Where(entry => !ReferenceEquals(entry, pinned)
                            && !TranscriptCards.IsHidden(entry)
                            && !TranscriptCards.HeldAbove(entry))
            .ToArray());

        if (_notes != notes)
        {
            var had = _notes is not null;
            _notes = notes;
            Raise(nameof(NotesEntry));
            if (had != (notes is not null)) Raise(nameof(HasNotesEntry));
        }

        // Replaced only when both the reference and the value differ, so an equal entry under a
        // new reference keeps the old one and raises nothing.
        if (!ReferenceEquals(_pinned, pinned) && _pinned != pinned)
        {
            _pinned = pinned;
            Raise(nameof(PinnedEntry));
            Raise(nameof(HasPinned));
            Raise(nameof(HasCallCards));
        }

        if (_jobs.Count != jobsBefore) ReflectApprovals();

        var formIds = entries.Select(entry => entry.FormId).OfType<string>();
        // Ticket-form cards whose form has left the transcript are disposed and forgotten. Job and
        // task view models follow the same rule below.
        foreach (var formId in _cards.Keys.Except(formIds).ToList())
        {
            _cards[formId].Dispose();
            _cards.Remove(formId);
        }

        var jobIds = entries.Select(entry => entry.Payload).OfType<JobLineViewModel>()
            .Select(job => job.JobId).ToHashSet(StringComparer.Ordinal);
        foreach (var id in _jobs.Keys.Where(id => !jobIds.Contains(id)).ToList()) _jobs.Remove(id);

        var taskIds = entries.Select(entry => entry.Payload).OfType<DesktopTaskLineViewModel>()
            .Select(task => task.CallId).ToHashSet(StringComparer.Ordinal);
        foreach (var id in _tasks.Keys.Where(id => !taskIds.Contains(id)).ToList()) _tasks.Remove(id);
    }

    private void SyncMcpApprovals(IReadOnlyList<McpActionApprovalCard> cards)
    {
        var had = HasMcpApprovals;
        var ids = cards.Select(card => card.Id).ToHashSet(StringComparer.Ordinal);
        for (var i = McpApprovals.Count - 1; i >= 0; i--)
        {
            if (!ids.Contains(McpApprovals[i].Id)) McpApprovals.RemoveAt(i);
        }

        foreach (var card in cards)
        {
            // Existing cards are updated in place so their state survives; new ones are added at
            // the end.
            var shown = McpApprovals.FirstOrDefault(item => item.Id == card.Id);
            if (shown is not null) shown.Update(card);
            else McpApprovals.Add(new McpActionApprovalCardViewModel(card, _session.DecideMcpAction, null, null));
        }

        if (had == HasMcpApprovals) return;
        Raise(nameof(HasMcpApprovals));
        Raise(nameof(HasCallCards));
    }

    // Each line keeps the time it first arrived at, measured from the call's start.
    private TranscriptEntry Stamped(TranscriptEntry entry)
    {
        // Before the call's start is known, entries are left unstamped.
        if (_callStartedAt is not { } since) return entry;

        if (!_stamps.TryGetValue(entry.Id, out var at)) _stamps[entry.Id] = at = Now - since;
        return entry with { At = at };
    }

    // Lines keep the order they first appeared in; a card that settles moves
    // to the end, where it finished.
    private TranscriptEntry[] InDisplayOrder(TranscriptEntry[] entries)
    {
        var byId = new Dictionary<string, TranscriptEntry>(StringComparer.Ordinal);
        foreach (var entry in entries) byId.TryAdd(entry.Id, entry);
        // Duplicate ids leave the order as given, since the dictionary would collapse them.
        if (byId.Count != entries.Length) return entries;

        // Ids that left the transcript leave both the order and the active set.
        _order.RemoveAll(id => !byId.ContainsKey(id));
        _activeCards.RemoveWhere(id => !byId.ContainsKey(id));

        var known = _order.ToHashSet(StringComparer.Ordinal);
        foreach (var entry in entries)
        {
            if (known.Add(entry.Id)) _order.Add(entry.Id);
        }

        foreach (var entry in entries)
        {
            // Only a card seen active and then settled moves; one that arrives already settled
            // keeps its first place. For example, [a, card, b] with card settling becomes [a, b,
            // card].
            if (!TranscriptCards.Settles(entry)) continue;

            if (TranscriptCards.IsActive(entry))
            {
                _activeCards.Add(entry.Id);
            }
            else if (_activeCards.Remove(entry.Id))
            {
                _order.Remove(entry.Id);
                _order.Add(entry.Id);
            }
        }

        return _order.Select(id => byId[id]).ToArray();
    }

    private static void Reconcile(ObservableCollection<TranscriptEntry> target, IReadOnlyList<TranscriptEntry> entries)
    {
        // Uses moves and in-place replacements rather than a rebuild, so rows keep their views and
        // only changed ones notify.
        var wanted = new HashSet<string>(entries.Select(entry => entry.Id), StringComparer.Ordinal);
        for (var i = target.Count - 1; i >= 0; i--)
        {
            if (!wanted.Contains(target[i].Id)) target.RemoveAt(i);
        }

        for (var index = 0; index < entries.Count; index++)
        {
            var entry = entries[index];
            if (index < target.Count && target[index].Id == entry.Id)
            {
                // Compared by value, so an unchanged entry does not raise a replace.
                if (target[index] != entry) target[index] = entry;
                continue;
            }

            var at = -1;
            // Searched only after the current index, because positions before it are already
            // settled.
            for (var j = index + 1; j < target.Count; j++)
            {
                if (target[j].Id != entry.Id) continue;
                at = j;
                break;
            }

            if (at < 0)
            {
                target.Insert(index, entry);
                continue;
            }

            target.Move(at, index);
            if (target[index] != entry) target[index] = entry;
        }

        while (target.Count > entries.Count) target.RemoveAt(target.Count - 1);
    }

    // Swaps a line's raw payload for the view model that draws it, kept
    // across snapshots so its state survives.
    private TranscriptEntry WithCard(TranscriptEntry entry)
    {
        // Payload view models are kept by job id and by call id across snapshots, and updated in
        // place.
        switch (entry.Payload)
        {
            case JobCardRef job:
                if (_jobs.TryGetValue(job.JobId, out var line)) line.Update(job);
                else _jobs[job.JobId] = line = new JobLineViewModel(job, _liveJob);
                return entry with { Payload = line };

            case DesktopTaskFrame frame:
                if (_tasks.TryGetValue(frame.CallId, out var task)) task.Update(frame);
                else _tasks[frame.CallId] = task = new DesktopTaskLineViewModel(frame, _sheet);
                return entry with { Payload = task };
        }

        if (entry.FormId is not { } formId) return entry;

        if (!_cards.TryGetValue(formId, out var card))
        {
            var forms = _session.TicketForms;
            // Without a draft from the session the entry goes out without a card, and creation is
            // tried again on the next snapshot.
            if (forms?.Draft(formId) is not { } draft) return entry;

            card = new TicketFormCardViewModel(forms, draft.Card, _openLink, _ui);
            _cards[formId] = card;
        }
        return entry with { Card = card };
    }

    public event Action<OfflineCallScreen>? OfflineClosed;

    private OfflineCallScreen? _offlineScreen;

    public OfflineCallScreen? OfflineScreen => _offlineScreen;

    public bool ShowsOffline => _offlineScreen is not null && !IsActive;

    /// <summary>
    /// Retry is offered only after a reconnect that failed into Ended, and never over the offline
    /// screen.
    /// </summary>
    public bool OffersRetry => _snapshot.Phase == CallPhase.Ended && _snapshot.ReconnectFailed && !ShowsOffline;

    private RelayCommand? _retry;

    public RelayCommand RetryCommand =>
        _retry ??= new RelayCommand(() => _ = StartAsync(), () => OffersRetry);

    public string RetryLinkText => OffersRetry ? "Tap to try again" : "";

    public string RetryGap => OffersRetry ? "  " : "";

    /// <summary>Whether the offline screen is waiting on a yes or no the user can give here.</summary>
    public bool OffersOfflineConfirm => ShowsOffline && _offlineScreen!.Listens
        && _offlineSession is { Asking: true } && _offlineAnswer is not null;

    /// <summary>
    /// Created on first use; RaiseOffline touches these commands, which creates them.
    /// </summary>
    public RelayCommand OfflineConfirmCommand =>
        _offlineConfirm ??= new RelayCommand(() => _offlineAnswer?.Invoke(true), () => OffersOfflineConfirm);

    public RelayCommand OfflineCancelCommand =>
        _offlineCancel ??= new RelayCommand(() => _offlineAnswer?.Invoke(false), () => OffersOfflineConfirm);

    /// <summary>Whether the speech server at the configured address is one from before the update.</summary>
    public Func<bool>? SpeechServerNeedsRestart { get; set; }

    /// <summary>Stops and restarts that one server.</summary>
    public Action? RestartSpeechServer { get; set; }

    /// <summary>
    /// Whether the restart is offered. Only while the offline screen shows,
    /// and not at a yes or no or a model download.
    /// </summary>
    public bool OffersSpeechServerRestart => ShowsOffline && !OffersOfflineConfirm && !OffersModelDownload
        && RestartSpeechServer is not null && SpeechServerNeedsRestart?.Invoke() == true;

    public RelayCommand SpeechServerRestartCommand =>
        _restartSpeechServer ??= new RelayCommand(() => RestartSpeechServer?.Invoke(), () => OffersSpeechServerRestart);

    public string SpeechServerRestartLinkText => OffersSpeechServerRestart ? "Restart speech server" : "";

    public string SpeechServerRestartGap => OffersSpeechServerRestart ? "  " : "";

    /// <summary>
    /// Posted because the host may report the change from another thread.
    /// </summary>
    public void SpeechServerChanged() => _ui.Post(_ => RaiseStatusLinks(), null);

    /// <summary>What the button to download the offline speech model runs.</summary>
    public Action? DownloadOfflineModel { get; set; }

    /// <summary>Whether the download is on offer.</summary>
    public bool OffersModelDownload => !_demoLocked && ShowsOffline && _offlineScreen!.OffersModelDownload && DownloadOfflineModel is not null;

    public RelayCommand ModelDownloadCommand =>
        _downloadModel ??= new RelayCommand(() => DownloadOfflineModel?.Invoke(), () => OffersModelDownload);

    public string ModelDownloadLinkText => OffersModelDownload ? "Download the offline model" : "";

    public string ModelDownloadGap => OffersModelDownload ? "  " : "";

    public Func<string?>? SpeechServerDownloadLine { get; set; }

    /// <summary>Where the speech server's file download has got to, for the page to show under the offline screen.</summary>
    public string? SpeechServerPreparing => ShowsOffline ? SpeechServerDownloadLine?.Invoke() : null;

    public void SpeechServerDownloadChanged() => _ui.Post(_ => Raise(nameof(SpeechServerPreparing)), null);

    public void SetOfflineAnswer(Func<bool, bool>? answer)
    {
        _offlineAnswer = answer;
        RaiseOffline();
    }

    public void ShowOffline(OfflineCallScreen screen)
    {
        // The same screen again changes nothing.
        if (_offlineScreen == screen) return;

        // Only a move to the other mode counts as a new call. The same mode
        // again is something to go back to, not a call to throw away.
        var mode = _offlineScreen?.Mode;
        // Coming from no screen counts as another mode, so the first screen clears too.
        // ClearConversation still refuses while a call is active.
        var fresh = mode != screen.Mode;

        _offlineScreen = screen;
        if (fresh)
        {
            EndAskedBy = null;
            ClearConversation();
        }
        RaiseOffline();
    }

    public void SetOfflineSession(IslandOffline? session)
    {
        var turns = session?.Turns;
        // With no turns, the record of cleared turn numbers is dropped, so numbers reused by a new
        // session are shown.
        if (turns is null || turns.Count == 0) _codingCleared.Clear();
        // A cleared hearing line stays hidden only until the session stops hearing.
        if (session?.Hearing is null) _hearingCleared = false;

        // Only the screen that listens is allowed to change what the window
        // says back; until then the session is only kept.
        if (_offlineScreen is not { Listens: true })
        {
            _offlineSession = session;
            return;
        }

        if (session is null)
        {
            // Stopped is an ending the window knows about; a stray null is not.
            if (_offlineSession is { Listening: true }) CloseOffline(announce: true);
            return;
        }
        // The same session again raises nothing.
        if (_offlineSession == session) return;

        _offlineSession = session;
        RaiseOffline();
    }

    private IslandOffline? _offlineSession;
    private bool _wentLive;
    private string? _heldTitle;
    private Func<bool, bool>? _offlineAnswer;
    private RelayCommand? _offlineConfirm;
    private RelayCommand? _offlineCancel;
    private RelayCommand? _downloadModel;
    private RelayCommand? _restartSpeechServer;
    private bool _hearingCleared;

    // The status line while the offline screen holds the call: what the
    // session is doing, unless it only repeats the standing prompt.
    private string? OfflineLine
    {
        get
        {
            if (!ShowsOffline) return null;

            // The session's detail replaces the screen's line, unless it only repeats the standing
            // prompt.
            return _offlineScreen!.Listens && _offlineSession is { } session
                   && session.Detail != "Offline. Say a command, like scroll down, or say stop."
                ? session.Detail
                : _offlineScreen.Line;
        }
    }

    private CallLineState? OfflineLineState
    {
        get
        {
            if (!ShowsOffline) return null;

            // A listening screen with no session yet counts as listening. A stopped session, or a
            // screen that does not listen, shows as an error.
            return _offlineScreen!.Listens && (_offlineSession?.Listening ?? true)
                ? CallLineState.Offline
                : CallLineState.Error;
        }
    }

    private string? OfflineTitle =>
        ShowsOffline ? _offlineScreen!.Title
        : IsActive ? null
        : _heldTitle;

    // A call that failed before it ever went live (or whose reconnect failed)
    // stays on screen with its error rather than ending.
    private bool HoldsFailedCall(CallSnapshot previous, CallSnapshot ended)
    {
        // && binds tighter than ||. So a snapshot with no error, or a call that went live and did
        // not fail to reconnect, ends normally. Anything else is held, and the Translate title is
        // kept when the call was translating.
        if (ended.ErrorMessage is null || _wentLive && !ended.ReconnectFailed) return false;

        _heldTitle = previous.Translation is not null ? "Translate" : null;
        _callStartedAt = null;
        Raise(nameof(CallStartedAt));
        Raise(nameof(Title));
        return true;
    }

    private void TrackLive(CallSnapshot snapshot, bool started)
    {
        if (started)
        {
            // A new call starts as never live, so a failure before Live is held.
            _wentLive = false;
            _heldTitle = null;
        }
        if (snapshot.Phase == CallPhase.Live) _wentLive = true;
        if (started && _offlineScreen is not null) CloseOffline(announce: false);
    }

    public void CloseOfflineScreen() => CloseOffline(announce: false);

    private bool CloseOfflineForEnd()
    {
        if (_offlineScreen is null) return false;

        CloseOffline(announce: false);
        return true;
    }

    private void CloseOffline(bool announce)
    {
        var screen = _offlineScreen;
        if (screen is null) return;

        // The screen is cleared before the raises and the event, so handlers already see it gone.
        _offlineScreen = null;
        RaiseOffline();
        OfflineClosed?.Invoke(screen);
        if (announce) AnnounceEnded();
    }

    // While offline coding listens, its own turns are the transcript.
    private CallSnapshot WithCodingTalk(CallSnapshot snapshot)
    {
        // The overlay is only for offline coding that listens and has turns, and never goes over
        // an active call.
        if (snapshot.IsActive) return snapshot;
        if (_offlineScreen is not { Listens: true, Mode: CortexMode.Coding }) return snapshot;
        if (_offlineSession?.Turns is not { } turns) return snapshot;

        // The agent's streaming text is blanked. After a clear the hearing line stays empty until
        // a new one starts.
        return snapshot with
        {
            Transcript = CodingLines(turns),
            InterimUserText = _hearingCleared ? string.Empty : _offlineSession.Hearing ?? string.Empty,
            StreamingAgentText = string.Empty,
        };
    }

    private void ForgetCodingTalk()
    {
        // The turn numbers shown now are recorded, so the overlay keeps leaving them out.
        if (_offlineSession?.Turns is { } turns)
            _codingCleared.UnionWith(turns.Select(turn => turn.Number));
        _hearingCleared = _offlineSession?.Hearing is not null;
    }

    private TranscriptEntry[] CodingLines(IReadOnlyList<CodingTurn> turns) =>
        CodingLines(turns.Where(turn => !_codingCleared.Contains(turn.Number)));

    internal static TranscriptEntry[] CodingLines(IEnumerable<CodingTurn> turns)
    {
        var lines = new List<TranscriptEntry>();
        foreach (var turn in turns)
        {
            // Ids are built from the turn number, so rows stay in place across updates. Turn 4
            // becomes coding-4-asked and coding-4-answer.
            lines.Add(CodingLine($"coding-{turn.Number}-asked", TranscriptRole.User, turn.Asked,
                TranscriptRuns.Last(lines)));
            if (turn.Answer is { } answer)
                lines.Add(CodingLine($"coding-{turn.Number}-answer", TranscriptRole.Agent, answer,
                    TranscriptRuns.Last(lines)));
        }
        return lines.ToArray();
    }

    private static TranscriptEntry CodingLine(string id, TranscriptRole role, string text, TranscriptEntry? previous) =>
        new(id, role, TranscriptKind.Text, text)
        {
            ContinuesRun = TranscriptRuns.Continues(previous, role, TranscriptKind.Text),
        };

    private void ReflectCodingTalk()
    {
        // Re-applied while the offline coding screen shows, or while an overlay is still on the
        // current snapshot, so closing that screen takes the overlay off.
        if (_offlineScreen is { Mode: CortexMode.Coding } || !ReferenceEquals(_snapshot, _beneath))
            Apply(_beneath);
    }

    private void RaiseOffline()
    {
        ReflectCodingTalk();
        ReflectCodingGuide();
        Raise(nameof(OfflineScreen));
        Raise(nameof(ShowsOffline));
        Raise(nameof(Title));
        Raise(nameof(StatusLine));
        Raise(nameof(StatusLineState));
        Raise(nameof(StatusIsLive));
        Raise(nameof(StatusIsError));
        RaiseStatusLinks();
        ToggleComposeCommand.RaiseCanExecuteChanged();
        Raise(nameof(OffersOfflineConfirm));
        OfflineConfirmCommand.RaiseCanExecuteChanged();
        OfflineCancelCommand.RaiseCanExecuteChanged();
    }

    public bool PhotoAvailable =>
        _session.CanSendPhoto && IsActive && !TranslateModeOn && !ShowsOffline && !_demoLocked;

    private void RaiseComposerTools()
    {
        ToggleComposeCommand.RaiseCanExecuteChanged();
        SendCommand.RaiseCanExecuteChanged();
        Raise(nameof(PhotoAvailable));
        PhotoCommand.RaiseCanExecuteChanged();
    }

    public Task<CallPhotoOutcome> SendPhotoAsync(ReadOnlyMemory<byte> jpeg)
    {
        // Checked again here, so a caller that skips the command gets Unavailable rather than a
        // send.
        if (!PhotoAvailable) return Task.FromResult(CallPhotoOutcome.Unavailable);

        return _session.SendPhotoAsync(jpeg,
            UploadImageNormalizer.GeneratedPhotoFilename(DateTimeOffset.Now, null), default);
    }

    public Func<VoiceRuntimeCallOffer>? VoiceRuntimeOffer { get; set; }

    public Action? StartVoiceRuntime { get; set; }

    public Action? SetUpVoiceRuntime { get; set; }

    public event Action? VoiceRuntimeMissed;

    private RelayCommand? _voiceRuntime;
    private bool _missedRuntime;

    /// <summary>
    /// The offer depends on this exact error text from the session; any other wording offers
    /// nothing.
    /// </summary>
    private bool FoundNoRuntime => !IsActive && !ShowsOffline
        && _snapshot.ErrorMessage == "The voice runtime on this PC isn't running. Start it, then call again.";

    public VoiceRuntimeCallOffer RuntimeOffer
    {
        get
        {
            if (!FoundNoRuntime) return VoiceRuntimeCallOffer.None;

            var offer = VoiceRuntimeOffer?.Invoke();
            if (offer is null) return VoiceRuntimeCallOffer.None;
            // Set up is only offered when there is a handler for it.
            if (offer == VoiceRuntimeCallOffer.SetUp && SetUpVoiceRuntime is null) return VoiceRuntimeCallOffer.None;
            return offer.Value;
        }
    }

    public bool OffersVoiceRuntime =>
        RuntimeOffer is VoiceRuntimeCallOffer.Start or VoiceRuntimeCallOffer.SetUp or VoiceRuntimeCallOffer.CallAgain;

    public RelayCommand VoiceRuntimeCommand =>
        _voiceRuntime ??= new RelayCommand(ActOnVoiceRuntime, () => OffersVoiceRuntime);

    public string VoiceRuntimeLinkText => RuntimeOffer switch
    {
        VoiceRuntimeCallOffer.Start => "Start the voice runtime",
        VoiceRuntimeCallOffer.SetUp => "Set up the voice runtime",
        VoiceRuntimeCallOffer.CallAgain => "Call again",
        _ => "",
    };

    /// <summary>
    /// Starting shows no link, only the gap with its progress words.
    /// </summary>
    public string VoiceRuntimeGap => RuntimeOffer switch
    {
        VoiceRuntimeCallOffer.None => "",
        VoiceRuntimeCallOffer.Starting => "  Starting it now…",
        _ => "  ",
    };

    public void VoiceRuntimeChanged() => _ui.Post(_ => RaiseVoiceRuntime(), null);

    private void ActOnVoiceRuntime()
    {
        switch (RuntimeOffer)
        {
            case VoiceRuntimeCallOffer.Start:
                StartVoiceRuntime?.Invoke();
                break;
            case VoiceRuntimeCallOffer.SetUp:
                SetUpVoiceRuntime?.Invoke();
                break;
            case VoiceRuntimeCallOffer.CallAgain:
                _ = StartAsync();
                break;
        }
        // Raised after acting, since the offer may have moved.
        RaiseVoiceRuntime();
    }

    private void NoteRuntimeMissed()
    {
        var missed = FoundNoRuntime;
        // Raised once per miss, on the edge into it.
        if (missed && !_missedRuntime) VoiceRuntimeMissed?.Invoke();
        _missedRuntime = missed;
    }

    private void RaiseVoiceRuntime()
    {
        Raise(nameof(RuntimeOffer));
        Raise(nameof(OffersVoiceRuntime));
        Raise(nameof(VoiceRuntimeLinkText));
        Raise(nameof(VoiceRuntimeGap));
        VoiceRuntimeCommand.RaiseCanExecuteChanged();
    }
}
