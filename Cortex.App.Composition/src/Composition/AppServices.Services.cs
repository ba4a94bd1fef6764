using System.Diagnostics;
using System.Text.Json.Nodes;
using System.Text.Json;
using Cortex.App.Coding;
using Cortex.App.Modes.Tour;
using Cortex.App.Music;
using Cortex.App.Notetake;
using Cortex.App.Persistence.Features;
using Cortex.App.PushToTalk;
using Cortex.App.Settings;
using Cortex.App.Shared.Audio;
using Cortex.Core.Analytics;
using Cortex.Core.Audio.Devices;
using Cortex.Core.Audio;
using Cortex.Core.Auth;
using Cortex.Core.Config;
using Cortex.Core.Desktop.BrowserAgent;
using Cortex.Core.Desktop.Hands;
using Cortex.Core.Desktop.Kill;
using Cortex.Core.Desktop.Link;
using Cortex.Core.Desktop.Method;
using Cortex.Core.Desktop.Observer;
using Cortex.Core.Desktop.Offline.PhotoBooth;
using Cortex.Core.Desktop.Offline;
using Cortex.Core.Desktop.Relay;
using Cortex.Core.Desktop.Rung0;
using Cortex.Core.Desktop.Runner;
using Cortex.Core.Desktop.Safety;
using Cortex.Core.Desktop.Vision;
using Cortex.Core.Desktop;
using Cortex.Core.Features.CallHistory.Recovery;
using Cortex.Core.Features.Mcp;
using Cortex.Core.Features.Notetake;
using Cortex.Core.Features.Quota;
using Cortex.Core.Features.ReadAloud;
using Cortex.Core.Features.Support;
using Cortex.Core.Features.Uploads;
using Cortex.Core.Features.Vault;
using Cortex.Core.Features.VoiceStyle;
using Cortex.Core.Flags;
using Cortex.Core.Net;
using Cortex.Core.Notifications;
using Cortex.Core.Offline.Stt;
using Cortex.Core.Sessions.Notetake;
using Cortex.Core.Sessions.Translate;
using Cortex.Core.Updates;
using Cortex.Core.Voice.ClientTools;
using Cortex.Core.Voice;
using Cortex.Core.WakeWord;
using Cortex.Windows.Audio;
using Cortex.Windows.Capture;
using Cortex.Windows.Hands;
using Cortex.Windows.Net;
using Cortex.Windows.Offline.WindowsMl;
using Cortex.Windows.Offline;
using Cortex.Windows.Shell;
using Cortex.Windows.Storage;
using Cortex.Windows.Updates;
using Cortex.Windows.WakeWord;

namespace Cortex.App.Composition;

public sealed partial class AppServices
{
    /// <summary>The wake phrase the keyword spotter listens for.</summary>
    const string WakePhrase = "Hey Cortex";

    static AppServices()
    {
        // UI-TARS reads a screenshot before it answers, which on a CPU build takes a while.
        VisionRequestTimeout = TimeSpan.FromMinutes(2);
        // What is in front is asked for while a command is being heard, so it must not hold it up.
        AskInAddressBudget = TimeSpan.FromMilliseconds(300);
        // Cortex's second identity: the name of the process it runs as.
        SelfApp = Path.GetFileNameWithoutExtension(Environment.ProcessPath);
        KeytermsAskedAgainAfter = TimeSpan.FromSeconds(30);
        // The network comes back a few seconds after a wake from sleep.
        ResumeSettle = TimeSpan.FromSeconds(5);
    }

    /// <param name="config">Where the assistant's service is.</param>
    /// <param name="log">The app's log.</param>
    /// <param name="sheet">The task sheet a run's progress is shown on.</param>
    /// <param name="jpeg">Encodes a captured image as JPEG, at most the given edge and quality.</param>
    /// <param name="settings">The saved settings.</param>
    /// <param name="server">The saved server settings the config was read with.</param>
    /// <param name="quiet">A run that starts nothing of its own (no updates, wake word, link or downloads).</param>
    /// <param name="network">What requests go out through; null for the network itself.</param>
    /// <param name="microphone">A microphone standing in for the PC's (a bench's or a mock's); null for the PC's.</param>
    /// <param name="windowNumbers">The numbers the head draws over the windows on screen.</param>
    public AppServices(AppConfig config, Action<string> log, IRunnerSheet sheet,
        Func<CaptureImage, int, int, byte[]> jpeg, JsonSettingsStore settings, ServerSettingsStore server,
        bool quiet, HttpMessageHandler? network, IAudioDevice? microphone, IWindowNumbers windowNumbers)
    {
        Config = config;
        _log = log;
        _jpeg = jpeg;
        Settings = settings;
        Server = server;
        Quiet = quiet;
        TaskSheet = sheet;
        WindowNumbers = windowNumbers;
        KeyValues = new SettingsKeyValueStore(settings);

        // Sign-in. The sign-in service gets a client of its own, so renewing a token never waits on a
        // request that is itself waiting for that token.
        var tokens = new DpapiTokenStore();
        var idp = new CognitoIdpClient(config.Cognito, new HttpClient(network ?? new SocketsHttpHandler(), disposeHandler: network is null));
        Tokens = new TokenRefresher(tokens, idp);
        Auth = new AuthSession(tokens);
        HostedUi = new HostedUiSignIn(config.Cognito, Auth);
        EmailAuth = new EmailPasswordAuth(idp);
        Http = new HttpClient(new AccessTokenHandler(Tokens, config.ApiBaseUrl, network ?? new SocketsHttpHandler()))
        {
            BaseAddress = config.ApiBaseUrl,
        };
        Api = new ApiClient(Http, config.ApiBaseUrl, Tokens);
        Minter = new SessionMinter(Api, Tokens);
        Flags = new FeatureFlagStore(Http, KeyValues);
        Features = new FeatureStores(KeyValues, Http, new ShellBrowserOpener());
        Analytics = _heap;
        Markers = new LaunchMarkers(KeyValues);
        Session = new SessionAnalytics(Analytics);
        Notifications = new NotificationPreferences(KeyValues);
        VaultProvisioning = new VaultProvisioningService(Http, KeyValues, log);
        Updates = new UpdateService(new VelopackUpdateSource(new Uri(config.ApiBaseUrl, "releases/windows/").ToString()));
        Network = WindowsNetwork.Watch();
        WorkOffline = new WorkOfflineSetting(KeyValues);
        DesktopSettings = new DesktopSettings(KeyValues);
        DesktopMode = new DesktopModeOverride();

        // Sound.
        AudioChoice = new AudioDeviceChoice(KeyValues);
        Audio = new WasapiAudioDevice(AudioChoice, CallRoute, log);
        AudioEndpoints = new WindowsAudioEndpoints();
        DevicePicker = new AudioDevicePicker(AudioEndpoints, AudioChoice) { Refused = Audio.Refused };
        DevicePicker.RetryRequested += Audio.Retry;
        LevelProbe = new WasapiLevelProbe();
        SpeakerTest = new WasapiSpeakerTest();
        MicOwnership = new SwitchingMicOwnership(AudioChoice, log);
        Mic = new MicArbiter(microphone ?? Audio);
        WakeAudio = new WakePreRoll(TimeSpan.FromSeconds(2), TimeSpan.FromSeconds(8));
        // The spotter has a capture of its own: it listens all the time, whoever holds the shared mic.
        var spotterMic = new WasapiCaptureSource(CallRoute, () => AudioChoice.Saved(AudioFlow.Microphone), log);
        spotterMic.Captured += (pcm, _) => WakeAudio.Hear(pcm.Span);
        Spotter = new SherpaKeywordSpotter(Path.Combine(AppContext.BaseDirectory, "WakeWord"), spotterMic, log);
        WakeWord = new WakeWordListener(Spotter, WakePhrase);
        WakeWord.Fired += _ => WakeAudio.Woke();
        Tts = new TtsClient(Http);
        Samples = new SamplePlayback(Tts, NewClipPlayer());
        ReadAloud = new ReadAloudController(Tts, NewClipPlayer(), Features.UserSettings, SomeoneTalking);
        // A meeting's answers are read while the meeting holds the mic, so they get a reader that talking
        // does not silence.
        MeetingSpokenAnswers = new MeetingSpokenAnswers(
            new ReadAloudController(Tts, NewClipPlayer(), Features.UserSettings, () => false),
            NoMeetingAudioDuck.Instance,
            VoiceKeptOutOfMeeting,
            log,
            null,
            null);

        // On-device speech and models.
        OfflineRecognizer = new SherpaCommandRecognizer(Path.Combine(CortexPaths.Root, "models", "offline-commands"),
            new Uri(config.ApiBaseUrl, "models/offline-commands/"), Http, log);
        OfflineSpeaker = new WinRtOfflineSpeaker(PickedOutput, log);
        OfflineVoices = new WinRtVoiceCatalog();
        TourKeyterms = new ModeTourKeyterms();
        // The store reads the chosen size only when asked, by which time the row is there.
        LocalModels = new LocalModelStore(Path.Combine(CortexPaths.Root, "local-models"), () => OfflineModel.Selected.Model.Id);
        OfflineModel = new OfflineModelRow(LocalModelCatalog.Offers,
            new LocalModelDownloads(LocalModels, LocalModelCatalog.Sources, Http), KeyValues);
        LocalModelServer = new LlamaServer(LlamaServer.FilesFrom(LocalModels),
            new ProcessLlamaLauncher(log, Path.Combine(LocalModels.Root, "local-model.pid")), log: log);
        MeetingNotesServer = new LlamaServer(MeetingNotesFiles,
            new ProcessLlamaLauncher(log, Path.Combine(LocalModels.Root, "meeting-notes.pid")),
            new HttpClient { Timeout = MeetingNotesRequestTimeout }, log: log);
        VisionModelServer = new LlamaServer(VisionModelFiles,
            new ProcessLlamaLauncher(log, Path.Combine(LocalModels.Root, "vision-model.pid")),
            new HttpClient { Timeout = VisionRequestTimeout }, log: log);
        VisionEngine = new UiTarsEngine(VisionModelServer, VisionRequestTimeout);
        Vision = new VisionSetup(LocalModels, new LocalModelDownloads(LocalModels, UiTarsModel.Sources, Http),
            new PhotoBoothRuntimeStep(() => LocalModels.Runtime() is not null, GetRuntimeAsync), log);
        LocalThink = new LocalThinkServer(new LlamaServer(LlamaServer.FilesFrom(LocalModels),
            new ProcessLlamaLauncher(log, Path.Combine(LocalModels.Root, "local-think.pid")), log: log));
        var hosts = new ProcessWindowsMlLauncher();
        WindowsMlModels = new WindowsMlModelStore(Path.Combine(LocalModels.Root, "onnx"));
        WindowsMl = new WindowsMlAccelerator(WindowsMlModels, hosts, log);
        WindowsMlServer = new WindowsMlEngine(WindowsMl.Files, hosts, () => WindowsMlOn, log, null, () => null,
            LlamaServer.DefaultKeepWarm);
        // Windows ML first while its switch is on and it found an accelerator; the llama.cpp server otherwise.
        LocalModelEngine = new FallbackLocalModelEngine(new Later(() => WindowsMlOn ? WindowsMlServer : null),
            LocalModelServer, log);
        LocalModelEngine.Answered += answer => log("[local-model] answered engine=" + OfflineModelEngineName(answer));
        NpuLoad = new NpuLoadMeter(log, TimeSpan.FromSeconds(5));
        (_pushToTalkCleanupEngines, PushToTalkCleanupRow) = CreatePushToTalkCleanup(hosts);
        _coding = new Lazy<OfflineCoding>(CreateCoding);
        _runtimeLend = new PhotoBoothRuntimeLend();
        _boothFootprint = Task.CompletedTask;

        // Meetings recorded on this PC.
        LocalMeetings = new LocalMeetingStore(Path.Combine(CortexPaths.Root, "meetings"));
        LocalMeetingUploadChoices = new LocalMeetingUploadChoice(KeyValues);
        LocalMeetingUploads = new LocalMeetingUploader(LocalMeetings, LocalMeetingUploadChoices, KeyValues,
            () => Auth.CurrentUserId,
            (meeting, ct) => Api.PostAsync<JsonElement>("v1/notetake/local-meetings", meeting, ct));
        // A quiet run never sends anything on its own.
        localMeetingUploadTimer = new Timer(_ => UploadLocalMeetings(), null,
            quiet ? Timeout.InfiniteTimeSpan : LocalMeetingUploadFirst,
            quiet ? Timeout.InfiniteTimeSpan : LocalMeetingUploadEvery);
        // A translated call closed before it was saved is kept on disk, so the next launch can offer it.
        _translatedCalls = new TranslatedCalls(new HeldCallStore(Path.Combine(CortexPaths.Root, "held-calls")));

        // The desktop.
        Hands = new UiaHands();
        RunLog = new Cortex.Core.Desktop.RunLog.RunLog();
        Sheet = new SheetHub(sheet);
        Runner = new TaskRunner(Sheet, RunLog, new WindowsFastPath(), Hands) { GoalStep = VisionGoalStepAsync };
        Setup = new DesktopSetup(
            () => Task.FromResult(DesktopControlText.WindowsAccess(ForegroundWindowCapturer.IsSupported)),
            () => DesktopControlOn,
            RunParkedGoalAsync);
        _observerHost = new ObserverHost();
        Music = new MusicController();
        Uploads = new UploadsService(Api);
        UploadFlow = new UploadFlow(Uploads, log);
        Calls = new DesktopFunctionCalls(Runner, log);
        Link = new DesktopLinkClient(
            ct => Api.PostAsync<JsonElement>("v1/desktop/link", new { platform = "windows" }, ct),
            (callId, result, ct) => Api.PostAsync<JsonElement>("v1/desktop/results", new { call_id = callId, result }, ct),
            log);
        LocalMcp = new LocalMcpStore();
        LocalMcpRelay = new LocalMcpRelay(LocalMcp, Features.UserSettings, Path.Combine(CortexPaths.Root, "mcp"), log);
        BrowserAgent = new BrowserAgentStore(PrepareBrowserAgentAsync, log);

        // What nothing else hooks up.
        Auth.StateChanged += OnAuthChanged;
        Link.StateChanged += TrackLink;
        LocalMcp.Changed += AllowLocalJobs;
        AudioEndpoints.Changed += _ => ReselectReturnedDevice();
        // The flags can turn desktop control off (and back on) from the server.
        Flags.Changed += ReflectDesktopControl;
        WorkOffline.Changed += ResumeOfflineModel;
        ResumeOfflineModel();
        KillStalePhotoBoothServer();
    }

    /// <summary>The numbers the head draws over the windows on screen, for asking which window is meant.</summary>
    public IWindowNumbers WindowNumbers { get; }

    /// <summary>
    /// A task parked until desktop access was set up runs once it is: as the desktop step its words name.
    /// The person asked for it, so a step that would ask first counts as confirmed only when it does not.
    /// </summary>
    async Task RunParkedGoalAsync(string goal)
    {
        if (OfflineCommands.Shared.Match(goal) is not { } command)
        {
            _log("[setup] parked task not run: no desktop step for it");
            return;
        }
        await Runner.VerboseRouteAsync(command.Intent, null, _ => true, Runner.LatestStepScope, _capture, goal,
            claimedConfirmed: !command.AsksFirst).ConfigureAwait(false);
    }

    /// <summary>With "always allow" saved, an action the local MCP servers ask for is approved as it arrives.</summary>
    void AllowLocalJobs()
    {
        if (!LocalAlwaysAllows())
            return;
        foreach (var job in LocalMcp.Jobs.Where(job => job.Status == "pending"))
            LocalMcp.Decide(job.Id, approve: true);
    }

    /// <summary>
    /// Whether what the assistant says stays out of a meeting's recording: the recording hears the default
    /// output, so it does while answers play on another one.
    /// </summary>
    bool VoiceKeptOutOfMeeting() =>
        PickedOutput() is { } picked && picked != AudioEndpoints.List(AudioFlow.Render).Default?.Id;

    /// <summary>UI-TARS and its vision projector from the models folder; null until both are there.</summary>
    LlamaFiles? VisionModelFiles() => UiTarsModel.Files(LocalModels);

    /// <summary>
    /// A goal no fast path takes, while the saved method is Vision (or See and click, which runs on it): UI-TARS's
    /// step, its server started on the first request as the other local model servers are. Null otherwise, and
    /// while the model isn't set up, so the fast path answers.
    /// </summary>
    async Task<FastPathResult?> VisionGoalStepAsync(string goal, CancellationToken ct)
    {
        if (!Enum.TryParse<DesktopMethod>(KeyValues.GetString(AppDesktopControlSettings.MethodKey), out var method)
            || method is not (DesktopMethod.Vision or DesktopMethod.SeeAndClick))
            return null;
        if (!VisionModelServer.IsAvailable)
        {
            _log("[vision] step skipped: UI-TARS isn't set up");
            return null;
        }
        try
        {
            return await VisionStep.RunAsync(Hands, VisionEngine, goal, ct).ConfigureAwait(false);
        }
        catch (Exception e) when (e is HttpRequestException or InvalidOperationException or TimeoutException)
        {
            _log($"[vision] step outcome=failed error={e.GetType().Name}");
            return new FastPathResult.Miss("vision_failed");
        }
    }

    /// <summary>
    /// The browser agent drives a Chromium browser installed on this PC (Edge or Chrome); it is ready when
    /// desktop control is on and one is found.
    /// </summary>
    Task<bool> PrepareBrowserAgentAsync(CancellationToken ct) => Task.Run(() =>
    {
        if (!DesktopControlOn)
            return false;
        foreach (var program in new[] { "msedge.exe", "chrome.exe" })
        {
            using var key = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(
                @"SOFTWARE\Microsoft\Windows\CurrentVersion\App Paths\" + program);
            if (key?.GetValue(null) is string path && File.Exists(path))
            {
                _log($"[browser-agent] prepared browser={Path.GetFileNameWithoutExtension(path)}");
                return true;
            }
        }
        _log("[browser-agent] not prepared reason=no_browser");
        return false;
    }, ct);

    /// <summary>Whether this PC's network is up; a call is not classified locally while it is down.</summary>
    public NetworkWatch Network { get; }

    /// <summary>Who answers the current call: this PC's edge, the cloud, or not decided yet.</summary>
    public CallEdge? CallEdge { get; set; } = new();

    /// <summary>The current call's stop, bound to whatever answers it on this PC.</summary>
    public CallHands? CallHands { get; set; } = new();

    /// <summary>A call could not start: why, and whether today's allowance was the reason.</summary>
    public event Action<CallStartAlert>? CallStartAlerted;

    /// <summary>The fast-path step a desktop control action asks for; null for any other tool.</summary>
    private static FastIntent? IntentFor(FunctionCallRequest request) => DesktopControlActions.Intent(request.Name);

    /// <summary>
    /// Answers a local fetch from what this PC keeps: the earlier conversations that match the
    /// reach's query (nothing while transcripts are not kept).
    /// </summary>
    private async Task ServeReachWithLocalCortex(FunctionCallRequest request, CallEngine engine)
    {
        var recall = new RecallLocalConversationsTool(() => Features.Calls.Published, () => Features.Privacy.SaveTranscripts);
        var answer = await recall.ExecuteAsync(request.ArgumentsJson, Runner.LatestStepScope).ConfigureAwait(false);
        using var document = JsonDocument.Parse(answer);
        engine.SendToolResult(request.Id, request.Name, document.RootElement.Clone());
    }

    /// <summary>Today's cost of calls, from the API.</summary>
    private Task<TodayCost?> TodayCostSource(CancellationToken ct) => new TodayCostClient(Api).ReadAsync(ct);

    /// <summary>
    /// A start that failed is raised as an alert; today's cost is read first, so a start refused
    /// because the day's allowance is spent says so. A cost that cannot be read leaves the start's
    /// own reason.
    /// </summary>
    private void FailStart(string reason, Func<CancellationToken, Task<TodayCost?>> todayCost)
    {
        // A call that could not reach the server hands over to the offline commands.
        if (CallEngine.Unreached(reason))
            CallStartedOffline?.Invoke();
        _ = Task.Run(async () =>
        {
            TodayCost? today = null;
            try
            {
                today = await todayCost(CancellationToken.None).ConfigureAwait(false);
            }
            catch (Exception exception) when (exception is not OutOfMemoryException)
            {
                _log($"[call] today's cost unread error={exception.GetType().Name}");
            }
            var alert = new CallStartAlert(reason, today);
            _log($"[call] start failed quota_reached={(alert.QuotaReached ? "yes" : "no")}");
            CallStartAlerted?.Invoke(alert);
        });
    }

    /// <summary>
    /// What answers the call on this PC once the edge does: the desktop run here, stopped the way
    /// desktop mode's end stops it. Null while the edge does not answer.
    /// </summary>
    private LocalCallRoute? LocalRoute(CallState state) =>
        state.EdgeAnswering == true
            ? new LocalCallRoute(state.Local ? "this_pc" : "edge", Runner.StopForDesktopModeEnd)
            : null;

    /// <summary>The echo reference file the sessions leave for the debug window, plain or echo-cancelled.</summary>
    public const string EchoReferenceFile = "echo-reference.wav";
    public const string EchoCancelledFile = "echo-cancelled.wav";

    /// <summary>The debug window's opener for the echo reference; set by the head when it shows one.</summary>
    public EchoReferenceOpener? ReferenceOpener { get; set; }

    /// <summary>
    /// The echo reference the last session left in the logs folder: the echo-cancelled mic when
    /// <paramref name="aec"/>, else the plain playback reference; null when there is none.
    /// </summary>
    private static string? ReferenceFor(bool aec)
    {
        var path = Path.Combine(CortexPaths.Logs, aec ? EchoCancelledFile : EchoReferenceFile);
        return File.Exists(path) ? path : null;
    }

    /// <summary>What finished, for <see cref="WhenFinished"/>.</summary>
    enum TalkAction
    {
        /// <summary>A meeting recorded on this PC was kept with its notes.</summary>
        MeetingNotes,
    }

    /// <summary>
    /// Whether a meeting that is not the tour's has its notes written. Housekeeping switches it
    /// off while it wants the notes model to itself; on otherwise.
    /// </summary>
    volatile bool _houseSummariesOn = true;

    TourCueRelay? _tourAnswers;

    /// <summary>What the tour is told back from the meeting it runs.</summary>
    TourCueRelay TourAnswers => _tourAnswers ??= new TourCueRelay(() => TourCueHeard?.Invoke());

    /// <summary>Passes the tour's cue, once heard in its meeting, on to <see cref="TourCueHeard"/>.</summary>
    sealed class TourCueRelay(Action heard)
    {
        public void NoticeCue() => heard();
    }

    /// <summary>The PC's own sound for a meeting, logging into the app's log; the latest one is kept in <c>_meetingLoopback</c>.</summary>
    ISystemAudioSource CreateMeetingLoopback()
    {
        var loopback = new WasapiLoopbackSource();
        loopback.Log += _log;
        _meetingLoopback = loopback;
        return loopback;
    }

    /// <summary>
    /// While a meeting is open, the microphone changing hands is counted; when a role gets it
    /// back, a saved device that returned in the meantime is picked up again.
    /// </summary>
    void AudioEndpointsSuspended(MicRole role, bool suspended)
    {
        var switches = Interlocked.Increment(ref _micSwitches);
        _log($"[audio] mic role={role} {(suspended ? "suspended" : "resumed")} switches={switches}");
        if (!suspended)
            ReselectReturnedDevice();
    }

    /// <summary>A handler that stops <paramref name="session"/> when <paramref name="role"/> loses the microphone; getting it back does nothing.</summary>
    Action<MicRole, bool> MicSuspendedFor(MicRole role, ITranslateSession session) => (suspended, lost) =>
    {
        if (suspended != role || !lost)
            return;
        _log($"[translate] microphone taken role={role}; the translation stops");
        session.Stop();
    };

    /// <summary>The voice a translation speaks in: the one the settings chose, or the service's own for the default.</summary>
    string? TranslateVoiceForSession =>
        MintVoiceSettings.From(Features.UserSettings).Voice is var voice && voice != MintVoiceSettings.DefaultVoice
            ? voice
            : null;

    /// <summary>Something done on this PC finished: a meeting kept with its notes is announced.</summary>
    void WhenFinished(LocalMeeting meeting, TalkAction action)
    {
        _log($"[meeting-local] finished action={action} lines={meeting.Segments.Count}");
        if (action == TalkAction.MeetingNotes)
            LocalMeetingNotesReady?.Invoke(meeting);
    }

    /// <summary>Installs the GPU build the booth's models run on, the last step of the booth's download.</summary>
    private Task<bool> GetRuntimeAsync(CancellationToken stop) =>
        PhotoBoothRuntimeInstall.GetAsync(Http, LocalModels.Root, _log, stop);

    /// <summary>
    /// Loads the booth's model and reads its instructions into the server's cache, in the
    /// background. One preload at a time: a running one is kept, and a finished one stands while
    /// the server it warmed is still the one up.
    /// </summary>
    private void PreloadPhotoBooth(CancellationToken stop)
    {
        var server = PhotoBoothServer;
        lock (_photoBoothLock)
        {
            if (_photoBoothPreload is { IsCompleted: false })
                return;
            if (_photoBoothPreload is { IsCompletedSuccessfully: true }
                && _photoBoothPreloadedPort is { } port && server.Address?.Port == port)
                return;
            _photoBoothPreloadedPort = null;
            _photoBoothPreload = Task.Run(async () =>
            {
                var started = Stopwatch.GetTimestamp();
                try
                {
                    await server.CompleteAsync(new JsonObject
                    {
                        ["messages"] = new JsonArray
                        {
                            new JsonObject { ["role"] = "system", ["content"] = PhotoBoothModel.Prompt },
                        },
                        ["max_tokens"] = 1,
                        ["cache_prompt"] = true,
                    }, stop).ConfigureAwait(false);
                    lock (_photoBoothLock) _photoBoothPreloadedPort = server.Address?.Port;
                    _log($"[photo-booth] model preloaded ms={(long)Stopwatch.GetElapsedTime(started).TotalMilliseconds}");
                }
                catch (OperationCanceledException) when (stop.IsCancellationRequested)
                {
                    _log("[photo-booth] model preload stopped");
                    throw;
                }
                catch (Exception ex) when (ex is not OutOfMemoryException)
                {
                    _log($"[photo-booth] model preload failed error={ex.GetType().Name}");
                    throw;
                }
            }, CancellationToken.None);
        }
    }
}
