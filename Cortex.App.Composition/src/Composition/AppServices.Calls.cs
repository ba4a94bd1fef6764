using System.Runtime.InteropServices;
using Cortex.App.ViewModels;
using Cortex.Core.Analytics;
using Cortex.Core.Audio;
using Cortex.Core.Desktop;
using Cortex.Core.Desktop.Access;
using Cortex.Core.Desktop.BrowserAgent;
using Cortex.Core.Desktop.Capture;
using Cortex.Core.Desktop.Hands;
using Cortex.Core.Desktop.Kill;
using Cortex.Core.Desktop.Offline;
using Cortex.Core.Desktop.Offline.LocalSpeech;
using Cortex.Core.Desktop.Offline.Slides;
using Cortex.Core.Desktop.Relay;
using Cortex.Core.Desktop.Rung0;
using Cortex.Core.Desktop.UndoLog;
using Cortex.Core.Features;
using Cortex.Core.Features.CallHistory;
using Cortex.Core.Features.Notetake;
using Cortex.Core.Features.Privacy;
using Cortex.Core.Features.VoiceStyle;
using Cortex.Core.Voice;
using Cortex.Wire;
using Cortex.Wire.Analytics;
using Cortex.Wire.Voice;
using Cortex.Core.Sessions.Notetake;
using Cortex.Core.Sessions.Translate;
using Cortex.Core.Features.Profile;
using Cortex.Core.Desktop.Shortcuts;
using Cortex.Core.Desktop.Safety;
using Cortex.Core.Features.Mcp;
using Cortex.Core.Voice.ClientTools;
using Cortex.Core.Features.Mcp.Coding;
using Cortex.Core.Features.Mcp.Coding.Jobs;
using Cortex.Core.Features.Support;
using Cortex.Core.Features.CallHistory.Recovery;
using Cortex.Core.Features.Quota;
using Cortex.Core.Voice.LocalAgent;
using Cortex.Core.WakeWord;
using Cortex.App.Modes.Tour;
using Cortex.Windows.Hands;
using Cortex.Windows.Shell;
using Cortex.Windows.Storage;
using Velopack;
using Cortex.Windows.Updates;

namespace Cortex.App.Composition;

public sealed partial class AppServices : IAsyncDisposable
{
    public Func<bool> DemoModeOn { get; set; } = static () => false;

    /// <summary>One per call.</summary>
    public CallEngine CreateEngine()
    {
        CallEngine? created = null;

        // The minter's predicate is read again each time it is asked, so a settings change or a
        // network drop applies to the next classification without a new engine.
        var engine = new CallEngine(
            () => CallSocket(),
            Mic.Lease(MicRole.Call),
            new CallMinter(
                () => Features.UserSettings.LocalCallClassificationOn && !OfflineIntent.OfflineEnough(Network),
                Minter),
            new CallEngineOptions(LocalVoiceAgent.ServerFor(Features.UserSettings, Config.VoiceAgentWsUrl))
            {
                ClientTools = ClientTools,
                Log = _log,
                HostHandles = name =>
                    DesktopFunctionCalls.Handles(name) || ClientToolAdvertising.IsExecutable(name)
                    || LocalMcpRelay.ToolNames.Contains(name),
                DisplayName = Auth.Claims?.FirstName,
                VoiceSettings = () => MintVoiceSettings.From(Features.UserSettings),
                AIConfiguration = TalkCallAI,
                HoldLocalThink = LocalThink.Hold,
                Analytics = Analytics,
                LaunchSource = TakeLaunchSource(),
                ClaimFirstEver = Markers.ClaimFirstSession,
                DecideMcpAction = new McpService(Api).DecideActionAsync,
                DesktopMode = DesktopMode,
                StopLocalRun = Runner.StopForDesktopModeEnd,
                ReadScreenContext = Hands.ReadScreenContext,
                ProbeMic = cancellation => MicProbe.For(Mic).ProbeAsync(cancellation),
                MicSwitches = () => Mic.DeviceSwitches
            });

        // The latest engine and its capture replace any earlier ones. Only the newest call is
        // reachable through these fields.
        created = engine;
        _callEngine = engine;
        // One controller for the main call AND any button reach.
        var capture = CreateCapture(engine);
        _capture = capture;

        // Tools are built after the capture because the dictation tools drive that same
        // controller.
        var tools = CreateClientTools(engine, capture);
        // The handler checks in a fixed order: job progress, then MCP reaches, then desktop
        // intents that need dispatch, then client tools, then desktop control, and finally the
        // generic result. Each branch that hands off returns straight away, so a request is never
        // answered twice.
        engine.FunctionCallRequested += async request =>
        {
            // A background job we started has finished: hand the result straight to Cortex.
            if (request.Name == Cortex.Core.Voice.ClientTools.JobProgress.ToolName)
            {
                // Not awaited, so the engine's event returns at once and the routed call does the
                // answering.
                _ = Cortex.Core.Voice.ClientTools.JobProgress.RouteToRunningTaskAsync(
                    request.ArgumentsJson, Runner, engine, _log);
                return;
            }

            // One auth path for HTTP and socket reaches. The shell must not receive coding
            // tokens or invent desktop results; it only learns whether the task is live.
            if (Cortex.Core.Features.Mcp.McpToolResult.MightServe(request.Name))
            {
                _ = Runner.AnswerReachedToolAsync(
                    request.Id, Cortex.Core.Desktop.Rung0.ReachedTaskState.BlockingDispatch, engine);
                return;
            }

            // Malformed ArgumentsJson makes JsonDocument.Parse throw here, before any result is
            // sent.
            var intent = DesktopFunctionCalls.IntentFrom(
                request.Name,
                System.Text.Json.JsonDocument.Parse(request.ArgumentsJson),
                _log);
            // Only null, CopyText and ControlWindow go on to the paths below. Every other intent
            // is answered with the blocking-dispatch state and nothing runs here.
            if (intent is not (null or CopyText or ControlWindow))
            {
                _ = Runner.AnswerReachedToolAsync(
                    request.Id, Cortex.Core.Desktop.Rung0.ReachedTaskState.BlockingDispatch, engine);
                return;
            }

            if (ClientToolAdvertising.IsExecutable(request.Name) || tools.Handles(request.Name))
            {
                // Cancelled on pause/end/refresh like every other call-tied step.
                _ = tools.DispatchAsync(
                    request.Id, request.Name, request.ArgumentsJson, Runner.LatestStepScope, engine);
                return;
            }

            (string Spoken, bool Flashed)? outcome = null;
            // Stays null unless the name is a known desktop control action and an intent can be
            // built for it.
            outcome = DesktopControlActions.IsKnown(request.Name) && IntentFor(request) is { } known
                ? await Runner.VerboseRouteAsync(
                    known, sink: null, acknowledge: _ => true, Runner.LatestStepScope, _capture, text: null,
                    claimedConfirmed: DesktopControlActions.User(request.ArgumentsJson).Confirmed)
                : null;
            // A reach the context engine can serve from its own memory.
            if (request.Name == McpToolResult.LocalFetch
                && outcome is not ({ Spoken: not null, Flashed: not true } or { Spoken: not null, Flashed: false }))
            {
                // The pattern above amounts to "no spoken text without a flash". A null outcome, a
                // null Spoken or a Flashed of true all send the local fetch to the context engine
                // instead of the reply below.
                _ = ServeReachWithLocalCortex(request, engine);
                return;
            }

            // When no desktop route ran, the reply is the generic MCP outcome for the tool name.
            engine.SendToolResult(request.Id, request.Name,
                System.Text.Json.JsonSerializer.SerializeToElement(new
                {
                    outcome = outcome is not null
                        ? DesktopControlResult.Outcome(outcome.Value.Spoken, outcome.Value.Flashed)
                        : McpToolResult.Outcome(request.Name)
                }));
        };

        // "stop": the browser worker stops.
        engine.BrowserAgentStopRequested += reason =>
            _ = BrowserAgent.StopAsync(TimeSpan.FromSeconds(2), reason);

        // One place opens a call's links, by its purpose.
        engine.OpenLinkRequested += OpenLink;

        // A start can die with no ServerError behind it — this turns that silence into the call's alerting state.
        engine.StartFailed += reason => FailStart(reason, TodayCostSource);

        engine.StateChanged += state =>
        {
            // CallEdge must already be set when the first state arrives, or this throws.
            CallEdge!.Advance(state.EdgeAnswering);
            // A route has been decided — from here a stop has to reach whatever is answering.
            if (state.EdgeAnswering == true && LocalRoute(state) is { } route) CallHands?.Bind(route);
        };
        // The call's mic, registered so we can ask it to drop the device — and invite it back
        // when we are done. An adapter, because the call cannot know about use cases.
        MicOwnership.Track(new CallEngineMicOwnership(engine));

        // Subscribed last, so the recorder sees each state after the capture and edge handlers
        // have run. Multicast delegates fire in subscription order.
        RecordCall(engine);

        return engine;
    }

    public event Action<CallRecord>? CallFinished;

    public event Action? CallStartedOffline;

    /// <summary>
    /// Offline steps never wait to bring anything forward; the answer is always true, at once.
    /// </summary>
    private static Task<bool> RaiseNow(CancellationToken ct) => Task.FromResult(true);

    public OfflineCommandSession CreateOfflineSession()
    {
        // Catalogue first, so the launch-phrase scan can use it — and warmed straight away, because
        // the catalogue is a walk of the Start menu.
        var apps = OfflineApps();
        // Not awaited, and given no token, so the Start menu walk finishes even if the session
        // ends first.
        apps?.RefreshAsync(default);

        IOfflineRecognizer recognizer = OfflineRecognizer;
        if (Bench is { } rig) recognizer = rig.OnDevice;
        var hearTour = TourKeyterms.On(ModeTourEar.Browser);
        var hearedSpeech = LocalSpeech()
            .WithKeyterms(hearTour)
            .WithKeyterms(SpeechKeyterms.Of("slides", DeckWorkshop.Keyterms));
        // A meeting being taken already owns the shared mic, so the command listener rides
        // that same stream. Standalone wake still gets its own listener.
        var meeting = RecordingLocalMeeting();
        // The tour terms are added only to the standalone listener, so they are heard only when no
        // meeting is feeding the commands.
        OfflineCommandsHearTourTerms = meeting is null && hearTour.Terms.Count > 0;

        // The mic is leased inside the lambda, so nothing is leased until the recognizer asks for
        // audio.
        var recognized = meeting is not null
            ? meeting.CommandsTap()
            : new LocalFirstRecognizer(recognizer, hearedSpeech, MintVoiceSettings.From(Features.UserSettings).Language, () => WakeAudio.Ahead(Mic.Lease(MicRole.WakeCommands)), _log);

        var speaker = Bench?.Speaker?.Invoke(OfflineSpeaker) ?? OfflineSpeaker;
        var session = new OfflineCommandSession(
            OfflineCommands.Shared, recognized, speaker,
            RunOfflineStep, DesktopPlatform.Windows, log: _log,
            // A wake only reacts to something the app answers.
            knows: apps is null ? null : apps.Knows,
            // ALONE here: the offline mic is hot all evening, so a bare phrase is not
            // evidence anyone addressed us.
            commandAfterWake: OfflineWakePhrase.Alone(WakeWord.Phrase, 0.2),
            frontWindowTitle: FrontWindowTitle,
            readFrontApp: ReadFrontApp,
            localCoder: LocalModelEngine,
            dictation: new CaptureDictationField(Hands, IsCortex),
            // Actions the computer performs locally.
            cortexActions: this.OfflineActions,
            localMeetingsOn: () => LocalMeetingsOn,
            localMeetingRecording: () => LocalMeetingRecording,
            continuations: OfflineCoder,
            localDecks: OfflineDeck)
        {
            ExpectsAddress = WakeAudio.IsFresh
        };
        MicOwnership.Track(new OfflineCommandsMicOwnership(session));
        session.Ran += ids => TalkCommandRan?.Invoke(ids);
        session.Answered += () => OfflineTalkAnswered?.Invoke();
        // Only active states are forwarded. The idle state reaches listeners through Ended,
        // carrying its reason.
        session.Changed += state =>
        {
            if (state.IsActive)
            {
                OfflineSessionChanged?.Invoke(state);
            }
        };
        session.Ended += reason =>
            OfflineSessionChanged?.Invoke(OfflineSessionState.Idle with { Reason = reason });
        // A session riding a meeting's tap is never reported to the bench.
        if (recognized is LocalFirstRecognizer localBrain)
        {
            Bench?.SessionCreated(session, localBrain);
        }
        return session;
    }

    private async Task<string?> FrontWindowTitle(CancellationToken ct)
    {
        var windows = Runner.AtomicHands?.Windows;
        if (windows is null)
        {
            return null;
        }

        // Cortex's own panel is foreground the moment she is summoned — the window she must
        // answer about is the one BEHIND it.
        var own = Environment.ProcessId;

        // The first window not owned by this process. Null when there are no windows or all of
        // them are ours.
        return (await windows.List(ct).ConfigureAwait(false)).FirstOrDefault(window => window.Pid != own)?.Title;
    }

    /// <summary>
    /// What is in front, read within a short budget.
    /// </summary>
    private Task<FrontApp?> ReadFrontApp(CancellationToken ct)
    {
        // Any fast path other than the Windows one reads as nothing in front.
        if (Runner.FastPathSystem is not WindowsFastPath windows)
        {
            return Task.FromResult<FrontApp?>(null);
        }

        return windows.FrontWithin(AskInAddressBudget, ct);
    }

    /// <summary>
    /// The launch-phrase catalogue — enumerated once, then kept current. The same
    /// <see cref="WindowsFastPath"/> that opens apps.
    /// </summary>
    private OfflineAppCatalog? OfflineApps()
    {
        // A null result is not cached, so a fast path that appears later is still picked up.
        if (_offlineApps is null && Runner.FastPathSystem is { } paths)
        {
            _offlineApps = OfflineAppCatalog.For(paths, _log);
            // Typed text names an app step only for an app the catalogue knows, as the spoken commands do.
            OfflineCommands.Shared.Knows = _offlineApps.Knows;
        }
        return _offlineApps;
    }

    /// <summary>
    /// One step of an offline session, through the same hands the live call uses.
    /// </summary>
    private Task<FastPathResult> RunOfflineStep(FastIntent intent, Func<bool> isStopped, CancellationToken ct)
    {
        if (Bench is { } rig)
        {
            return rig.Step(intent, () => RunOfflineStepOnDesktop(intent, isStopped, ct));
        }

        return RunOfflineStepOnDesktop(intent, isStopped, ct);
    }

    private Task<FastPathResult> RunOfflineStepOnDesktop(FastIntent intent, Func<bool> isStopped, CancellationToken ct)
    {
        if (Runner.FastPathSystem is not { } paths)
        {
            return Task.FromResult<FastPathResult>(new FastPathResult.Miss("unsupported"));
        }

        // No undo log, so offline steps leave nothing to undo.
        return FastPath.Run(
            intent,
            paths,
            isStopped,
            RaiseNow,
            poll: token => Task.Delay(FastPath.PollInterval, token),
            ct: ct,
            guard: null,
            hands: Runner.AtomicHands,
            undoLog: null,
            glance: new PollGlance());
    }

    private void RecordCall(CallEngine engine)
    {
        // The owner is captured at start. SaveFor compares it with whoever is signed in when the
        // call finishes.
        var owner = Auth.CurrentUserId;
        // A snapshot, not a live read: by the time the engine emits the ended state, demo mode may
        // already be off for the very call that just ended.
        var startedInDemoMode = DemoModeOn();
        var recorder = new CallRecorder();

        recorder.Ended += @record =>
        {
            // A demonstration record is never saved.
            if (startedInDemoMode)
            {
                // The translated call's handover is dropped too, so a demo call cannot come back
                // through recovery.
                var discarded = _translatedCalls.Discard(engine);
                _log($"[history] call outcome=not_saved reason=demo_mode entries={@record.Entries.Count} handed_over={(discarded ? "yes" : "no")}");
                return;
            }

            _translatedCalls.Finished(engine, @record, SaveFor(owner), owner);
        };

        engine.StateChanged += recorder.Observe;
    }

    private TranslatedCall OpenTranslation(TranslateLanguagePair languages)
    {
        // A demo translation is kept out of the tracked set, so it is neither saved nor recovered.
        if (DemoModeOn())
        {
            return new TranslatedCall(languages);
        }

        var owner = Auth.CurrentUserId;
        return _translatedCalls.Open(languages, SaveFor(owner), owner);
    }

    private Action<CallRecord> SaveFor(string? owner) =>
        record =>
        {
            // If the user changed during the call, the record is not raised for the new one.
            if (Auth.CurrentUserId == owner)
            {
                CallFinished?.Invoke(record);
            }
        };

    /// <summary>A translated call the user left open by closing the app is offered for saving.</summary>
    public Task RecoverHeldCallsAsync(
        Func<Guid, bool> alreadySaved,
        Func<CallRecord, Task> save) =>
        _translatedCalls.RecoverAsync(Auth.CurrentUserId, alreadySaved, save);

    /// <summary>
    /// Once saved, the call is dropped from the held set so recovery does not offer it again.
    /// </summary>
    public void CallSaved(Guid id) => _translatedCalls.Forget(id);

    /// <summary>
    /// Cortex's own panel must not be read back as what the user was doing; both of its
    /// identities count.
    /// </summary>
    private static bool IsCortex(string app) =>
        string.Equals(app, UiaHands.OwnApp, StringComparison.OrdinalIgnoreCase)
        || string.Equals(app, SelfApp, StringComparison.OrdinalIgnoreCase);

    /// <summary>
    /// Ends whatever a push-to-talk capture is doing from OUTSIDE its screen (the indicator's Stop).
    /// </summary>
    public void StopCapture() => _capture?.StopFromModelAsync();

    /// <summary>
    /// Raised / lowered once, on actual key transitions, from whatever binding the host's filter
    /// reports.
    /// </summary>
    public CaptureKeyGate DictationKeyGate { get; } = new();

    /// <summary>
    /// No capture yet counts as settled.
    /// </summary>
    public bool CaptureSettled(TimeSpan quiet) => _capture?.Settled(quiet) ?? true;

    /// <summary>One per controller: its undo journal and settled flags are that capture's own state.</summary>
    private CaptureController CreateCapture(CallEngine engine)
    {
        var io = new HandsCaptureIO(Hands, Hands, IsCortex, null, _log);
        var reach = new HandsCaptureReach(Runner.Control, Hands, IsCortex, true, Hands);

        var capture = new CaptureController(
            io, reach,
            engine.SendDictationState,
            () => DesktopControlOn ? Hands.Unavailable : "desktop-control-off",
            // What Cortex was just SAID, for the sweep's continuity check.
            agentText: () => [engine.State.AgentText],
            turnBusy: () => Runner.IsBusy && !Runner.IsAwaitingPerson,
            log: _log,
            keys: DictationKeyGate);
        engine.DictationInputReceived += input => capture.Receive(input.Id, input.Op, input.Text);
        capture.Changed += engine.SetCapture;

        engine.StateChanged += state =>
        {
            if (state.Phase != Cortex.Core.Voice.CallPhase.Live && capture.IsActiveOrStarting)
            {
                capture.EndForCall();
            }
        };

        // A reopened session starts without the previous dictation.
        engine.SessionReopening += () =>
        {
            if (capture.IsActiveOrStarting)
            {
                capture.EndForCall();
            }
        };

        return capture;
    }

    private ClientToolDispatcher CreateClientTools(CallEngine engine, CaptureController capture)
    {
        // Outbox watcher: releases what a pane relay waited on, cancelled when the call does.
        var localCall = LocalMcpJobAnnouncer.Attach(LocalMcp, engine);

        // The wish is remembered only by a client that already knows this user.
        Func<ProfileUpdate, Task>? saveRemembered = Auth.IsSignedIn
            ? update => Features.Profile.UpdateAsync(update)
            : null;

        var translate = StartTranslationTool.ForCall(engine,
            (request, callUp) => TranslateRequested?.Invoke(request, callUp));
        // Only the newest call keeps a live translate tool; the previous one is disposed first.
        _translateTool?.Dispose();
        _translateTool = translate;

        var look = new ScreenLook(
            new ForegroundWindowCapturer(Hands, IsCortex, _jpeg),
            new ScreenUploader((jpeg, filename, ct) => UploadFlow.UploadAsync(jpeg, filename, "image/jpeg", ct)),
            engine,
            null,
            _log,
            (jpeg, filename) => KeepPicture(engine, jpeg, filename, CallPicture.WorkingOnThis));

        var tools = new List<IClientTool>
        {
            new SwitchPersonaTool(Features.Profile),
            new SetSpeechSpeedTool(Features.UserSettings, engine.SendSpeakSpeed, saveRemembered, Analytics),
            new SetExpressivityTool(Features.UserSettings, saveRemembered, Analytics),
            ConnectServiceTool.Calendar(Features.Connectors),
            ConnectServiceTool.Gmail(Features.Connectors),
            new LookAtMyScreenTool(look),
            new StartScreenBroadcastTool(look),
            new StartDictationTool(capture),
            new StopDictationTool(capture),
            new RunShortcutTool(new FolderShortcuts(DesktopPlatform.Windows), _log),
            new CodingJobsTool(new CodingJobs(
                new ClaudeSessionFolder(),
                () => LocalMcp.Sessions)),
        };

        // One tool per advertised local MCP name, all sharing this call's announcer.
        tools.AddRange(LocalMcpTool.Names.Select(name => new LocalMcpTool(name, LocalMcp, localCall)));
        tools.Add(new CodingSessionTool(LocalMcp, localCall, LocalMcpRelay.StartCoding));
        // Each running local server's tool under its own name; a call of one waits for the person's answer.
        tools.AddRange(LocalMcpRelay.ToolNames.Where(name => !ClientToolAdvertising.IsExecutable(name))
            .Select(name => new LocalMcpServerTool(name, LocalMcpRelay)));
        tools.Add(new RecallLocalConversationsTool(() => Features.Calls.Published, () => Features.Privacy.SaveTranscripts));
        tools.Add(translate);
        tools.Add(new BrowserTaskTool(BrowserAgent, () => DesktopControlOn));

        return new ClientToolDispatcher([.. tools], null, _log);
    }

    public Action<OpenLinkRequest, Action>? DockConnect { get; set; }

    private void OpenLink(OpenLinkRequest request)
    {
        // A connect link goes through the dock when one is set. The dock gets the direct open as
        // its continuation.
        if (request.Purpose == "connect" && DockConnect is { } dock)
        {
            dock(request, () => OpenLinkNow(request));
            return;
        }

        OpenLinkNow(request);
    }

    private void OpenLinkNow(OpenLinkRequest request)
    {
        // Example: "/x/mcp/" trims to "/x/mcp" and matches, but "/mcp-info" does not. Such a link
        // raises McpRequested and is not opened in the browser.
        if (request.Purpose == "connect" && request.Url.AbsolutePath.TrimEnd('/').EndsWith("/mcp", StringComparison.Ordinal))
        {
            McpRequested?.Invoke();
            return;
        }

        var opened = BrowserLauncher.Open(request.Url);
        if (opened)
        {
            _log($"[tools] opened {request.Purpose} link for {request.Label}");
        }
        else
        {
            _log($"[tools] could not open the {request.Purpose} link ({request.Url.Scheme}) for {request.Label}");
        }

        // Analytics are counted only for a link that actually opened.
        if (!opened) return;

        // Every purpose other than "connect" is counted as media.
        var connectPrompt = request.Purpose == "connect";
        Analytics.Track(AnalyticsEvent.CardAction,
            AnalyticsProperty.Enum("card_kind", connectPrompt ? "connect_prompt" : "media"),
            AnalyticsProperty.Enum("action", connectPrompt ? "opened_link" : "handed_off"),
            AnalyticsProperty.Enum("by", "model"),
            AnalyticsProperty.Enum("handoff_app", "browser"));
    }

    public event Action? McpRequested;

    public ICallSession CreateCallSession() =>
        new CallSessionAdapter(
            CreateEngine,
            StopCapture,
            CreateTranslateSession,
            _translatedCalls,
            KeyValues,
            () => TranslateEarlyVoicesOn,
            OpenTranslation,
            () => OfflineTranslateOn,
            CallPhotos);

    /// <summary>A call's photo reach.</summary>
    private CallPhotoSender CallPhotos(CallEngine engine) => new(
        new ScreenUploader((jpeg, filename, ct) => UploadFlow.UploadAsync(jpeg, filename, "image/jpeg", ct)),
        engine,
        // Where the picture is put, and whether the device will keep it at all.
        (jpeg, filename) => CallPictureStore.Save(CallPictures, jpeg, filename, _log),
        path => engine.ShowPicture(path, CallPicture.FromCamera),
        _log);

    /// <summary>
    /// With transcripts not kept, call pictures go to the unsaved folder.
    /// </summary>
    private string? CallPictures => Features.Privacy.SaveTranscripts
        ? Path.Combine(CortexPaths.Screenshots, "calls")
        : CortexPaths.UnsavedCallPictures;

    private void KeepPicture(CallEngine engine, ReadOnlyMemory<byte> jpeg, string filename, CallPicture picture)
    {
        var path = CallPictureStore.Save(CallPictures, jpeg, filename, _log);
        // A picture the store did not keep is never shown.
        if (path is not null)
        {
            engine.ShowPicture(path, picture);
        }
    }

    public bool OfflineTranslateOn => WorkOffline.IsOn;

    public NotetakeSession CreateNotetakeSession()
    {
        var session = new NotetakeSession(
            () => CallSocket(),
            Mic.Lease(MicRole.Notetake),
            Minter,
            new NotetakeService(Api),
            new NotetakeSessionOptions(Config.VoiceAgentWsUrl)
            {
                DisplayName = Auth.Claims?.FirstName,
                TimeZone = LocalTimeZone.IanaId(),
                Analytics = Analytics,
                SpokenLanguages = SpokenLanguagesForSession
            });

        // The notetake mic follows suspension of the call's mic only; other roles are ignored.
        void OnSuspended(MicRole role, bool suspended)
        {
            if (role != MicRole.Call) return;
            session.SuspendMic(suspended);
        }
        Mic.Suspended += OnSuspended;

        session.Disposed += () =>
        {
            Mic.Suspended -= OnSuspended;
            // The opener's debug window points at whichever session played last — a stale one
            // must not survive this session.
            if (ReferenceOpener is { } reference && ReferenceFor(aec: false) is var plain)
            {
                reference.Reference = plain;
            }

            if (ReferenceOpener is { } echo && ReferenceFor(aec: true) is var cancelled)
            {
                echo.Reference = cancelled;
            }
        };

        return session;
    }

    /// <summary>
    /// A meeting is taken on this device when the tour takes it or keeping meeting notes locally
    /// is on; otherwise the server takes it.
    /// </summary>
    public INotetakeSession CreateMeetingSession()
    {
        // A tour meeting is always taken here, whatever the local-meetings setting says.
        var takeHere = TakeTourMeeting();
        INotetakeSession session = !takeHere && !LocalMeetingsOn
            ? CreateServerMeetingSession()
            : CreateLocalMeetingSession(takeHere);

        // The meeting's first words are its disclosure, so the notice rides in with the session.
        var announced = new AnnouncedMeetingSession(session, NewConsentNotice());
        // Only a tour meeting is remembered, wrapped with its notice.
        if (takeHere)
        {
            tourAnnounced = announced;
        }

        return announced;
    }
}
