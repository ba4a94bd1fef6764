/*
 * Builds the speech sessions the view models drive: local or server meetings, online or offline
 * translation, and dictation. It also answers tool calls from a live call, runs startup and
 * sign-in changes, reflects the desktop-control switch, routes Talk, lazily builds the photo
 * booth's parts and tears everything down. Most sessions that take a microphone lease subscribe to
 * `Mic.Suspended` when they are built and unsubscribe from their own `Disposed`, so each handler
 * lives exactly as long as its session. Startup restores auth before tracking the launch, and
 * disposal releases services one after another, ending with the analytics flush and the shared
 * `HttpClient`.
 */
using System;
using System.IO;
using System.Net.Http;
using System.Net.NetworkInformation;
using System.Threading;
using System.Threading.Tasks;
using Cortex.App.Modes.Tour;
using Cortex.Core.Analytics;
using Cortex.Core.Audio;
using Cortex.Core.Auth;
using Cortex.Core.Desktop.BrowserAgent;
using Cortex.Core.Desktop.Offline;
using Cortex.Core.Desktop.Offline.LocalSpeech;
using Cortex.Core.Desktop.Offline.PhotoBooth;
using Cortex.Core.Desktop.Relay;
using Cortex.Core.Desktop.Status;
using Cortex.Core.Features;
using Cortex.Core.Features.Notetake;
using Cortex.Core.Net;
using Cortex.Core.Sessions.Dictation;
using Cortex.Core.Sessions.Notetake;
using Cortex.Core.Sessions.Translate;
using Cortex.Core.Voice;
using Cortex.Core.Voice.ClientTools;
using Cortex.Core.Voice.LocalAgent;
using Cortex.Windows.Audio;
using Cortex.Windows.Audio.Echo;
using Cortex.Windows.Net;
using Cortex.Windows.PhotoBooth;
using Cortex.Windows.Storage;
using Cortex.Wire;
using Cortex.Wire.Analytics;
using Cortex.Wire.Meetings;
using Cortex.Wire.Voice;

namespace Cortex.App.Composition;

/// <summary>
/// Composition root for the Windows client. Exposes the speech sessions the
/// platform-neutral view models drive (<see cref="DictationSession"/>,
/// <see cref="TranslateSession"/>, <see cref="NotetakeSession"/>) with Windows audio.
/// </summary>
public sealed partial class AppServices : IAsyncDisposable
{
    /// <summary>
    /// Hands the notice a loader delegate for the disclosure clip under the app's `Meetings` folder
    /// rather than the loaded clip, so reading the file is left to the notice; playback goes to the
    /// currently picked output device.
    /// </summary>
    MeetingConsentNotice NewConsentNotice()
    {
        var player = new WasapiClipPlayer(PickedOutput);
        return new MeetingConsentNotice(player,
            () => MeetingConsentNotice.LoadClip(Path.Combine(AppContext.BaseDirectory, "Meetings", "recording-disclosure.mp3")),
            _log);
    }

    // One meeting session, two places to build it from: the toggle's `MeetingEntry` path (chosen by
    // whether near the machine, the key, and the profile, decided where those are known), and the
    // card's example drive, which has neither and always wants the offline meeting. A session decides
    // its remote's setup when it starts from what it was told, so the example's choice has to reach
    // it; the rest of the graph (the lease, the recognizer, the notes) does not change between the two.
    LocalMeetingSession CreateLocalMeetingSession(bool forTour = false) {
        // The same baked profile feeds the engines, the notes and the session itself, so every
        // part of one meeting agrees on models and budget.
        var profile = LocalMeetingProfile.Baked;
        ISystemAudioSource? loopback = null;
        // On the tour path `TourSystemAudio` receives a factory, so the loopback is created, and
        // `loopback` assigned, only when that factory runs; otherwise the loopback is created
        // right here.
        var system = forTour ? TourSystemAudio(() => loopback = CreateMeetingLoopback()) : loopback = CreateMeetingLoopback();
        // Echo-only cancellation at 16 kHz with a 100 ms hold; the call can return null, which the
        // server path below logs as unavailable.
        var aec = WebRtcEchoCanceller.TryCreateEchoOnly(16_000, 100, out var aecNote);
        // The tour primes the recognizer with its own keyterms so the scripted words are heard; a
        // normal meeting gets none.
        var speech = LocalSpeech().WithKeyterms(forTour ? TourKeyterms.On(ModeTourEar.Client) : SpeechKeyterms.None);
        // One engine for both sides only when both run the corrected model; the small stand-in keeps
        // its two-process shape, one per side, for now.
        var mixed = profile.TranscribeMic == "local:flux"
            && profile.TranscribeSystem == "local:flux"
                ? new MixedMeetingHearing(mic => new LocalMeetingEngine(LocalModelEngine, LocalModelServer, profile,
                    recognizerFor: model => new LocalMeetingRecognizer(mic, model, SpeechEdits.NoteNames(), OfflineRecognizer.Prompt, spoken: LocalDictationModel.SpokenPrompt, log: _log),
                    log: _log), speech, 16_000, _log)
                : null;
        // The notes' budget is derived from the machine's RAM through the profile, so smaller
        // machines get a smaller budget.
        var notes = new LocalMeetingNotes(MeetingNotesServer, profile, profile.Budget(LocalModels.Hardware.RamGb), _log);
        // Two engine factories, one for the microphone side and one for the loopback side, each
        // wrapping its own recognizer over that side's audio.
        var session = new LocalMeetingSession(Mic.Lease(MicRole.Meeting), system, aec,
            mic => new LocalMeetingEngine(LocalModelEngine, LocalModelServer, profile,
                recognizerFor: model => new LocalMeetingRecognizer(mic, model, SpeechEdits.NoteNames(), OfflineRecognizer.Prompt, spoken: LocalDictationModel.SpokenPrompt, log: _log),
                log: _log),
            loopback => new LocalMeetingEngine(LocalModelEngine, LocalModelServer, profile,
                recognizerFor: model => new LocalMeetingRecognizer(loopback, model, SpeechEdits.NoteNames(), OfflineRecognizer.Prompt, spoken: LocalDictationModel.SpokenPrompt, log: _log),
                log: _log), notes, LocalMeetings, OfflineActions,
            new LocalMeetingOptions(Auth.CurrentUserId ?? "") {
                Log = _log,
                Saved = meeting => WhenFinished(meeting, TalkAction.MeetingNotes),
                WritesNoMarkdown = forTour,
                // The strip listens for the user's own words once the notes are down, so hearing those right is the difference between the strip firing and not
                Cue = forTour ? ModeTourLiveAudio.SaysNext : null,
                CueHeard = forTour ? TourAnswers.NoticeCue : null,
                // The whole point of the demo is the notes showing as they arrive, and a housekeeping pass quieting for the length of it
                SummaryOn = forTour ? () => true : () => _houseSummariesOn,
                NotesEachLine = forTour,
                NotesRest = forTour ? TourNotesRest : TimeSpan.Zero,
                // A question said out loud opens with the wake phrase, as the offline commands do.
                AskedAfter = OfflineWakePhrase.Alone(WakeWord.Phrase, 0.2),
            }, profile);
        LocalMeetingOpens();
        // Records whether this open meeting is the tour's; the entry is removed again when the
        // session is disposed.
        openLocalMeetings[session] = forTour;
        // Only tour meetings are followed until they are saved.
        if (forTour) TrackTourMeetingOnceSaved(session);
        // One chat at a time: this meeting's recognizer opens the same weights the model's own copy holds
        if (LocalModelServer.IsRunning || LocalModelServer.IsStarting) {
            _log("[local-model] a meeting recorded offline opens; the commands' copy unloads");
            // Stops the commands' model server so the meeting's recognizer is the only one holding
            // the weights while the meeting is open.
            LocalModelServer.Stop();
        }
        // Subscribed per session and removed in `Disposed`; without the removal, a disposed
        // meeting's handler would keep receiving endpoint suspensions.
        Mic.Suspended += AudioEndpointsSuspended;
        session.Disposed += () => {
            openLocalMeetings.Remove(session);
            Mic.Suspended -= AudioEndpointsSuspended;
        };
        return session;
    }

    /// <summary>
    /// Server-side meeting: WASAPI loopback as the system side, the meeting's microphone lease, and
    /// the same echo-only canceller as the local path.
    /// </summary>
    NotetakeSession CreateServerMeetingSession() {
        var loopback = new WasapiLoopbackSource();
        loopback.Log += _log;
        // The field is overwritten on every call, so it always refers to the most recently built
        // server meeting's loopback.
        _meetingLoopback = loopback;
        // Unlike the local path, the canceller's outcome is logged here, including the reason when
        // it is unavailable.
        var aec = WebRtcEchoCanceller.TryCreateEchoOnly(16_000, 100, out var aecNote);
        _log(aec is null ? $"[meeting] system echo reference outcome=unavailable reason={aecNote}"
            : "[meeting] system echo reference=webrtc-aec3 hold=100ms outcome=ok");

        // Options carry the user's first name and IANA time zone and tag the capture as system
        // loopback, so the server knows both sides are in the stream.
        var session = new NotetakeSession(CallSocket, Mic.Lease(MicRole.Meeting), Minter,
            new NotetakeService(Api),
            new NotetakeSessionOptions(Config.VoiceAgentWsUrl) {
                DisplayName = Auth.Claims?.FirstName,
                TimeZone = LocalTimeZone.IanaId(),
                Analytics = Analytics,
                Platform = ClientPlatform.WINDOWS,
                Capture = MeetingCapture.MeetingCaptureSystemLoopback,
                SpokenLanguages = SpokenLanguagesForSession,
                Log = _log,
            }, systemAudio: loopback, echoCanceller: aec);
        Mic.Suspended += AudioEndpointsSuspended;
        // Same pairing as the local meeting: the suspension handler is detached once the session
        // is disposed.
        session.Disposed += () => Mic.Suspended -= AudioEndpointsSuspended;
        return session;
    }

    /// <summary>
    /// Local is preferred only when the local-meetings switch is off and the network preflight has
    /// kept an offline verdict; sign-in and the recorder switch are passed through for
    /// `MeetingRecorder.Entry` to decide.
    /// </summary>
    public MeetingEntry MeetingEntry() =>
        MeetingRecorder.Entry(Auth.IsSignedIn, MeetingRecorderOn,
            localPreferred: !LocalMeetingsOn && NetworkPreflight.LooksOfflineKept());

    public ITranslateSession CreateTranslateSession()
    {
        // The offline flag wins outright; nothing below runs and no server socket is created.
        if (OfflineTranslateOn)
            return CreateOfflineTranslateSession();
        // Each translate session gets a fresh socket from `CallSocket`, its own Translate-role
        // lease, and delegates that read the mic's busy state and the intro setting when the
        // session asks.
        var session = new TranslateSession(CallSocket,
            Mic.Lease(MicRole.Translate),
            Minter,
            new TranslateSessionOptions(Config.VoiceAgentWsUrl) {
                Voice = TranslateVoiceForSession,
                MicBusy = () => Mic.Busy,
                Introduce = () => Settings.ResolveTranslateIntro(Cortex.Wire.Sessions.SessionIntroStates.Greeted),
            });
        // Only a displaced microphone ends it; a call held while the server is reachable keeps it going.
        var suspendedFor = MicSuspendedFor(MicRole.Translate, session);
        // The handler comes from `MicSuspendedFor`, bound to this role and session, and is removed
        // on dispose like the others.
        Mic.Suspended += suspendedFor;
        session.Disposed += () => Mic.Suspended -= suspendedFor;
        // Logs are tagged "server" here and "offline" below, so the two translate paths can be
        // told apart in one log.
        TranslateLog.Attach(session, _log, "server");
        return session;
    }

    OfflineTranslateSession CreateOfflineTranslateSession()
    {
        // The recognizer is passed as a factory, so the Translate lease is only taken when the
        // session builds its recognizer.
        var session = new OfflineTranslateSession(
            // The line's own recognizer over its own capture, rather than the shared one the
            // Command task already holds open against the microphone.
            () => new LocalFirstRecognizer(OfflineRecognizer, LocalSpeech(), "en",
                () => Mic.Lease(MicRole.Translate), _log),
            LocalModelEngine,
            OfflineSpeaker,
            null,
            _log);
        // Only a Translate-role suspension interrupts; other roles and the matching resume
        // (`suspended == false`) are ignored.
        void OnSuspended(MicRole role, bool suspended) {
            if (role == MicRole.Translate && suspended) session.Interrupt();
        }
        Mic.Suspended += OnSuspended;
        session.Disposed += () => Mic.Suspended -= OnSuspended;
        TranslateLog.Attach(session, _log, "offline");
        return session;
    }

    /// <summary>
    /// Dictation subscribes to no suspension event; it only asks, through `CallInProgress`, whether
    /// a call currently holds the microphone.
    /// </summary>
    public DictationSession CreateDictationSession()
    {
        return new DictationSession(CallSocket,
            Mic.Lease(MicRole.Dictation),
            Minter,
            new DictationSessionOptions(Config.VoiceAgentWsUrl) {
                CallInProgress = () => Mic.CallHoldsMic,
                SpokenLanguages = SpokenLanguagesForSession,
            });
    }

    /// <summary>
    /// Builds a new socket for each session, so sessions never share a connection; keepalive
    /// interval and pong deadline come from `VoiceKeepAlive`.
    /// </summary>
    static ClientWebSocketVoiceSocket CallSocket() =>
        new ClientWebSocketVoiceSocket(VoiceKeepAlive.Interval, VoiceKeepAlive.PongDeadline);

    /// <summary>
    /// Resolves a function call in a fixed order: client tools first, then desktop function calls,
    /// and anything else gets the engine's "unavailable" result. Only the desktop branch catches
    /// exceptions, turning the message into an error result; a client-tool failure propagates to
    /// the caller.
    /// </summary>
    async Task AnswerAsync(CallEngine engine, ClientToolDispatcher tools, FunctionCallRequest request)
    {
        string result;
        if (tools.Handles(request.Name))
        {
            result = await tools.ExecuteAsync(request.Name, request.ArgumentsJson).ConfigureAwait(false);
        }
        else if (DesktopFunctionCalls.Handles(request.Name))
        {
            try
            {
                result = await Calls.ExecuteLocalAsync(request.Name, request.ArgumentsJson, request.CallId,
                    (DesktopTaskStatus status) => {
                        var frame = status.VoiceFrame();
                        if (frame is not null) engine.SendDesktopTaskStatus(frame);
                    }).ConfigureAwait(false);
            }
            catch (Exception e)
            {
                _log($"[tools] {request.Name} failed: {e.Message}");
                result = DesktopFunctionCalls.Error(e.Message);
            }
        }
        else
        {
            result = CallEngine.UnavailableResult(request.Name);
        }
        // Returns once the engine accepts the result or the tool is anything other than
        // `work_on_my_mac`. For example, `work_on_my_mac` finishing after the call ended gets
        // `false` from `SubmitFunctionResult`, so its result is sent over the link and announced
        // instead.
        if (engine.SubmitFunctionResult(request.CallId, result) || request.Name != "work_on_my_mac")
            return;
        _log($"[tools] {request.Name} ({request.CallId}) finished after its call; sending it over the link");
        Link.SendOutlivedResultAsync(request.CallId, result);
        DesktopResultOutlivedCall?.Invoke(request.CallId, result);
    }

    /// <summary>
    /// Raised with the call id and the result of a desktop task that finished after its call ended.
    /// </summary>
    public event Action<string, string>? DesktopResultOutlivedCall;

    /// <summary>
    /// A launch with no stated source counts as coming from the icon.
    /// </summary>
    public Task StartAsync() => StartAsync("icon");

    public async Task StartAsync(string launchSource)
    {
        if (!Quiet)
            Updates.Start();
        // The app catalogue is read once now, as the offline session warms it, so typed text names an app step from launch.
        OfflineApps()?.RefreshAsync(default);
        KeepSpeechServerWithWorkOffline();
        KeepSpeechServerDownloaded();
        KeepVoiceRuntimeWithTalk();
        ReleaseOfflinePartsWithWorkOffline();
        // `Restoring` is true only while auth restores; the `finally` clears it even if the
        // restore throws.
        Session.Restoring = true;
        try
        {
            await Auth.RestoreAsync().ConfigureAwait(false);
        }
        finally
        {
            Session.Restoring = false;
        }
        // The launch is tracked after the restore, so it is recorded with the restored sign-in
        // state.
        Session.TrackLaunch(launchSource);
        // Anonymous flags are awaited before the signed-in branch; the user refresh, vault
        // provisioning and link start below are not awaited.
        await Flags.EnsureAnonymousSyncAsync().ConfigureAwait(false);
        if (Auth.IsSignedIn)
        {
            Flags.RefreshUserAsync();
            VaultProvisioning.ProvisionIfNeededAsync(Auth.CurrentUserId);
            StartLink();
            // Quiet skips the wake word and the offline recognizer download even when signed in.
            if (!Quiet)
            {
                WakeWord.Activate();
                if (DesktopControlOn)
                    OfflineRecognizer.BeginDownload();
            }
        }
        if (!Quiet)
        {
            BrowserAgent.PrepareAsync();
            // Every flag change prepares the browser agent again, since flags can change what it
            // needs.
            Flags.Changed += () => BrowserAgent.PrepareAsync();
            // Turning Work offline on, wherever it is turned on, fetches the booth's vision support when it comes along.
            WorkOffline.Changed += () =>
            {
                // Fire-and-forget: the fetch runs only when the change leaves Work offline on.
                if (WorkOffline.IsOn) _ = PhotoBoothBundle.WorkOfflineTurnedOnAsync();
            };
        }
    }

    /// <summary>
    /// The signed-in path repeats StartAsync's signed-in branch, except that it does not start the
    /// offline recognizer download and alone starts the allowed local MCP servers. Any other state tears down the wake word, the pending setup
    /// task, flags and the link, and forgets saved screenshots and unsaved call pictures.
    /// </summary>
    void OnAuthChanged(AuthState state)
    {
        if (state is AuthState.SignedIn)
        {
            Flags.RefreshUserAsync();
            VaultProvisioning.ProvisionIfNeededAsync(Auth.CurrentUserId);
            StartLink();
            if (!Quiet)
            {
                WakeWord.Activate();
                // The local MCP servers the person allowed start again at sign-in, here alone: a restored
                // session signs in through here too, so each starts once.
                _ = LocalMcpRelay.StartAllowedAsync();
            }
            return;
        }
        // Teardown for any state other than signed in: wake word and local MCP servers first, then
        // the pending setup task, the translate tool, flags and the link, and last the saved
        // screenshots and unsaved call pictures.
        WakeWord.Deactivate();
        LocalMcpRelay.StopAll();
        Setup.DiscardTask();
        _translateTool?.Dispose();
        Flags.Reset();
        Link.StopAsync();
        FinishedScreenshots.Forget(CortexPaths.Screenshots, _log);
        FinishedScreenshots.Forget(CortexPaths.UnsavedCallPictures, _log);
    }

    public void SetDesktopControlEnabled(bool on)
    {
        // A repeated value is a no-op, so neither analytics event fires twice for the same
        // setting.
        if (DesktopSettings.DesktopControlEnabled == on)
            return;
        DesktopSettings.DesktopControlEnabled = on;
        Analytics.Track(AnalyticsEvent.SettingChanged, new[] {
            AnalyticsProperty.Enum("setting", "desktop_control"),
            AnalyticsProperty.Enum("value", on ? "on" : "off"),
        });
        if (on)
        {
            // Turning the switch on is also reported as the accessibility permission granted from
            // the settings stage.
            Analytics.Track(AnalyticsEvent.PermissionResult, new[] {
                AnalyticsProperty.Enum("permission", "accessibility"),
                AnalyticsProperty.Enum("outcome", "granted"),
                AnalyticsProperty.Enum("stage", "settings"),
            });
        }
        ReflectDesktopControl();
    }

    public void TrackSettingChanged(string setting, bool on)
    {
        Analytics.Track(AnalyticsEvent.SettingChanged, new[] {
            AnalyticsProperty.Enum("setting", setting),
            AnalyticsProperty.Enum("value", on ? "on" : "off"),
        });
    }

    void StartLink()
    {
        // The link only runs with desktop control on and outside Quiet; callers check sign-in
        // first.
        if (DesktopControlOn && !Quiet)
            Link.Start();
    }

    void ReflectDesktopControl()
    {
        // The browser agent stops when signed out or when desktop control is off.
        if (!Auth.IsSignedIn || !DesktopControlOn)
            BrowserAgent.Stop(BrowserAgentStopReason.Disabled);
        // The link is only started or stopped while signed in; a signed-out link is handled by
        // `OnAuthChanged`.
        if (Auth.IsSignedIn)
        {
            if (DesktopControlOn && !Quiet)
                Link.Start();
            else
                Link.StopAsync();
        }
        // After the services, the user property, the `DesktopControlChanged` listeners and setup
        // are updated, so listeners see the new state.
        Analytics.SetUserProperties(new AnalyticsUserProperties { DesktopControlEnabled = DesktopControlOn });
        DesktopControlChanged?.Invoke();
        Setup.Notify();
    }

    public async ValueTask DisposeAsync()
    {
        // Pending translated calls are flushed and the auth handler removed before any service is
        // released.
        _translatedCalls.Flush();
        Auth.StateChanged -= OnAuthChanged;
        Updates.Dispose();
        WakeWord.Dispose();
        await BrowserAgent.DisposeAsync().ConfigureAwait(false);
        browserAgentGateway.Dispose();
        await Spotter.DisposeAsync().ConfigureAwait(false);
        await OfflineRecognizer.DisposeAsync().ConfigureAwait(false);
        WindowsMl.Cancel();
        await LocalThink.DisposeAsync().ConfigureAwait(false);
        NpuLoad.Dispose();
        await WindowsMlServer.DisposeAsync().ConfigureAwait(false);
        await LocalModelServer.DisposeAsync().ConfigureAwait(false);
        // `_coding` is disposed only if it was ever created, so shutdown does not build it just to
        // dispose it.
        if (_coding.IsValueCreated)
            await _coding.Value.DisposeAsync().ConfigureAwait(false);
        await VisionModelServer.DisposeAsync().ConfigureAwait(false);
        await DisposePhotoBoothAsync().ConfigureAwait(false);
        LocalModels.Dispose();
        Vision.Dispose();
        MicOwnership.Dispose();
        await Link.DisposeAsync().ConfigureAwait(false);
        LocalMcpRelay.Dispose();
        LocalMcp.Dispose();
        Samples.Dispose();
        ReadAloud.Dispose();
        MeetingSpokenAnswers.Dispose();
        await DisposePushToTalkAsync().ConfigureAwait(false);
        await Audio.DisposeAsync().ConfigureAwait(false);
        AudioEndpoints.Dispose();
        Hands.Dispose();
        // The final analytics flush is bounded by `HeapAnalytics.ExitFlushWait`; any failure, a
        // timeout included, is swallowed so shutdown still reaches the disposals after it.
        if (_heap is not null)
        {
            try
            {
                await _heap.FlushAsync().WaitAsync(HeapAnalytics.ExitFlushWait).ConfigureAwait(false);
            }
            catch (Exception)
            {
            }
            _heap.Dispose();
        }
        // The shared `HttpClient` is released last, after everything above.
        Http.Dispose();
    }

    public event Action? OfflineTalkAnswered;

    /// <summary>
    /// Recomputed on every read from Work offline, the online setting, whether offline commands may
    /// run and the runtime's last check.
    /// </summary>
    public TalkPath TalkPathNow =>
        OfflineTalkRoute.Decide(WorkOffline.IsOn, TalksOnThisPcOnline, OfflineCommandsMayRun, VoiceRuntime.LastCheck);

    /// <summary>
    /// Returns true only for the this-PC path. Any other path returns false; with Work offline on
    /// it also logs why and, outside Quiet and with no bench, refreshes the voice runtime check.
    /// </summary>
    public bool RouteTalkStart()
    {
        var path = TalkPathNow;
        if (path == TalkPath.ThisPc)
            return true;
        if (!WorkOffline.IsOn)
            return false;
        _log(OfflineTalkRoute.Line(path, VoiceRuntime.LastCheck, "start"));
        if (!Quiet && Bench is null)
            VoiceRuntime.RefreshAsync();
        return false;
    }

    /// <summary>
    /// Every path other than Cloud marks the call as talking on this PC.
    /// </summary>
    CallAIConfiguration TalkCallAI() => NextCallAI with { TalkOnThisPc = TalkPathNow != TalkPath.Cloud };

    IVoiceSocket RuntimeCallSocket()
    {
        var socket = LocalAgentCallSocket();
        // Without Work offline the plain local-agent socket is used; with it, the socket is
        // wrapped with a readiness check against the direct agent URL.
        if (!WorkOffline.IsOn)
            return socket;
        return new ReadyRuntimeSocket(socket,
            ct => new LocalAgentCheck(Http).RunAsync(NextCallAI.DirectAgentUrl, null, ct),
            VoiceRuntime.Heard,
            _log);
    }

    /// <summary>
    /// Double-checked lazy creation: the field is read once outside the lock, and only when it is
    /// still null is it re-checked and built under `_photoBoothLock`.
    /// </summary>
    public PhotoBoothWall PhotoBoothWall
    {
        get
        {
            var wall = _photoBoothWall;
            if (wall is not null)
                return wall;
            lock (_photoBoothLock)
            {
                if (_photoBoothWall is null)
                {
                    var defaultRoot = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "Cortex");
                    // Old photos are moved only when the data root is the default
                    // LocalApplicationData "Cortex" folder, compared as full paths ignoring case;
                    // a custom root skips the move.
                    if (string.Equals(Path.GetFullPath(CortexPaths.Root), Path.GetFullPath(defaultRoot), StringComparison.OrdinalIgnoreCase))
                        PhotoBoothWall.MoveOld(PhotoBoothAlbum.OldFolder, PhotoBoothAlbum.Folder, _log);
                    // The wall is built over the album folder with the value 500.
                    _photoBoothWall = new PhotoBoothWall(PhotoBoothAlbum.Folder, 500, null, _log);
                }
                return _photoBoothWall;
            }
        }
    }

    /// <summary>
    /// Built on first read; as a side effect it stores the launcher in `_photoBoothLauncher`, which
    /// the retry and revive code below read.
    /// </summary>
    public LlamaServer PhotoBoothServer =>
        _photoBoothServer ??= new LlamaServer(
            PhotoBoothModel.FilesFrom(LocalModels),
            _photoBoothLauncher = new PhotoBoothLauncher(
                new ProcessLlamaLauncher(_log, Path.Combine(LocalModels.Root, PhotoBoothPidFile)),
                AboveNormal,
                Path.Combine(PhotoBoothAlbum.Folder, "slots") + Path.DirectorySeparatorChar),
            null, null, null, _log);

    public PhotoBoothJudgeServer PhotoBoothJudge =>
        _photoBoothJudge ??= new PhotoBoothJudgeServer(LocalModels,
            Path.Combine(LocalModels.Root, PhotoBoothJudgePidFile),
            PhotoBoothJudgeHttp,
            _log,
            PhotoBoothJudgeClient.Mode.Local,
            null, null, true);

    /// <summary>
    /// No proxy and no redirects; `HttpClient`'s own timeout is disabled, so any time limit has to
    /// come from the caller's cancellation.
    /// </summary>
    HttpClient PhotoBoothJudgeHttp =>
        _photoBoothJudgeHttp ??= new HttpClient(new SocketsHttpHandler { UseProxy = false, AllowAutoRedirect = false })
        {
            Timeout = Timeout.InfiniteTimeSpan,
        };

    /// <summary>
    /// Downloads learn what is needed now and what can come later from the models root, check
    /// network availability and free space before fetching, and treat the runtime as present when
    /// `LocalModels.Runtime()` is non-null.
    /// </summary>
    public PhotoBoothDownloads PhotoBoothDownloads =>
        _photoBoothDownloads ??= new PhotoBoothDownloads(Http,
            PhotoBoothDownloads.Needed(LocalModels.Root),
            PhotoBoothDownloads.Later(LocalModels.Root),
            NetworkInterface.GetIsNetworkAvailable,
            FreeBytes,
            null, null, _log)
        {
            Runtime = new PhotoBoothRuntimeStep(() => LocalModels.Runtime() is not null, GetRuntimeAsync),
        };

    /// <summary>
    /// Free space on the drive holding `folder`, or null when the path or drive cannot be read;
    /// exceptions of other types propagate.
    /// </summary>
    static long? FreeBytes(string folder)
    {
        try
        {
            return new DriveInfo(Path.GetPathRoot(Path.GetFullPath(folder))!).AvailableFreeSpace;
        }
        catch (Exception e) when (e is IOException or ArgumentException or UnauthorizedAccessException)
        {
            return null;
        }
    }

    /// <summary>
    /// The booth's model fetch is not cancellable.
    /// </summary>
    public Task<bool> GetPhotoBoothModelsAsync() => PhotoBoothDownloads.GetAsync(CancellationToken.None);

    /// <summary>
    /// Built on first read of `PhotoBoothBundle` and reused after that.
    /// </summary>
    Cortex.App.Settings.PhotoBoothOfflineBundle? _photoBoothBundle;

    /// <summary>The booth's vision support that comes along with Work offline: the offline page's, fetched when Work offline turns on.</summary>
    public Cortex.App.Settings.PhotoBoothOfflineBundle PhotoBoothBundle => _photoBoothBundle ??= new(PhotoBoothDownloads, KeyValues,
        async () => await PhotoBoothUnfitAsync(), GetPhotoBoothModelsAsync, _log);

    /// <summary>
    /// False until the server has been built; after that, down means not loaded, not starting and
    /// not running.
    /// </summary>
    public bool PhotoBoothModelDown
    {
        get
        {
            var server = _photoBoothServer;
            return server is not null && !server.IsLoaded && !server.IsStarting && !server.IsRunning;
        }
    }

    /// <summary>
    /// Turns slots off on an existing launcher, tries a revive, logs the outcome as 1 or 0, then
    /// prepares and preloads again.
    /// </summary>
    public void RetryPhotoBoothModel()
    {
        var launcher = _photoBoothLauncher;
        if (launcher is not null)
            launcher.SlotsOff = true;
        var revived = RevivePhotoBoothModel();
        _log($"[photo-booth] model retry slots=off revived={(revived ? 1 : 0)}");
        PhotoBoothServer.Prepare();
        PreloadPhotoBooth(CancellationToken.None);
    }

    /// <summary>
    /// The revive is told whether the model files are present and a runtime exists.
    /// </summary>
    bool RevivePhotoBoothModel() =>
        PhotoBoothLauncher.Revive(PhotoBoothServer, _photoBoothLauncher,
            PhotoBoothModel.Present(LocalModels.Root) && LocalModels.Runtime() is not null);

    /// <summary>
    /// A booth counts as used before once its warm-up times file exists.
    /// </summary>
    public bool PhotoBoothTakenBefore => File.Exists(PhotoBoothWarmupTimesFile);

    /// <summary>
    /// Stop, prepare and preload run in that order on the thread pool, so the caller does not block
    /// on a restart.
    /// </summary>
    void RestartPhotoBoothModel()
    {
        var server = PhotoBoothServer;
        _ = Task.Run(() =>
        {
            server.Stop();
            server.Prepare();
            PreloadPhotoBooth(CancellationToken.None);
        });
    }

    public string PhotoBoothWarmupTimesFile => Path.Combine(PhotoBoothAlbum.Folder, "warmup.json");

    /// <summary>
    /// Each pid or boost-note file still on disk points to leftovers from an earlier run; each
    /// cleanup runs on its own background task, and missing files are skipped.
    /// </summary>
    void KillStalePhotoBoothServer()
    {
        var pid = Path.Combine(LocalModels.Root, PhotoBoothPidFile);
        if (File.Exists(pid))
            _ = Task.Run(() => { ProcessLlamaLauncher.KillStale(pid, _log); });
        var judgePid = Path.Combine(LocalModels.Root, PhotoBoothJudgePidFile);
        if (File.Exists(judgePid))
            _ = Task.Run(() => { ProcessLlamaLauncher.KillStale(judgePid, _log); });
        var boost = PhotoBoothBoostNote;
        if (File.Exists(boost))
            _ = Task.Run(() => { PhotoBoothBoost.Recover(boost, _log); });
    }
}
