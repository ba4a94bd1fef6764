using System.Globalization;
using System.Net.Http;
using Cortex.App.PushToTalk;
using Cortex.App.Settings;
using Cortex.Core.Audio.Devices;
using Cortex.Core.Auth;
using Cortex.Core.Desktop.Offline;
using Cortex.Core.Desktop.Offline.LocalSpeech;
using Cortex.Core.Desktop.Offline.PhotoBooth;
using Cortex.Core.Desktop.Offline.Slides;
using Cortex.Core.Desktop.PushToTalk;
using Cortex.Core.Features.Keyterms;
using Cortex.Core.Sessions.Dictation;
using Cortex.Windows.Audio;
using Cortex.Windows.Offline;
using Cortex.Windows.Offline.WindowsMl;
using Cortex.Windows.PhotoBooth;

namespace Cortex.App.Composition;

public sealed partial class AppServices : IAsyncDisposable
{
    /// <summary>Frees memory for the photo booth: the user's own voice runtime is only
    /// reported, a bundled one is lent out when memory is short, and the result is
    /// logged and turned into a low-memory notice.</summary>
    private async Task LendRuntimeToBoothAsync(IReadOnlyList<string> released)
    {
        long? available = PhotoBoothMemory.AvailableMb();
        _log("[photo-booth] memory available_mb="
            + (available?.ToString(CultureInfo.InvariantCulture) ?? "-")
            + " at=start");
        try
        {
            var runtime = VoiceRuntimeIfMade;
            if (runtime is not null)
            {
                if (runtime.Source == LocalServerSource.User)
                {
                    // A user runtime with no known folder is logged as having zero processes.
                    IReadOnlyList<PhotoBoothMemory.Held> held = runtime.Folder is { } folder
                        ? PhotoBoothMemory.Under(folder)
                        : Array.Empty<PhotoBoothMemory.Held>();
                    // The largest private memory comes first, for example " a=300 b=120".
                    string processes = held.Count == 0
                        ? ""
                        : " " + string.Join(' ', held
                            .OrderByDescending(p => p.PrivateMb)
                            .Select(p => $"{p.Name}={p.PrivateMb}"));
                    _log($"[photo-booth] voice runtime kept: yours processes={held.Count} "
                        + $"private_mb={held.Sum(p => p.PrivateMb)} "
                        + $"working_set_mb={held.Sum(p => p.WorkingSetMb)}"
                        + processes);
                }
                else
                {
                    long? free = PhotoBoothMemory.AvailableMb();
                    // When memory cannot be read, free is null and the lifted comparison is false,
                    // so a bundled runtime is lent rather than kept.
                    if (free >= BoothWantsMb)
                    {
                        _log("[photo-booth] voice runtime kept: memory_ok");
                    }
                    else
                    {
                        // The runtime is released now. The second callback brings it back once the
                        // booth has stopped.
                        await _runtimeLend.LendAsync(
                            () => runtime.ReleaseAsync(),
                            () => RuntimeBackFromBooth("[photo-booth] voice runtime comes back after its stop"),
                            _log).ConfigureAwait(false);
                    }
                }
            }

            long? afterRelease = PhotoBoothMemory.AvailableMb();
            var largest = PhotoBoothMemory.Largest(5);
            // A null reading compares false here, so unknown memory never raises the low-memory
            // notice.
            bool low = afterRelease < BoothWantsMb;
            string releasedText = released.Count == 0 ? "none" : string.Join(',', released);
            _log($"[photo-booth] memory preflight available_mb={Mb(available)} "
                + $"after_release_mb={Mb(afterRelease)} released={releasedText} "
                + $"low={(low ? 1 : 0)} largest="
                + string.Join(' ', largest.Select(p =>
                    $"{PhotoBoothMemory.Kind(p.Name)}:{p.PrivateMb}/{p.WorkingSetMb}")));
            // A null value clears any notice left from an earlier booth run.
            PhotoBoothLowMemory = low
                ? PhotoBoothWarmth.LowMemory(PhotoBoothMemory.BiggestApp()?.Item1)
                : null;
        }
        catch (Exception ex) when (ex is not OutOfMemoryException)
        {
            _log("[photo-booth] footprint failed error=" + ex.GetType().Name);
        }
    }

    public PushToTalkCleanupRow PushToTalkCleanupRow { get; }

    /// <summary>Raised when a meeting recorded on this PC opens, so hands-free lets go
    /// of the microphone.</summary>
    public event Action? LocalMeetingOpening;

    [System.Diagnostics.CodeAnalysis.SuppressMessage("Reliability", "IDISP001:Dispose created", Justification = "the cleanup row is the whole point of handing the controller back")]
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Reliability", "IDISP003:Dispose previous before re-assigning", Justification = "the microphone is held between presses and disposed once with the rest")]
    public PushToTalkController CreatePushToTalk(
        IPushToTalkCall call,
        Func<bool> enabled,
        Func<bool> keyStillDown)
    {
        // One microphone is created on the first call and shared by every controller made after
        // it. DisposePushToTalkAsync disposes it once.
        var mic = _pushToTalkMic ??= new WasapiCaptureSource(
            CallRoute,
            () => AudioChoice.Saved(AudioFlow.Microphone),
            _log);
        var local = new LocalFluxSpeech(
            () => LocalSpeechSettings.FromEnvironment(
                    null,
                    Features.UserSettings.Get("offline.serverUrl"))
                .Url,
            log: _log);
        // A function, not the socket itself, so the socket is read when it is needed.
        var cloud = new CloudDictateSpeech(() => CallSocket(), Minter,
            new DictationSessionOptions(Config.VoiceAgentWsUrl)
            {
                SpokenLanguages = SpokenLanguagesForSession,
            },
            log: _log);
        var landing = new PushToTalkLanding(
            Hands,
            Hands,
            IsCortex,
            Hands,
            dictationAllowed: DictationKeyGate,
            null,
            _log);
        var cleanup = new PushToTalkCleanup(
            () => PushToTalkCleanupRow.Choice,
            _pushToTalkCleanupEngines.EngineFor,
            PushToTalkCleanupKilled,
            log: _log,
            serverBusy: MeetingModelLoaded);
        var handsFree = new HandsFreePreference(KeyValues);
        var controller = new PushToTalkController(
            local,
            mic,
            landing,
            call,
            KeytermsForPress,
            enabled,
            keyStillDown,
            cleanup.FinalizeAsync,
            log: _log,
            handsFreeEnabled: () => handsFree.Enabled,
            route: new PushToTalkRoute(cloud, () => WorkOffline.IsOn));
        // The front page is woken on the thread pool so the listening event is not held up.
        // Cleanup is told of the press only when listening starts.
        controller.ListeningChanged += listening =>
        {
            _pushToTalkListening = listening;
            WakeWord.SetPushToTalk(listening);
            if (listening)
            {
                _ = Task.Run(Hands.WakeFrontPage);
                cleanup.PressStarted();
            }
        };
        return controller;
    }

    /// <summary>Builds the cleanup engines and the settings row that picks among them.</summary>
    private (PushToTalkCleanupEngines Engines, PushToTalkCleanupRow Row) CreatePushToTalkCleanup(
        IWindowsMlLauncher hosts)
    {
        var engines = new PushToTalkCleanupEngines(
            LocalModels,
            WindowsMlModels,
            hosts,
            DictationNpuOn,
            _log);

        var probe = new PushToTalkNpu(
            (op, ct) => WindowsMlEngine.ProbeAsync(hosts, _log, ct, op),
            DictationNpuOn,
            () => LocalModels.Hardware.RamGb,
            _log);

        // When the kill switch turns on mid-session, the engines drop to Off at once rather than
        // at the next press.
        Flags.Changed += () =>
        {
            if (PushToTalkCleanupKilled())
            {
                engines.Chosen(PushToTalkCleanupChoice.Off);
            }
        };

        var row = new PushToTalkCleanupRow(
            LocalModels,
            WindowsMlModels,
            probe,
            () => KeyValues.GetString("ptt_cleanup"),
            value => KeyValues.SetString("ptt_cleanup", value),
            WindowsMl,
            engines,
            _log,
            () => WindowsMlOn);
        return (engines, row);
    }

    /// <summary>Whether the kill switch turned Dictation's cleanup off.</summary>
    private bool PushToTalkCleanupKilled() => Flags.IsEnabled("ptt_cleanup_off");

    /// <summary>Whether Dictation may use the NPU: on unless its kill switch is set.</summary>
    private bool DictationNpuOn() => !Flags.IsEnabled("offline_windows_ml_off");

    /// <summary>A recorded meeting starts on this PC: hands-free would otherwise
    /// fight it for the microphone and Dictation's cleanup for the model's memory.</summary>
    private void LocalMeetingOpens()
    {
        _log("[ptt] a meeting recorded offline opens: hands-free stops and cleanup's model unloads");
        // Hands-free is told first so it releases the microphone before the cleanup model is
        // unloaded.
        LocalMeetingOpening?.Invoke();
        _pushToTalkCleanupEngines.Unload();
    }

    /// <summary>Releases the cleanup engines and the held microphone.</summary>
    private async Task DisposePushToTalkAsync()
    {
        // The engines are released before the microphone; both are disposed whether or not a press
        // ever happened.
        await _pushToTalkCleanupEngines.DisposeAsync().ConfigureAwait(false);
        if (_pushToTalkMic is not null)
        {
            await _pushToTalkMic.DisposeAsync().ConfigureAwait(false);
        }
    }

    // A function so a changed setting reaches the next capture without rebuilding it.
    private CallOutputRoute CallRoute() =>
        CallOutput.RouteFrom(Settings.Get<string?>("audio.call_output", null));

    /// <summary>Whether a microphone holder or Dictation is listening right now.</summary>
    private bool SomeoneTalking() => Mic.HolderRole.HasValue || _pushToTalkListening;

    public bool PushToTalkListening => _pushToTalkListening;

    /// <summary>Everything one dictation session is biased with, read at press time
    /// because a press composed before the load finished would have nothing.</summary>
    private IReadOnlyList<string> KeytermsForPress()
    {
        var store = Features.Keyterms;
        // An empty set may mean "not loaded yet", so a signed-in press asks for the
        // terms; this press carries what is known and a later one carries the answer.
        if (store.Keyterms.Count == 0 && !store.IsLoading && Auth.IsSignedIn)
        {
            AskForKeyterms(store);
        }
        var vocabulary = TourKeyterms.ForPress(SpeechKeyterms.Of(
            "own",
            store.Keyterms
                .Where(term => term.Enabled)
                .Select(term => term.Term)));
        _log("[ptt] " + vocabulary.Logged);
        return vocabulary.Terms;
    }

    private void AskForKeyterms(KeytermsStore store)
    {
        long? asked = _keytermsAskedAt;
        long now = Environment.TickCount64;
        // TickCount64 is monotonic and does not wrap in practice. For example, with asks at 10 000
        // ms and 12 000 ms and a 5 s spacing, the second ask is skipped. The first ask always
        // passes because nothing is stored yet.
        if (asked is not null && now - asked < (long)KeytermsAskedAgainAfter.TotalMilliseconds)
        {
            return;
        }
        // The time is stamped before loading starts, so a load that fails is not retried until the
        // spacing has passed.
        _keytermsAskedAt = now;
        store.LoadAsync();
    }

    /// <summary>
    /// The deck may use the local model server only while that server is running or starting and
    /// the meeting model is not loaded, so only one model copy is held.
    /// </summary>
    public IOfflineDeck OfflineDeck => deckWorkshop ??= new DeckWorkshop(
        new OneCopyModelEngine(
            MeetingNotesServer,
            LocalModelServer,
            () => (LocalModelServer.IsRunning || LocalModelServer.IsStarting)
                && !MeetingModelLoaded()),
        slidesTools ??= new SlidesMcpTools(_log),
        _log);

    // ---------- local speech server (Work offline) ----------

    public event Action? SpeechServerReady;

    /// <summary>The speech server's state changed.</summary>
    public event Action? SpeechServerChanged;

    /// <summary>Made the first time it is asked for rather than at construction.</summary>
    public SpeechServerStore? SpeechServer
    {
        get
        {
            // Only the first Lazy to land in the field is kept, so callers racing on first use
            // share one store and OfferSpeechServer runs once. A null result is cached as well, so
            // a PC offered no server keeps getting none for the life of this object. The Lazy
            // built on later calls is thrown away.
            Interlocked.CompareExchange(
                ref _speechServer,
                new Lazy<SpeechServerStore?>(OfferSpeechServer),
                null);
            return _speechServer.Value;
        }
    }

    public SpeechServerStore? SpeechServerIfMade
    {
        get
        {
            var made = _speechServer;
            // Checking IsValueCreated first means asking for the store never builds it or surveys
            // the hardware.
            if (made is null || !made.IsValueCreated)
            {
                return null;
            }
            return made.Value;
        }
    }

    /// <summary>Finds the speech server this PC can use; none when there is no server
    /// and the hardware could not run one.</summary>
    private SpeechServerStore? OfferSpeechServer()
    {
        string home = SpeechServerHome.For(Environment.GetEnvironmentVariable);
        var sources = SpeechServerSources.For(
            Path.Combine(AppContext.BaseDirectory, "SpeechServer"),
            home,
            Environment.GetEnvironmentVariable);
        var setup = new SpeechServerSetup(
            home,
            new WindowsSpeechServerMachine(),
            _log,
            null,
            new SpeechServerFiles(null, _log, null, null, WindowsSpeechServerMachine.HardLink),
            null);
        var store = new SpeechServerStore(
            setup,
            Features.UserSettings,
            sources,
            _log,
            ListeningAddress,
            null,
            () => !string.IsNullOrWhiteSpace(Environment.GetEnvironmentVariable("CORTEX_LOCAL_STT_URL")));
        var hardware = store.SurveyNow();
        var server = store.Server;
        // A PC is refused only when it has no server and its hardware could not run one. An
        // existing server is offered even on weak hardware.
        if (server is null && !SpeechServerHardwareCheck.CouldRun(hardware))
        {
            return null;
        }
        _log($"[speech-server] offered server={store.ServerFrom ?? "none"} "
            + $"version={server?.Version ?? "none"} set_up={setup.IsSetUp} hardware={hardware}");
        // These are wired only for an offered store, so a PC refused a server never raises the
        // ready or changed events.
        store.Ready += () => SpeechServerReady?.Invoke();
        store.Changed += () => SpeechServerChanged?.Invoke();
        return store;
    }

    private Uri ListeningAddress() =>
        LocalSpeechSettings.FromEnvironment(
                null,
                Features.UserSettings.Get("offline.serverUrl"))
            .Url;

    /// <summary>Keeps the speech server warm and running while Work offline is on,
    /// starting with a check at launch.</summary>
    private void KeepSpeechServerWithWorkOffline()
    {
        // Quiet and bench runs never keep the server warm or running.
        if (Quiet || Bench is not null)
        {
            return;
        }
        KeepSpeechServerWarm();
        WorkOffline.Changed += () => KeepSpeechServerUp(SpeechServerTrigger.WorkOfflineChanged);
        // Runs off the caller's thread because the first read of SpeechServer surveys the
        // hardware. The server's state is refreshed before it is kept up, so the decision uses
        // current facts.
        _ = Task.Run(async () =>
        {
            var store = SpeechServer;
            if (store is null)
            {
                return;
            }
            await store.RefreshAsync().ConfigureAwait(false);
            KeepSpeechServerUp(SpeechServerTrigger.Launch);
        });
    }

    private void KeepSpeechServerUp(SpeechServerTrigger why)
    {
        // Work offline changes in both directions land here, but only "on" goes on to start the
        // server.
        if (Quiet || Bench is not null || !WorkOffline.IsOn)
        {
            return;
        }
        // A PC with no offered server yields a finished task holding false instead of null.
        _ = Task.Run(() => SpeechServer?.EnsureRunningAsync(why) ?? Task.FromResult(false));
    }

    private void SpeechServerHeard(bool answers)
    {
        // Uses the IfMade form so a heartbeat never creates the store; the warmup still hears
        // every answer.
        SpeechServerIfMade?.Heard(ListeningAddress(), answers);
        _speechServerWarmup?.Heard(answers);
        if (!answers)
        {
            KeepSpeechServerUp(SpeechServerTrigger.NoAnswer);
        }
    }

    private void KeepSpeechServerWarm()
    {
        var warmup = _speechServerWarmup = new SpeechServerWarmup(
            () =>
            {
                var settings = LocalSpeech();
                // A null address tells the warmup there is nothing to warm while local speech is
                // off or unset.
                return settings is null || !settings.Enabled ? null : settings.Url;
            },
            SpeechServerLine.Shared,
            () => TalkCallOnThisPc,
            _log);
        // Store.Ready reaches this handler through SpeechServerReady, so the warmup hears a server
        // that comes up later.
        SpeechServerReady += warmup.ServerUp;
        warmup.KeepWarm(() => WorkOffline.IsOn);
    }

    public void SpeechServerResumed()
    {
        _ = Task.Run(async () =>
        {
            // Waits ResumeSettle before refreshing, so the check runs after the PC has settled
            // from resume.
            await Task.Delay(ResumeSettle).ConfigureAwait(false);
            if (SpeechServerIfMade is { } store)
            {
                await store.RefreshAsync().ConfigureAwait(false);
            }
            KeepSpeechServerUp(SpeechServerTrigger.Resumed);
        });
    }

    /// <summary>Raised when the speech server download's state changes.</summary>
    public event Action? SpeechServerDownloadChanged;

    /// <summary>Made the first time it is asked for rather than at construction.</summary>
    public SpeechServerDownload? SpeechServerDownload
    {
        get
        {
            // Same pattern as SpeechServer: one Lazy wins the race and a null download is cached
            // for good.
            Interlocked.CompareExchange(
                ref _speechServerDownload,
                new Lazy<SpeechServerDownload?>(MakeSpeechServerDownload),
                null);
            return _speechServerDownload.Value;
        }
    }

    public SpeechServerDownload? SpeechServerDownloadIfMade
    {
        get
        {
            var made = _speechServerDownload;
            if (made is null || !made.IsValueCreated)
            {
                return null;
            }
            return made.Value;
        }
    }

    /// <summary>Builds the download for the offered speech server; none when no server
    /// is offered.</summary>
    private SpeechServerDownload? MakeSpeechServerDownload()
    {
        var store = SpeechServer;
        if (store is null)
        {
            return null;
        }
        // The machine survey runs once, on first ask.
        var machine = new WindowsSpeechServerMachine();
        var facts = new Lazy<SpeechServerMachineFacts>(() => machine.Survey());
        var setup = new SpeechServerSetup(store.Home, machine, _log, null, default);
        string home = store.Home;
        var installing = new SpeechServerDownload(
            home,
            new SpeechServerBundleApi(Api),

            // One client without a timeout for the download's whole life.
            new HttpSpeechServerBundleFetch(new HttpClient { Timeout = Timeout.InfiniteTimeSpan }),
            new FileSystemSpeechServerDisk(),
            Features.UserSettings,
            () => WindowsNetworkCost.IsMetered(),
            () => NetworkPreflight.LooksOffline(null),
            () => facts.Value,
            async ct =>
            {
                // Stops the installed server only when there is one running here.
                if (setup.Installed is null || !setup.RunsHere)
                {
                    return false;
                }
                await setup.StopAsync(_ => { }, ct).ConfigureAwait(false);
                return true;
            },
            () => { _ = store.RestartAsync(); },
            _log);
        installing.Changed += () => SpeechServerDownloadChanged?.Invoke();
        installing.Installed += () => SpeechServerInstalled(store);
        return installing;
    }

    /// <summary>Offers the speech server download at launch, on sign-in and when Work
    /// offline turns on; stops it when Work offline turns off and resets it on
    /// sign-out.</summary>
    private void KeepSpeechServerDownloaded()
    {
        if (Quiet || Bench is not null)
        {
            return;
        }
        WorkOffline.Changed += () =>
        {
            if (WorkOffline.IsOn)
            {
                OfferSpeechServerDownload("work_offline_on");
            }
            else
            {
                SpeechServerDownloadIfMade?.StopForWorkOffline();
            }
        };

        // Sign-out resets only a download that already exists. Sign-in offers one, which may
        // create it.
        Auth.StateChanged += state =>
        {
            if (state is AuthState.SignedOut)
            {
                SpeechServerDownloadIfMade?.Reset();
            }
            if (state is AuthState.SignedIn)
            {
                OfferSpeechServerDownload("signed_in");
            }
        };
        // This runs after both handlers are subscribed, so a change during the launch offer is not
        // missed.
        OfferSpeechServerDownload("launch");
    }
}
