using System.Windows.Input;
using Cortex.Core.Desktop.Offline;
using Cortex.Core.Desktop.Offline.LocalSpeech;
using Cortex.Core.Voice;
using Cortex.Core.Features.Privacy;
using Cortex.Core.Sessions.Notetake;
using Cortex.App.DemoMode;
using Cortex.App.Pages.Personalize;
using Cortex.App.Shared;
using Tone = Cortex.App.Shared.Tone;

namespace Cortex.App.Settings;

/// The Offline section of the settings. It holds the work-offline switch and a readiness
/// line with its one action. It also holds the model, voice and speech-server rows,
/// meeting uploads and the parts that run on this PC. Settings, sign-in, the environment
/// and the checks are all injectable.
[System.Runtime.Versioning.SupportedOSPlatform("windows")]
public sealed class OfflineSettingsViewModel : Pages.Personalize.PersonalizeViewModel
{
    static readonly TimeSpan TickEvery = TimeSpan.FromSeconds(30);

    readonly Func<IDesktopControlSettings> source;
    readonly OfflineSpeechCheck speech;
    readonly IUserSettings userSettings;
    readonly IOfflineVoiceCatalog voices;
    readonly Func<string> translatesInto;
    readonly Action<string> openUri;
    readonly LocalMeetingUploadChoice meetingUploads;
    readonly Func<string> signedInAs;
    readonly Action uploadMeetings;
    readonly Action openDesktopControl;
    readonly bool developer;
    readonly Action speechServerChanged;
    readonly Func<string, string> environment;
    readonly WindowForward windowForward;
    readonly Func<CancellationToken, Task<LocalAgentCheckResult>> checkTalk;
    readonly OfflineCodingHost coding;
    LocalAgentCheckResult talkCheck;
    bool checkingTalk;
    Timer ticks;
    IDesktopControlSettings subscribed;
    OfflineReadiness readiness; // Cleared on every refresh and whenever the bundle
                                // changes, then rebuilt on the next read.
    string speechServer;
    bool quietCheck; // The check a window-forward or a server answering has started,
                     // asking after whatever the page already knows.

    public DemoModeSettingsViewModel DemoMode { get; init; }

    /// Null when the demo has no booth of its own.
    public PhotoBoothEventSettingsViewModel PhotoBoothEvent { get; init; }

    public bool ShowsPhotoBoothEvent => PhotoBoothEvent is not null;

    public OfflineSettingsViewModel(
        Func<IDesktopControlSettings> settings,
        Action<Action> marshal = null,
        Func<Task<LocalSpeechPaths>> probe = null,
        IUserSettings userSettings = null,
        IOfflineVoiceCatalog voices = null,
        Func<string> translatesInto = null,
        Action<string> openUri = null,
        OfflineModelViewModel model = null,
        LocalMeetingUploadChoice meetingUploads = null,
        Func<string> signedInAs = null,
        Action uploadMeetings = null,
        Action openDesktopControl = null,
        bool developer = false,
        TimeSpan? checkTimeout = null,
        Func<string, string> environment = null,
        // Asked after a new speech server address has been saved.
        Action speechServerChanged = null,
        // Asked when the app comes forward again: whatever is installed, or an
        // account, may have changed the answer while the window was away.
        WindowForward windowForward = null,
        Func<CancellationToken, Task<LocalAgentCheckResult>> checkTalk = null,
        OfflineCodingHost coding = null,
        SpeechServerSetupViewModel serverSetup = null,
        VoiceRuntimeViewModel runtime = null)
        : base(marshal)
    {
        Runtime = runtime;
        this.checkTalk = checkTalk;
        this.coding = coding;
        // Does nothing when there is no Model.
        ModelPartCommand = new RelayCommand(() => Model?.ActionCommand.Execute(null));
        ServerSetup = serverSetup;
        if (serverSetup is not null)
        {
            // Goes through the SpeechServer setter, so clearing also removes the stored key and
            // re-checks.
            serverSetup.ClearAddress = () => SpeechServer = "";
        }
        this.environment = environment ?? Environment.GetEnvironmentVariable;
        // Read once, when the page is built.
        SpeechServerOverride = OverrideOf(this.environment);
        this.speechServerChanged = speechServerChanged;
        this.windowForward = windowForward;
        source = settings;
        this.meetingUploads = meetingUploads;
        this.signedInAs = signedInAs;
        this.uploadMeetings = uploadMeetings;
        Model = model;
        this.voices = voices;
        this.translatesInto = translatesInto;
        this.openUri = openUri;
        this.openDesktopControl = openDesktopControl;
        this.developer = developer;
        // The lambda reads Settings at each run, so a probe-less check always asks whichever
        // settings source() returns at that moment. Answers come back through OnStoreChanged.
        speech = new(() => (probe ?? Settings.CheckLocalSpeechAsync)(), OnStoreChanged, checkTimeout);
        this.userSettings = userSettings;
        // An unset key shows as an empty box.
        speechServer = userSettings?.Get("offline.serverUrl") ?? "";
        AddVoiceCommand = new RelayCommand(() => openUri?.Invoke(OfflineVoiceText.SpeechSettingsUri));
        ActionCommand = new RelayCommand(Act);
        TurnOffTestServerCommand = new RelayCommand(TurnOffTestServer);
        TurnOffTalkOnlineCommand = new RelayCommand(TurnOffTalkOnline);
    }

    IDesktopControlSettings Settings => source();

    public string Title => "Offline";
    public string SwitchLabel => "Work offline";

    public string SwitchHint =>
        ShowsRuntime || ShowsRuntimeCheck || coding is not null
            ? "Speech, voice and the model run on this PC, with no internet, and the assistant can open and arrange your apps when you ask."
            : "The assistant works on this computer, with no internet. Commands and dictation only, no conversation.";

    public bool WorkOffline
    {
        get => Settings.WorkOffline;
        set
        {
            // The guard means an unchanged value doesn't trigger a full refresh.
            if (Settings.WorkOffline == value)
            {
                return;
            }

            Settings.WorkOffline = value;
            Refresh();
        }
    }

    /// The picked model, its row and its actions.
    public OfflineModelViewModel Model { get; }

    /// <summary>
    /// Built lazily and cached. Refresh and OnBundleChanged null it, so anything that changes the
    /// inputs must clear it, or the stale line stays.
    /// </summary>
    public OfflineReadiness Readiness => readiness ??= Bundled(OfflineReadiness.Decide(Settings.WorkOffline, Settings.DesktopControlEnabled, speech.Paths, OfflineModelSnapshot.From(Model?.Row)));

    /// The booth's package, for a build that offers it for download. Null
    /// where there's no booth to carry.
    public PhotoBoothOfflineBundle PhotoBoothBundle { get; init; }

    public bool ShowsIncludeBooth => PhotoBoothBundle is { Offered: true };
    public string IncludeBoothLabel => "Include vision support";

    public bool IncludeBooth
    {
        get => PhotoBoothBundle?.Included ?? false;
        set
        {
            var bundle = PhotoBoothBundle;
            // Setting the value it already has, or having no bundle, changes nothing and skips the
            // refresh.
            if (bundle is null || value == bundle.Included)
            {
                return;
            }

            bundle.Included = value;

            // Chosen while offline, with their bytes missing: go and get them, rather
            // than waiting for the reachability flip or the next launch.
            if (value && Settings.WorkOffline && bundle.Offered)
            {
                bundle.Start();
            }

            Refresh();
        }
    }

    OfflineReadiness Bundled(OfflineReadiness alone)
    {
        var bundle = PhotoBoothBundle;
        if (bundle is null)
        {
            return alone;
        }

        var snapshot = OfflineModelSnapshot.From(Model?.Row);
        var download = bundle.Together(snapshot);
        if (download is not null)
        {
            // While the model and the booth download together, their combined download replaces
            // the readiness line. Percent is floored and a missing fraction counts as 0, so a
            // fraction of 0.237 shows 23.
            return new(
                OfflineReadinessKind.GettingReady,
                PhotoBoothOfflineBundle.GettingReady(download),
                OfflineReadinessAction.Cancel,
                "Cancel",
                Math.Floor((download.Fraction ?? 0) * 100),
                alone.Note);
        }

        if (alone.Kind == OfflineReadinessKind.NeedsModel &&
            snapshot is not null &&
            bundle is { Offered: true, Included: true })
        {
            // Only the line changes, naming the model's bytes plus what is left of the booth.
            // Kind, action and note stay those of the model alone.
            return alone with { Line = PhotoBoothOfflineBundle.Needs(snapshot.Bytes, bundle.Remaining) };
        }

        return alone;
    }

    public string ReadinessLine => Readiness.Line;
    public string ReadinessGlyph => Readiness.Glyph;
    public Tone ReadinessTone => Readiness.Tone;
    public string ReadinessNote => Readiness.Note;
    public bool HasReadinessNote => Readiness.HasNote;
    public bool ShowsProgress => Readiness.ShowsProgress;
    public double Percent => Readiness.Percent ?? 0;
    public string ActionLabel => Readiness.ActionLabel ?? "";

    /// <summary>
    /// Every action except None and OpenDesktopControl runs through the model, so it needs a Model.
    /// </summary>
    public bool HasAction =>
        Readiness.Action switch
        {
            OfflineReadinessAction.None => false,
            OfflineReadinessAction.OpenDesktopControl => openDesktopControl is not null,
            _ => Model is not null
        };

    /// Remove is the one kebab-class action, rendered quietly beside the progress bar.
    public bool HasQuietAction => HasAction && Readiness.Action == OfflineReadinessAction.Remove;

    public bool HasMainAction => HasAction && !HasQuietAction;

    public ICommand ActionCommand { get; }

    void Act()
    {
        switch (Readiness.Action)
        {
            case OfflineReadinessAction.None:
                return;
            case OfflineReadinessAction.OpenDesktopControl:
                openDesktopControl?.Invoke();
                return;
            case OfflineReadinessAction.Cancel:
                // Model and bundle at once both show Cancel; the bundle's cancel is
                // its own stop, the model's cancel happens where the model lives.
                if (PhotoBoothBundle is { } boothCancel)
                {
                    boothCancel.Cancel();
                    // The model's cancel is its own action command, so it runs only while the
                    // model is downloading. Run in any other phase, the command would do whatever
                    // that phase's action is.
                    if (OfflineModelSnapshot.From(Model?.Row)?.Phase == LocalModelPhase.Downloading)
                    {
                        Model?.ActionCommand.Execute(null);
                    }

                    return;
                }

                // With no booth bundle, Cancel falls through to the model's action command below.
                break;
            case OfflineReadinessAction.Download:
            case OfflineReadinessAction.Retry:
                // The booth's bytes ride along when "include" is on; the model's
                // own download keeps its progress and retry behaviour.
                if (PhotoBoothBundle is { Offered: true, Included: true } bundle)
                {
                    // Both downloads start together. Without an included booth, Download and Retry
                    // fall through to the model alone.
                    Model?.ActionCommand.Execute(null);
                    bundle.Start();
                    return;
                }

                break;
        }

        if (Model is null)
        {
            return;
        }

        Model.ActionCommand.Execute(null);
    }

    /// A quiet line offering to fetch a voice when none exists for the language
    /// replies are translated into; null when one does.
    public string VoiceHint
    {
        get
        {
            if (voices is not null &&
                translatesInto?.Invoke() is { } target &&
                OfflineVoicePicker.Pick(voices.Voices, target, null) is null)
            {
                return DesktopControlText.NoVoiceFor(OfflineLanguage.Name(target));
            }

            return null;
        }
    }

    public bool HasVoiceHint => VoiceHint is not null;
    public string AddVoiceLabel => "Add a voice";
    public bool CanAddVoice => HasVoiceHint && openUri is not null;
    public ICommand AddVoiceCommand { get; }

    public string ModelChoiceLabel => "Model";

    public string ModelInfo
    {
        get => "Picking a model downloads it once; after that it works without internet. Removing it frees the space.";
    }

    public bool ShowsModelChoice => Model is { IsVisible: true, ShowsChoice: true };

    /// Shown only when there is a signed-in account to store the choice for, and
    /// meetings upload only once the user has turned it on.
    public string MeetingUploadsHeader => "Meetings";
    public string MeetingUploadsLabel => "Upload meetings recorded offline";
    public string MeetingUploadsHint => "Once you're back online, each meeting goes to Notes in your account. Off keeps them only on this PC.";

    public bool ShowsMeetingUploads =>
        meetingUploads is not null && signedInAs?.Invoke() is not null;

    public bool UploadsMeetings
    {
        // No stored choice (null) counts as off, as does having no account.
        get => meetingUploads is not null && signedInAs?.Invoke() is { } account && meetingUploads.For(account) == true;
        set
        {
            // With no store or no signed-in account, or when the value hasn't changed, nothing is
            // written or raised.
            if (meetingUploads is null || signedInAs?.Invoke() is not { } account || UploadsMeetings == value)
            {
                return;
            }

            meetingUploads.Set(account, value);
            Raise(nameof(UploadsMeetings));
            if (value)
            {
                // Turning uploads on sends pending meetings right away rather than waiting for the
                // next trigger.
                uploadMeetings?.Invoke();
            }
        }
    }

    /// <summary>
    /// Hidden in developer builds and without settings.
    /// </summary>
    public bool ShowsTestServer => !developer && userSettings is not null && LocalVoiceAgent.IsOn(userSettings);
    public string TestServerNote => "Calls are set to use a test server on this computer.";
    public string TestServerOffLabel => "Turn off";
    public ICommand TurnOffTestServerCommand { get; }

    void TurnOffTestServer()
    {
        // Removes the stored value rather than writing false.
        userSettings?.Set("aiTools.offlineSpeechEnabled", null);
        Refresh();
    }

    public bool ShowsTalkOnline => !developer && userSettings is not null && CallAIConfiguration.From(userSettings).TalkOnThisPc;
    public string TalkOnlineNote => "Talk calls use the voice runtime on this PC even while you're online.";
    public ICommand TurnOffTalkOnlineCommand { get; }

    void TurnOffTalkOnline()
    {
        // Removes the stored value rather than writing false.
        userSettings?.Set("offline.talk_on_this_pc", null);
        Refresh();
    }

    public bool ShowsSpeechServer => userSettings is not null;
    public string SpeechServerLabel => "Speech server address";
    public string SpeechServerHint => "Where offline listening and speaking look first. Blank uses 127.0.0.1:8000.";
    public string SpeechServerPrompt => "http://127.0.0.1:8000";

    /// Saved in its parsed form; empty means nothing stored, so the default
    /// address decides. Setting it asks the speaking side afresh.
    public string SpeechServer
    {
        get => speechServer;
        set
        {
            // Null becomes an empty string, which the blank branch below then treats as clearing.
            speechServer = value ?? "";
            if (userSettings is null)
            {
                return;
            }

            // Blank or whitespace removes the key, so the default address is used; an address on this computer is
            // stored as the absolute URI that LocalServerAddress parsed, not as typed.
            if (LocalServerAddress.Save(userSettings, speechServer))
            {
                SpeechServerError = null;
            }
            else
            {
                // The address is kept as typed for another try, like any other
                // refused value.
                SpeechServerError = "Use a server on this computer, such as http://127.0.0.1:8000.";
                // A refused address leaves the stored value as it was and starts no check. Only
                // the error and bindings update.
                RaiseAll();
                return;
            }

            // Cleared before re-checking, so the status shows "checking" for the new address
            // instead of keeping the old answer.
            quietCheck = false;
            // Not awaited. The answer arrives later through the callback given to the check.
            speech.AgainAsync();
            Refresh();
            speechServerChanged?.Invoke();
        }
    }

    public string SpeechServerError { get; private set; }
    public bool HasSpeechServerError => SpeechServerError is not null;

    /// Whether the speech server on this PC is answering. Null without settings or
    /// while the typed address is refused.
    public string SpeechServerStatus
    {
        get
        {
            if (!ShowsSpeechServer || HasSpeechServerError)
            {
                return null;
            }

            // The host shown comes from the settings that the environment and the stored address
            // resolve to. It can differ from what is in the box, for example when a CORTEX_LOCAL_*
            // variable is set.
            var host = LocalSpeechSettings
                .FromEnvironment(environment, userSettings.Get("offline.serverUrl"))
                .Url.Authority;
            if (AskingAfresh || speech.Paths is not { } paths)
            {
                return PersonalizeText.SpeechServerChecking(host);
            }

            return Answers(paths)
                ? PersonalizeText.SpeechServerFound(host)
                : PersonalizeText.SpeechServerMissing(host);
        }
    }

    /// <summary>
    /// With ServerSetup present, that part narrates the server, so this line stays hidden.
    /// </summary>
    public bool HasSpeechServerStatus => SpeechServerStatus is not null && ServerSetup is null;

    /// A warning only once an answer says the server isn't there.
    public Tone SpeechServerTone =>
        !AskingAfresh && speech.Paths is { } paths && !Answers(paths)
            ? Tone.Warning
            : Tone.Secondary;

    /// A check the person asked for is running; quiet checks keep the last answer showing.
    bool AskingAfresh => speech.IsRunning && !quietCheck;

    /// <summary>
    /// ServerAnswers wins when it is known. When it is null, hearing alone counts as answering.
    /// </summary>
    static bool Answers(LocalSpeechPaths paths) => paths.ServerAnswers ?? paths.ServerHears;

    /// Named only when a CORTEX_LOCAL_* variable is set, since that decides
    /// what the pages ask before anything is typed. Null when nothing is set.
    public string SpeechServerOverride { get; }

    public bool HasSpeechServerOverride => SpeechServerOverride is not null;

    /// Null when no CORTEX_LOCAL_* variable is set. A speaking endpoint is named
    /// only when it parses.
    static string OverrideOf(Func<string, string> environment)
    {
        var lines = new List<string>();
        // Listening is named when the value is non-blank after trimming. Speaking is named only
        // when LocalVoiceConfig accepts it, and is shown trimmed.
        if (environment("CORTEX_LOCAL_STT_URL")?.Trim() is { Length: > 0 } listening)
        {
            lines.Add(PersonalizeText.SpeechServerListeningSetBy("CORTEX_LOCAL_STT_URL", listening));
        }

        if (environment("CORTEX_LOCAL_TTS_URL") is { } speaking &&
            LocalVoiceConfig.TryParse(speaking, out _))
        {
            lines.Add(PersonalizeText.SpeechServerSpeakingSetBy(
                "CORTEX_LOCAL_TTS_URL", speaking.Trim()));
        }

        // One line per variable, joined with newlines.
        return lines.Count == 0 ? null : string.Join("\n", lines);
    }

    /// Asks again whether speech on this PC answers; the answer comes back
    /// through the store's change.
    public Task CheckLocalSpeechAsync() => CheckLocalSpeechAsync(quiet: false);

    void OnWindowForward()
    {
        // These calls are not awaited. Each check reports back on its own.
        CheckLocalSpeechAsync(quiet: true);
        CheckTalkAsync();
        RaiseModelPart();
        ServerSetup?.Recheck();
    }

    void OnServerAnswering()
    {
        // The speech server has just started answering.
        CheckLocalSpeechAsync(quiet: true);
    }

    Task CheckLocalSpeechAsync(bool quiet)
    {
        // A check already running is not restarted, and its quiet flag is kept even if this call
        // is not quiet.
        if (speech.IsRunning)
        {
            return Task.CompletedTask;
        }

        // A quiet check leaves the last answer showing until it comes back.
        quietCheck = quiet;
        // A file added since the page was read is a voice to speak with now,
        // without restarting the panel to find it.
        voices?.Refresh();
        return speech.RunAsync();
    }

    /// <summary>
    /// Any model property change re-reads the whole page.
    /// </summary>
    void OnModelChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e) => Refresh();

    /// The booth package's bytes arriving or leaving changes the readiness line,
    /// so the page re-reads on the UI thread.
    void OnBundleChanged() => Marshal(() =>
    {
        readiness = null;
        RaiseAll();
    });

    void Tick()
    {
        ServerSetup?.Tick();
        Runtime?.Tick();
    }

    protected override void Subscribe()
    {
        // The instance subscribed to is kept, so Unsubscribe detaches from that same one even if
        // source() later returns another.
        subscribed = Settings;
        subscribed.Changed += OnStoreChanged;
        if (windowForward is not null)
        {
            windowForward.CameForward += OnWindowForward;
        }

        if (Model is not null)
        {
            Model.PropertyChanged += OnModelChanged;
            Model.Start();
        }

        CheckLocalSpeechAsync();
        // A Runtime does its own checking. Without one, the page asks checkTalk once here.
        if (Runtime is null)
        {
            CheckTalkAsync();
        }
        else
        {
            Runtime.Start();
        }

        VisionSupport?.Start();

        if (PhotoBoothBundle is { } photoBoothBundle)
        {
            photoBoothBundle.Changed += OnBundleChanged;
            photoBoothBundle.CheckAsync();
        }

        if (ServerSetup is not null)
        {
            ServerSetup.Answering += OnServerAnswering;
            ServerSetup.Start();
        }

        if (ServerSetup is not null || Runtime is not null)
        {
            // Created only when something needs ticking. The first tick comes 30 s after
            // subscribing, then every 30 s, on a thread-pool thread rather than the UI thread.
            ticks = new(_ => Tick(), null, TickEvery, TickEvery);
        }
    }

    protected override void Unsubscribe()
    {
        // The timer stops before the parts it ticks are disposed.
        ticks?.Dispose();
        ticks = null;
        Runtime?.Dispose();
        VisionSupport?.Dispose();
        if (PhotoBoothBundle is { } photoBoothBundle)
        {
            photoBoothBundle.Changed -= OnBundleChanged;
        }

        if (ServerSetup is not null)
        {
            ServerSetup.Answering -= OnServerAnswering;
            ServerSetup.Dispose();
        }

        if (subscribed is not null)
        {
            subscribed.Changed -= OnStoreChanged;
        }

        subscribed = null;
        if (windowForward is not null)
        {
            windowForward.CameForward -= OnWindowForward;
        }

        if (Model is null)
        {
            return;
        }

        Model.PropertyChanged -= OnModelChanged;
        Model.Dispose();
    }

    public override void Refresh()
    {
        // Cleared before raising, so bindings read a freshly built readiness.
        readiness = null;
        RaiseAll();
        ServerSetup?.Refresh();
        Runtime?.Refresh();
        VisionSupport?.Refresh();
    }

    /// The heading over the parts that run on this PC.
    public string OnThisPcHeader => "On this PC";

    public bool ShowsOnThisPc => ShowsServerSetup || ShowsRuntime || ShowsRuntimeCheck || ShowsModelPart || ShowsVisionSupport;

    public VisionSupportViewModel VisionSupport { get; init; }
    public bool ShowsVisionSupport => VisionSupport is not null;

    /// The speech server this app runs itself, narrating its own start-up — or
    /// null, in which case this page keeps its address box and status line.
    public SpeechServerSetupViewModel ServerSetup { get; }

    public bool ShowsServerSetup => ServerSetup is not null;

    /// The voice runtime on this PC, or null where this page can't start or stop it.
    public VoiceRuntimeViewModel Runtime { get; }

    public bool ShowsRuntime => Runtime is { IsOffered: true };

    /// The runtime without the ability to act on it: this page only reports whether
    /// it is working.
    public bool ShowsRuntimeCheck => Runtime is null && checkTalk is not null;

    public string RuntimeName => "Voice runtime";

    /// <summary>
    /// Arm order matters: null means no answer yet, and IsReady wins over any verdict.
    /// </summary>
    public OfflineCheckRow RuntimeCheck => talkCheck switch
    {
        null => OfflineCheckRow.Checking("Checking…"),
        { IsReady: true } => OfflineCheckRow.Ready("Ready"),
        { Verdict: LocalAgentVerdict.Starting } => OfflineCheckRow.Checking("Starting · loading its models"),
        { Verdict: LocalAgentVerdict.Unreachable } => OfflineCheckRow.Missing("Not running"),
        var check => OfflineCheckRow.Missing(VoiceRuntimeText.NotWorking(check.Verdict))
    };

    /// Also asked when the app comes forward, so the row follows a runtime that
    /// was started or stopped while the window was away.
    async Task CheckTalkAsync()
    {
        if (Runtime is { } runtime)
        {
            await runtime.Recheck().ConfigureAwait(false);
            return;
        }

        // Without checkTalk, nothing is checked and the row stays at "Checking…". The flag keeps
        // checks from overlapping.
        if (checkTalk is null || checkingTalk)
        {
            return;
        }

        checkingTalk = true;
        try
        {
            // CancellationToken.None means leaving the page doesn't stop a check that is already
            // running.
            talkCheck = await checkTalk(CancellationToken.None).ConfigureAwait(false);
        }
        catch (Exception)
        {
            // Any failure counts as Unreachable, which the row shows as "Not running".
            talkCheck = new(LocalAgentVerdict.Unreachable, "");
        }
        finally
        {
            checkingTalk = false;
        }

        // Because of ConfigureAwait(false), this may run off the UI thread.
        OnStoreChanged();
    }

    // The model's own row: ready, in progress, the way it failed, or simply not
    // installed — and the one command that moves it along.
    public bool ShowsModelPart => coding is not null;

    public string ModelName => "Offline model";
    public string ModelLine => ModelPart().Line;
    public Tone ModelTone => ModelPart().Tone;
    public string ModelGlyph => OfflinePartText.Glyph(ModelTone);
    public string ModelActionLabel => ModelPart().ActionLabel ?? "";
    public bool HasModelAction => ModelPart().ActionLabel is not null;

    public ICommand ModelPartCommand { get; }

    /// This page owns the model's action unless the readiness line already
    /// offers it (its own Download button).
    bool ReadinessOffersModel =>
        HasAction &&
        Readiness.Action is not (OfflineReadinessAction.None
            or OfflineReadinessAction.OpenDesktopControl);

    (string Line, Tone Tone, string ActionLabel) ModelPart()
    {
        var row = Model?.Row;
        // With no visible row, the coding host decides. A null host reads as "Not downloaded".
        if (row is not { IsVisible: true })
        {
            // Without a model row, the coding host says whether its model is there.
            return coding?.ModelReady() == true
                ? ("Ready", Tone.Success, null)
                : ("Not downloaded", Tone.Warning, null);
        }

        // An unsupported model gets no action, whatever its phase.
        if (!row.IsSupported)
        {
            return ("Not on this PC: there's no way to run it here", Tone.Secondary, null);
        }

        var (line, tone) = row.Phase switch
        {
            LocalModelPhase.Downloading => (DesktopControlText.ModelDownloading(row.Fraction), Tone.Secondary),
            LocalModelPhase.Verifying => ("Checking the download", Tone.Secondary),
            LocalModelPhase.Installed when row.Action == OfflineModelAction.RequiresRestart => ("Downloaded, turned off", Tone.Warning),
            LocalModelPhase.Installed => ("Ready", Tone.Success),
            LocalModelPhase.Canceled or LocalModelPhase.Failed => ("Couldn't download", Tone.Warning),
            _ => ("Not downloaded", Tone.Warning)
        };

        return (
            line,
            tone,
            row.Action is OfflineModelAction.Download or OfflineModelAction.RetryDownload or OfflineModelAction.RequiresRestart &&
            !ReadinessOffersModel
                ? row.ActionLabel
                : null);
    }

    void RaiseModelPart()
    {
        Raise(nameof(ModelLine));
        Raise(nameof(ModelTone));
        Raise(nameof(ModelGlyph));
        Raise(nameof(ModelActionLabel));
        Raise(nameof(HasModelAction));
    }
}
