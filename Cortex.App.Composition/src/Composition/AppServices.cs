/*
 * Composes the app's desktop services and derives on/off switches from feature flags, user
 * settings and running local model servers. Coding preview, side-by-side placement and the runtime
 * model are built on first use, so the coding engine only starts when something reads it. Local
 * meeting sessions are tracked in a shared concurrent set, which decides whether the meeting model
 * counts as loaded and whether a meeting is recording. Other members fire background work without
 * awaiting it, such as meeting upload sweeps, model resume and Windows ML refresh. It also records
 * desktop link changes and launch sources for analytics, and switches audio back to a saved device
 * when it becomes available again.
 */
using System.Collections.Concurrent;
using System.Diagnostics;
using System.Net.Http.Headers;
using System.Text.Json;
using Cortex.App.Coding;
using Cortex.App.LocalSpeech;
using Cortex.App.LocalStack.Adapters;
using Cortex.App.Modes.Tour;
using Cortex.App.Music;
using Cortex.App.Notetake;
using Cortex.App.Persistence;
using Cortex.App.Persistence.Features;
using Cortex.App.PushToTalk;
using Cortex.App.Shared.Audio;
using Cortex.App.Shell;
using Cortex.Core.Analytics;
using Cortex.Core.Auth;
using Cortex.Core.Calendars;
using Cortex.Core.Desktop;
using Cortex.Core.Desktop.BrowserAgent;
using Cortex.Core.Desktop.Capture;
using Cortex.Core.Desktop.Hands;
using Cortex.Core.Desktop.Link;
using Cortex.Core.Desktop.Method;
using Cortex.Core.Desktop.Music;
using Cortex.Core.Desktop.Offline;
using Cortex.Core.Desktop.Offline.Coding;
using Cortex.Core.Desktop.Offline.LocalSpeech;
using Cortex.Core.Desktop.Offline.Slides;
using Cortex.Core.Desktop.Offline.PhotoBooth;
using Cortex.Core.Desktop.Offline.VoiceRuntime;
using Cortex.Core.Desktop.Observer;
using Cortex.Core.Desktop.Relay;
using Cortex.Core.Desktop.Rung0;
using Cortex.Core.Desktop.Runner;
using Cortex.Core.Desktop.Vision;
using Cortex.Core.Features.CallHistory;
using Cortex.Core.Features.Notetake;
using Cortex.Core.Features.Privacy;
using Cortex.Core.Features.ReadAloud;
using Cortex.Core.Features.Uploads;
using Cortex.Core.Features.Vault;
using Cortex.Core.Features.VoiceStyle;
using Cortex.Core.Offline.Stt;
using Cortex.Core.Sessions.Notetake;
using Cortex.Core.Sessions.Translate;
using Cortex.Core.Features.Mcp;
using Cortex.Core.Flags;
using Cortex.Core.Audio;
using Cortex.Core.Audio.Devices;
using Cortex.Core.Config;
using Cortex.Core.Net;
using Cortex.Core.Notifications;
using Cortex.Core.Updates;
using Cortex.Core.Voice;
using Cortex.Core.Voice.ClientTools;
using Cortex.Core.WakeWord;
using Cortex.Windows.Audio;
using Cortex.Windows.Capture;
using Cortex.Windows.Hands;
using Cortex.Windows.Offline;
using Cortex.Windows.Offline.WindowsMl;
using Cortex.Windows.PhotoBooth;
using Cortex.Windows.Shell;
using Cortex.Windows.Storage;
using Cortex.Wire;
using Cortex.Wire.Analytics;
using Cortex.Windows.WakeWord;

namespace Cortex.App.Composition;

public sealed partial class AppServices : IAsyncDisposable
{
    /// <summary>
    /// Built on first read of its Value; CloseCodingArcade checks IsValueCreated first, so closing
    /// the arcade never builds the coding engine just to close it.
    /// </summary>
    private readonly Lazy<OfflineCoding> _coding;
    /// <summary>
    /// Created on first read of Beside; while it is null, CortexBesidePreview is false and
    /// PutCortexBack reports NothingMoved.
    /// </summary>
    private SideBySide? _sideBySide;
    /// <summary>
    /// Filled on first read of RuntimeLlm and kept after that.
    /// </summary>
    private RuntimeModel? _runtimeLlm;
    private readonly Action<string> _log;
    private readonly Func<CaptureImage, int, int, byte[]> _jpeg;
    private readonly HeapAnalytics _heap = new();
    /// <summary>
    /// Lets TrackLink tell a fresh link from a repeat report and report an unlink only after a link
    /// has been seen.
    /// </summary>
    bool _wasLinked;

    bool _updateFailed;

    /// <summary>
    /// Set by NoteLaunchSource and read once by TakeLaunchSource, which then resets it to "icon".
    /// </summary>
    string? _pendingLaunchSource;

    readonly LocalStackGatewayPipe browserAgentGateway = new();

    private volatile WasapiLoopbackSource? _meetingLoopback;

    IOfflineActions? _offlineActions;

    /// <summary>
    /// Coding readiness depends on the meeting-notes model server, which is the same server
    /// CreateCoding hands to the coding engine.
    /// </summary>
    public bool CodingModelReady => MeetingNotesServer.IsAvailable;

    public string CodingFolder => _coding.Value.Folder;

    public Func<nint>? CortexWindow { get; set; }

    /// <summary>
    /// The window handle is read inside the lambda, so CortexWindow only needs to be set when
    /// SideBySide asks for the handle, not when Beside is first read.
    /// </summary>
    SideBySide Beside =>
        _sideBySide ??= new SideBySide(() => CortexWindow!.Invoke());

    public bool CortexBesidePreview => _sideBySide?.CortexMoved == true;

    /// <summary>Put Cortex back on screen, over the preview.</summary>
    public SideBySideBack PutCortexBack() => _sideBySide?.PutBack() ?? SideBySideBack.NothingMoved;

    /// <summary>
    /// Reading _coding.Value here builds the coding engine if it does not exist yet, as do the
    /// other members that use Value.
    /// </summary>
    public void TurnCodingToGames() => _coding.Value.TurnToGames();

    public int ClearCodingStage() => _coding.Value.ClearGames();

    /// <summary>Shut the arcade preview window. <see cref="PreviewClosed.NoPreview"/> when no game has ever been
    /// shown.</summary>
    public PreviewClosed CloseCodingArcade() =>
        _coding.IsValueCreated ? _coding.Value.CloseGames() : PreviewClosed.NoPreview;

    private IOfflineCoder OfflineCoder => _coding.Value.Coder;

    /// <summary>
    /// When talks run on this PC the runtime model check is started but not awaited, so the preview
    /// opens without waiting for it.
    /// </summary>
    public void OpenCodingPreview()
    {
        if (TalksOnThisPc)
            RuntimeLlm.CheckAsync();
        _coding.Value.OpenPreview();
    }

    public void ShowCodingFolder() => _coding.Value.ShowFolder();

    public event Action<GameTurn>? GameTurned;

    public event Action<OfflineSessionState>? OfflineSessionChanged;

    /// <summary>
    /// Does nothing while the meeting-notes server is unavailable; otherwise runs on the thread
    /// pool, awaiting the runtime model check (when talks run on this PC) before warming games, so
    /// warming happens after the check.
    /// </summary>
    public void WarmCodingGames()
    {
        if (!CodingModelReady)
            return;
        _ = Task.Run(async () =>
        {
            if (TalksOnThisPc)
                await RuntimeLlm.CheckAsync().ConfigureAwait(false);
            _coding.Value.WarmGames();
        });
    }

    /// <summary>
    /// The direct agent URL is read from NextCallAI only once, on first use; the model keeps that
    /// URL from then on.
    /// </summary>
    private RuntimeModel RuntimeLlm => _runtimeLlm ??= new(Http, RuntimeModel.For(NextCallAI.DirectAgentUrl), log: _log);

    /// <summary>
    /// The inner OneCopyModelEngine chooses between the meeting-notes and local model servers using
    /// a test that is true while the local server runs or starts and no meeting model is loaded.
    /// The outer engine chooses between that and the runtime model by whether talks run on this PC.
    /// Previews open next to Cortex through Beside and Open.
    /// </summary>
    private OfflineCoding CreateCoding()
    {
        var coder = new OfflineCoding(
            OfflineCodingPaths.Under(AppContext.BaseDirectory, CortexPaths.Root),
            MeetingNotesServer,
            new OneCopyModelEngine(
                new OneCopyModelEngine(MeetingNotesServer, LocalModelServer,
                    // One copy of the model at a time.
                    () => (LocalModelServer.IsRunning || LocalModelServer.IsStarting) && !MeetingModelLoaded()),
                RuntimeLlm,
                () => TalksOnThisPc),
            new WindowsCodingHost(
                new PreviewBeside(new DesktopPreviewWindows(Beside), Open, _log),
                _log),
            _log);
        // Re-raises the coder's turns as this object's GameTurned, so subscribers never need a
        // reference to the coding engine.
        coder.GameTurned += turn => GameTurned?.Invoke(turn);
        return coder;
    }

    /// <summary>Open where the assistant asked.</summary>
    private static bool Open(CodingPreview preview) => preview.OwnWindow
        ? BrowserLauncher.OpenAsApp(preview.Address)
        : BrowserLauncher.Open(preview.Address);

    public event Action? DesktopControlChanged;

    public AppConfig Config { get; }
    public bool Quiet { get; }
    public HttpClient Http { get; }
    public BrowserAgentStore BrowserAgent { get; }
    public JsonSettingsStore Settings { get; }
    public TokenRefresher Tokens { get; }
    public ApiClient Api { get; }
    public AuthSession Auth { get; }
    public HostedUiSignIn HostedUi { get; }
    public EmailPasswordAuth EmailAuth { get; }
    public FeatureFlagStore Flags { get; }
    public WasapiAudioDevice Audio { get; }
    public AudioDeviceChoice AudioChoice { get; }
    public WindowsAudioEndpoints AudioEndpoints { get; }
    public AudioDevicePicker DevicePicker { get; }
    public WasapiLevelProbe LevelProbe { get; }
    public WasapiSpeakerTest SpeakerTest { get; }
    public SettingsKeyValueStore KeyValues { get; }
    public ServerSettingsStore Server { get; }

    public NotificationPreferences Notifications { get; }
    public SwitchingMicOwnership MicOwnership { get; }
    public WakePreRoll WakeAudio { get; }
    public MicArbiter Mic { get; }
    public SessionMinter Minter { get; }
    public SherpaKeywordSpotter Spotter { get; }
    public SherpaCommandRecognizer OfflineRecognizer { get; }
    public IOfflineSpeaker OfflineSpeaker { get; }

    public MeetingSpokenAnswers MeetingSpokenAnswers { get; }

    public IOfflineActions OfflineActions => _offlineActions ??= new OfflineFileActions(
        Path.Combine(CortexPaths.Root, "events"),
        Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments), "Cortex Notes"),
        path => Process.Start(new ProcessStartInfo(path) { UseShellExecute = true })?.Dispose(),
        _log);
    public WinRtVoiceCatalog OfflineVoices { get; }

    public LocalModelStore LocalModels { get; }

    public LlamaServer LocalModelServer { get; }
    public LlamaServer VisionModelServer { get; }

    public LlamaServer MeetingNotesServer { get; }

    public LocalMeetingStore LocalMeetings { get; }
    public LocalMeetingUploader LocalMeetingUploads { get; }
    public LocalMeetingUploadChoice LocalMeetingUploadChoices { get; }

    public event Action<LocalMeeting>? LocalMeetingNotesReady;

    public static readonly TimeSpan VisionRequestTimeout;
    readonly Timer localMeetingUploadTimer;
    static readonly TimeSpan LocalMeetingUploadFirst = TimeSpan.FromSeconds(45);
    static readonly TimeSpan LocalMeetingUploadEvery = TimeSpan.FromMinutes(2);
    static readonly TimeSpan MeetingNotesRequestTimeout = TimeSpan.FromMinutes(10);
    static readonly TimeSpan TourNotesRest = TimeSpan.FromSeconds(2);

    static readonly TimeSpan LocalMeetingFinalSilence = TimeSpan.FromMinutes(2);

    /// <summary>
    /// Used as a thread-safe set of open local meeting sessions; only its keys are read here.
    /// </summary>
    readonly ConcurrentDictionary<LocalMeetingSession, bool> openLocalMeetings = new();
    readonly ObserverHost _observerHost;

    int _micSwitches;

    static readonly TimeSpan AskInAddressBudget;
    OfflineAppCatalog? _offlineApps;
    readonly TranslatedCalls _translatedCalls;
    static readonly string? SelfApp;
    CaptureController? _capture;
    CallEngine? _callEngine;
    StartTranslationTool? _translateTool;

    const string PhotoBoothPidFile = "photo-booth-server.pid";
    const string PhotoBoothJudgePidFile = "photo-booth-judge.pid";
    LlamaServer? _photoBoothServer;
    PhotoBoothWall? _photoBoothWall;
    (Task<bool> Task, CancellationToken Token)? _photoBoothReadying;
    PhotoBoothLauncher? _photoBoothLauncher;
    int _photoBoothServerPid;
    volatile bool _photoBoothSpeculative;
    Task? _photoBoothPreload;
    int? _photoBoothPreloadedPort;
    PhotoBoothJudgeServer? _photoBoothJudge;
    HttpClient? _photoBoothJudgeHttp;
    PhotoBoothDownloads? _photoBoothDownloads;
    const long SpeculateTotalMb = 15000L;
    /// <summary>
    /// The booth's state is shared across threads; it has its own lock, separate from the footprint
    /// lock below, so holding one never blocks work guarded by the other.
    /// </summary>
    readonly object _photoBoothLock = new();
    HttpClient? _photoBoothHttp;
    const long BoothWantsMb = 6000L;
    readonly PhotoBoothRuntimeLend _runtimeLend;
    PhotoBoothBoost? _photoBoothBoost;
    volatile bool _boothRoomMade;
    CancellationTokenSource? _photoBoothKeep;
    IDisposable? _photoBoothKeepHold;
    const long KeptLowMb = 3000L;
    Task? _boothFootprint;
    readonly object _boothFootprintLock = new();

    static readonly TimeSpan KeytermsAskedAgainAfter;
    WasapiCaptureSource? _pushToTalkMic;
    volatile bool _pushToTalkListening;
    long? _keytermsAskedAt;
    readonly PushToTalkCleanupEngines _pushToTalkCleanupEngines;

    Cortex.Core.Desktop.Offline.Slides.DeckWorkshop? deckWorkshop;
    SlidesMcpTools? slidesTools;

    static readonly TimeSpan ResumeSettle;
    Lazy<SpeechServerStore> _speechServer;
    SpeechServerWarmup? _speechServerWarmup;
    Lazy<SpeechServerDownload> _speechServerDownload;

    const string TourMeetingsKey = "tour.meetings";
    bool tourMeetingNext;
    string? tourClipNext;
    volatile string? keptTourMeeting;
    AnnouncedMeetingSession? tourAnnounced;

    Lazy<VoiceRuntimeStore> _voiceRuntime;

    /// <summary>
    /// True when any open local meeting session reports IsRecording.
    /// </summary>
    public bool LocalMeetingRecording => RecordingLocalMeeting() is not null;

    LocalMeetingSession? RecordingLocalMeeting() => openLocalMeetings.Keys.FirstOrDefault(open => open.IsRecording);

    /// <summary>
    /// Uses IsDisabled, so the recorder reads as on unless the flag store reports meeting_recorder
    /// disabled.
    /// </summary>
    public bool MeetingRecorderOn => !Flags.IsDisabled("meeting_recorder");

    /// <summary>
    /// Summaries use the IsDisabled test and audio intelligence uses the IsEnabled test.
    /// </summary>
    public MeetingFeatures MeetingFeatures() => new(
        Summarise: !Flags.IsDisabled("meeting_summary"),
        AudioIntelligence: Flags.IsEnabled("ces_audio_intelligence"));

    /// <summary>
    /// Needs the recorder on, Work Offline on, and meeting_local_models not disabled; all three
    /// must hold.
    /// </summary>
    public bool LocalMeetingsOn => MeetingRecorderOn && WorkOffline.IsOn
        && !Flags.IsDisabled("meeting_local_models");

    /// <summary>
    /// With no open local meeting this is true only while the meeting-notes server runs. With at
    /// least one open meeting it is true even if that server is stopped. Example: one open session
    /// and the server stopped gives true, which makes the one-copy test in CreateCoding false.
    /// </summary>
    bool MeetingModelLoaded() => openLocalMeetings.IsEmpty
        ? MeetingNotesServer is { IsRunning: true }
        : true;

    /// <summary>
    /// FilesFrom returns a function that is called at once; with no files this returns null.
    /// Otherwise it returns a copy with the context size taken from the baked meeting profile's
    /// budget for this machine's RAM, plus the small cache.
    /// </summary>
    LlamaFiles? MeetingNotesFiles()
    {
        var files = LlamaServer.FilesFrom(LocalModels)();
        if (files is null)
            return null;
        return files with
        {
            ContextTokens = LocalMeetingProfile.Baked.Budget(LocalModels.Hardware.RamGb).ContextTokens,
            SmallCache = true,
        };
    }

    /// <summary>
    /// Fire-and-forget sweep with no cancellation; a failure is logged by exception type name only
    /// and is not rethrown to the caller.
    /// </summary>
    public void UploadLocalMeetings()
    {
        _ = Task.Run(async () =>
        {
            try
            {
                await LocalMeetingUploads.UploadPendingAsync(default).ConfigureAwait(false);
            }
            catch (Exception exception)
            {
                _log($"[meeting-local] upload sweep outcome=failed error={exception.GetType().Name}");
            }
        });
    }

    public UiTarsEngine VisionEngine { get; }

    public WindowsMlModelStore WindowsMlModels { get; }
    public WindowsMlAccelerator WindowsMl { get; }
    public WindowsMlEngine WindowsMlServer { get; }
    public FallbackLocalModelEngine LocalModelEngine { get; }
    public NpuLoadMeter NpuLoad { get; }
    public LocalThinkServer LocalThink { get; }
    public OfflineModelRow OfflineModel { get; }

    bool WindowsMlOn => WindowsMlCatalog.On(Flags.IsEnabled);

    /// <summary>
    /// A preferred answer with Windows ML files gives winml_npu on an NPU variant and winml_gpu
    /// otherwise. Failing that, an active runtime file whose name contains "vulkan"
    /// (case-insensitive) gives llama_gpu. Anything else gives llama_cpu, including the case where
    /// no model is active, because null compared with true is false.
    /// </summary>
    string OfflineModelEngineName(LocalModelAnswer answer)
    {
        if (answer.Preferred && WindowsMl.Files() is { } files)
            return files.Variant.Device == WindowsMlDevice.Npu ? "winml_npu" : "winml_gpu";
        return LocalModels.Active()?.Runtime.RuntimeFile.Contains("vulkan", StringComparison.OrdinalIgnoreCase) == true
            ? "llama_gpu"
            : "llama_cpu";
    }

    /// <summary>
    /// Refreshes only when both the Windows ML flag and local model mode are on; the refresh task
    /// is not awaited.
    /// </summary>
    void RefreshWindowsMl()
    {
        if (WindowsMlOn && LocalModels.ModeOn)
            _ = WindowsMl.RefreshAsync();
    }

    public WorkOfflineSetting WorkOffline { get; }

    /// <summary>
    /// Offline commands need desktop control on, plus either a signed-in user or a bench rig, since
    /// a bench skips sign-in.
    /// </summary>
    public bool OfflineCommandsMayRun => (Auth.IsSignedIn || SkipsSignIn) && DesktopControlOn;

    public BenchRig? Bench { get; set; }

    public bool SkipsSignIn => Bench is not null;

    /// <summary>
    /// The probe gets the user's speech server URL setting, the mint voice language, the local
    /// voice config and a check for an installed recognizer model. When the result carries a yes/no
    /// answer from the server, it is passed to SpeechServerHeard; a null answer is not passed on.
    /// </summary>
    public async Task<LocalSpeechPaths> CheckLocalSpeechAsync()
    {
        var paths = await LocalSpeechProbe.CheckAsync(
            LocalSpeechSettings.FromEnvironment(null, Features.UserSettings.Get("offline.serverUrl")),
            MintVoiceSettings.From(Features.UserSettings).Language,
            LocalVoiceConfig.FromProcess(Features.UserSettings, BuildFlags.DebugMenuEnabled),
            OfflineRecognizer.IsModelInstalled,
            null,
            default).ConfigureAwait(false);
        if (paths.ServerAnswers is bool answers)
            SpeechServerHeard(answers);
        return paths;
    }

    public ModeTourKeyterms TourKeyterms { get; }

    /// <summary>
    /// Builds speech settings the same way as CheckLocalSpeechAsync, so both read the same server
    /// URL setting.
    /// </summary>
    LocalSpeechSettings LocalSpeech() =>
        LocalSpeechSettings.FromEnvironment(null, Features.UserSettings.Get("offline.serverUrl"));

    public bool OfflineCommandsHearTourTerms { get; private set; }

    /// <summary>
    /// Resume loads the model only when Work Offline is on and no bench rig is set; the task is not
    /// awaited, and the Windows ML refresh runs straight after.
    /// </summary>
    void ResumeOfflineModel()
    {
        _ = LocalModels.ResumeAsync(WorkOffline.IsOn && Bench is null);
        RefreshWindowsMl();
    }

    public WakeWordListener WakeWord { get; }
    public DesktopSettings DesktopSettings { get; }
    public VisionSetup Vision { get; }
    public DesktopModeOverride DesktopMode { get; }
    public UiaHands Hands { get; }
    public Cortex.Core.Desktop.RunLog.RunLog RunLog { get; }
    public VaultProvisioningService VaultProvisioning { get; }
    public IRunnerSheet TaskSheet { get; }
    public SheetHub Sheet { get; }
    public TaskRunner Runner { get; }
    public DesktopSetup Setup { get; }
    public MusicController Music { get; }
    public UploadsService Uploads { get; }
    public UploadFlow UploadFlow { get; }
    public DesktopFunctionCalls Calls { get; }
    public DesktopLinkClient Link { get; }
    public FeatureStores Features { get; }
    public TtsClient Tts { get; }
    public SamplePlayback Samples { get; }
    public ReadAloudController ReadAloud { get; }
    public UpdateService Updates { get; }
    public LocalMcpStore LocalMcp { get; }
    public LocalMcpRelay LocalMcpRelay { get; }

    bool LocalAlwaysAllows() => LocalMcpApproval.AlwaysAllows(Features.UserSettings);

    /// <summary>What the Modes page and the call's modes menu read: the switches held here and the device's keys.</summary>
    public Cortex.App.Modes.ModesEnvironment ReadModes() => Cortex.App.Modes.ModesEnvironment.Read(
        TranslationModeOn, MeetingEntry(), DesktopControlOn, LocalMcp.CodingAgentMarkers.Count > 0, KeyValues);

    /// <summary>
    /// Built fresh from user settings on each read, with the current Work Offline state laid over
    /// it.
    /// </summary>
    public CallAIConfiguration NextCallAI =>
        CallAIConfiguration.From(Features.UserSettings, BuildFlags.DebugMenuEnabled).WithWorkOffline(WorkOffline.IsOn);

    /// <summary>
    /// Needs both a debug-menu build and the tts_expressivity flag.
    /// </summary>
    public bool ExpressivityOn => BuildFlags.DebugMenuEnabled && Flags.IsEnabled("tts_expressivity");

    public void SendSpeakSpeedToCall(double speed) => _callEngine?.SendSpeakSpeed(speed);

    /// <summary>
    /// Needs the user's desktop control setting on and the mac_desktop_control flag not disabled.
    /// </summary>
    public bool DesktopControlOn => DesktopSettings.DesktopControlEnabled && !Flags.IsDisabled("mac_desktop_control");

    /// <summary>
    /// Built fresh on each read from positional arguments, so the argument order must match the
    /// constructor. IslandHostsCall is invoked with a null-forgiving operator, so it must be set
    /// before this is read.
    /// </summary>
    public ClientToolCapabilities ClientToolCapabilities => new(
        Auth.IsSignedIn,
        ExpressivityOn,
        Flags.IsEnabled("look_at_my_screen"),
        ForegroundWindowCapturer.IsSupported,
        DesktopControlOn,
        ClientToolAdvertising.LocalMcpReady(LocalMcp, NextCallAI),
        true,
        true,
        true,
        AtomicCaps.For(Runner.AtomicHands),
        LocalMcp.CodingAgentMarkers,
        Features.Privacy.SaveTranscripts,
        MeetingRecorderOn,
        AtomicCaps.VisibleTargets(Runner.AtomicHands),
        true,
        TranslationModeOn,
        IslandHostsCall!.Invoke(),
        BrowserAgent.IsAvailable);

    public Func<bool>? IslandHostsCall { get; set; }

    public bool TranslationModeOn => Flags.IsEnabled("translation_mode");

    public bool TranslateEarlyVoicesOn => Flags.IsEnabled("translate_early_voices");

    public bool CodeSwitchingOn => Flags.IsEnabled("code_switching");

    /// <summary>
    /// Session languages come from user settings and depend on whether code switching is on.
    /// </summary>
    IReadOnlyList<string> SpokenLanguagesForSession() =>
        SpokenLanguages.ForSession(Features.UserSettings, CodeSwitchingOn);

    public event Action<TranslateRequest, Func<bool>>? TranslateRequested;

    /// <summary>The tools the next call is offered: this client's own, and the running local MCP servers' tools.</summary>
    public IReadOnlyList<string> ClientTools =>
        [.. ClientToolAdvertising.Names(ClientToolCapabilities, DesktopPlatform.Windows)
            .Concat(ClientToolAdvertising.LocalMcpReady(LocalMcp, NextCallAI) ? LocalMcpRelay.ToolNames : [])
            .Distinct(StringComparer.Ordinal)];

    public IAnalytics Analytics { get; }
    public LaunchMarkers Markers { get; }
    public SessionAnalytics Session { get; }

    public void NoteLaunchSource(string source) => _pendingLaunchSource = source;

    /// <summary>
    /// Returns the noted source and resets it to "icon". Example: NoteLaunchSource("tray") then two
    /// takes give "tray" then "icon"; a take before any note gives null.
    /// </summary>
    string? TakeLaunchSource()
    {
        var source = _pendingLaunchSource;
        _pendingLaunchSource = "icon";
        return source;
    }

    public void NoteSignUp() => Session.NoteSignUp();

    public void RecordUnhandledException() => Markers.RecordCrash();

    /// <summary>
    /// Trace: unlinked to Linked tracks "linked" and sets the field true. A repeated Linked returns
    /// early without tracking. Linked to another phase tracks "unlinked" and sets it false. A
    /// non-linked phase before any link tracks nothing and leaves the field false.
    /// </summary>
    void TrackLink(LinkState state)
    {
        var linked = state.Phase == LinkPhase.Linked;
        if (linked && _wasLinked)
            return;
        if (linked)
            Analytics.Track(AnalyticsEvent.DesktopLink, new[] { AnalyticsProperty.Enum("state", _wasLinked ? "reconnected" : "linked") });
        else if (_wasLinked)
            Analytics.Track(AnalyticsEvent.DesktopLink, new[] { AnalyticsProperty.Enum("state", "unlinked") });
        if (linked || _wasLinked)
            _wasLinked = linked;
    }

    /// <summary>
    /// The saved render device id, or null when none is saved.
    /// </summary>
    string? PickedOutput() => AudioChoice.Saved(AudioFlow.Render);

    /// <summary>
    /// Passed as a delegate rather than a value, so the player gets the saved output at the time it
    /// asks, not when it is created.
    /// </summary>
    public IAudioPlayback NewClipPlayer() => new WasapiClipPlayer(PickedOutput);

    /// <summary>
    /// Acts only while audio runs. A flow counts as moved when a device is saved for it, differs
    /// from the one in use, was not refused, and is in the current endpoint list. One Reselect
    /// covers both mic and speaker. If listing the devices throws, the error is logged and the
    /// current devices stay in use.
    /// </summary>
    private void ReselectReturnedDevice()
    {
        if (!Audio.IsRunning)
            return;
        var pickedMic = AudioChoice.Saved(AudioFlow.Capture);
        var pickedSpeaker = AudioChoice.Saved(AudioFlow.Render);
        try
        {
            var micMoved =
                pickedMic is not null && pickedMic != Audio.CaptureDeviceId && !Audio.Refused(AudioFlow.Capture, pickedMic) && AudioEndpoints.List(AudioFlow.Capture).Find(pickedMic) is not null;
            var speakerMoved =
                pickedSpeaker is not null && pickedSpeaker != Audio.RenderDeviceId && !Audio.Refused(AudioFlow.Render, pickedSpeaker) && AudioEndpoints.List(AudioFlow.Render).Find(pickedSpeaker) is not null;
            if (micMoved || speakerMoved)
                Audio.Reselect();
        }
        catch (Exception exception) { _log($"[audio] device list failed outcome=fallback reason={exception.GetType().Name}"); }
    }
}
