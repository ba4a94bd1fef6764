using System.Diagnostics;
using System.Text.Json.Nodes;
using Cortex.App.Modes.Tour;
using Cortex.Core.Desktop.Offline;
using Cortex.Core.Desktop.Offline.Coding;
using Cortex.Core.Desktop.Offline.LocalSpeech;
using Cortex.Core.Desktop.Offline.VoiceRuntime;
using Cortex.Core.Features.VoiceStyle;
using Cortex.Core.Sessions.Notetake;
using Cortex.Core.Voice;
using Cortex.Core.Voice.LocalAgent;
using Cortex.Wire;
using Cortex.Windows.Shell;

namespace Cortex.App.Composition;

public sealed partial class AppServices : IAsyncDisposable
{
    /// <summary>
    /// Offers the speech server download while Work offline is on, unless the download rule gives a
    /// reason to skip it; an installed server is checked for an update instead when signed in.
    /// </summary>
    void OfferSpeechServerDownload(string why)
    {
        if (!WorkOffline.IsOn) return;
        _ = Task.Run(async () =>
        {
            if (SpeechServer is not { } store || SpeechServerDownload is not { } download) return;
            // The store is refreshed only when its source is not yet known, so the skip rule below
            // has a source to judge.
            if (!store.Source.HasValue) await store.RefreshAsync().ConfigureAwait(false);
            // Work offline may have been turned off while the refresh ran, so it is checked again
            // before anything is offered.
            if (!WorkOffline.IsOn) return;
            var skip = SpeechServerDownloadRule.Skip(new SpeechServerDownloadFacts(
                download.IsRunning, Auth.IsSignedIn, store.Hardware, store.ServerFrom,
                LocalServerSourceRule.IsCortexs(ListeningAddress(), new Uri("ws://" + store.Address).Port),
                store.Source, store.ChoseYours));
            if (skip is null)
            {
                _log("[speech-server] download why=" + why);
                await download.OfferAsync().ConfigureAwait(false);
                return;
            }
            _log("[speech-server] download why=" + why + " outcome=skipped reason=" + skip);
            // An "installed" skip leads to an update check only when signed in; every other skip
            // reason ends here.
            if (skip == "installed" && Auth.IsSignedIn)
                await download.CheckForUpdateAsync().ConfigureAwait(false);
        });
    }

    /// <summary>
    /// The refresh task is not awaited, so its failures are not seen here.
    /// </summary>
    static void SpeechServerInstalled(SpeechServerStore store) => store.RefreshAsync();

    public bool TalksOnThisPc => NextCallAI.TalkOnThisPc;

    /// <summary>
    /// Whether Talk runs this machine's own model, read fresh from the saved settings.
    /// </summary>
    public bool TalksOnThisPcOnline => Cortex.Core.Voice.CallAIConfiguration
        .From(Features.UserSettings, BuildFlags.DebugMenuEnabled).TalkOnThisPc;

    /// <summary>
    /// What the mode tours are offered over now: sign-in, the dictation key, the speech server's answer (null while it
    /// is checked, false where this PC is offered none), a local meeting, the models and the switches.
    /// </summary>
    public ModeTourContext TourContext => new(Auth.IsSignedIn,
        new Cortex.Core.CallKey.DictationKeyPreference(KeyValues).Enabled,
        SpeechServer is { } server ? server.Answers : false, LocalMeetingRecording)
    {
        MeetingRecorderOn = MeetingRecorderOn,
        NotesModelReady = OfflineModel.Phase is LocalModelPhase.Present or LocalModelPhase.Installed,
        TalkOnThisPc = TalksOnThisPc,
        TalkAgentReady = VoiceRuntimeIfMade?.Answers,
        DesktopControlOn = DesktopControlOn,
        WorkOffline = WorkOffline.IsOn,
        CameraPresent = CameraPresent,
        CameraAllowed = CameraAllowed,
        BoothModelReady = PhotoBoothModelReady,
        BoothDownloadBytes = PhotoBoothStillToDownload,
        MeetingDisclosed = KeyValues.GetString(Cortex.App.Pages.Notes.NotetakeViewModel.MeetingDisclosureKey) == "true",
    };

    /// <summary>The fired command's ids.</summary>
    public event Action<string>? TalkCommandRan;

    /// <summary>
    /// The on-device agent's socket for a call: its commands, the prompt and voice settings of each
    /// call, and a spoken goodbye.
    /// </summary>
    LocalAgentSocket LocalAgentCallSocket()
    {
        SpeechServerLine.Shared.StopWarming();
        var apps = OfflineApps();
        // The refresh is not awaited, so the commands are built before it finishes.
        _ = apps?.RefreshAsync();
        var commands = new LocalAgentCommands(
            OfflineCommands.Shared,
            RunOfflineStep,
            DesktopPlatform.Windows,
            _log,
            () => OfflineCommandsMayRun,
            ids => TalkCommandRan?.Invoke(ids),
            apps is null ? null : new Func<string, bool>(apps.Knows),
            null);
        return new LocalAgentSocket(
            new Cortex.Windows.Net.ClientWebSocketVoiceSocket(VoiceKeepAlive.Interval),
            NextCallAI.DirectAgentUrl,
            () =>
            {
                var style = MintVoiceSettings.From(Features.UserSettings, ExpressivityOn, CodeSwitchingOn);
                return new LocalAgentCall(LocalAgentPrompt.For(Auth.Claims?.FirstName), style.Voice, style.TtsSpeed,
                    TourKeyterms.On(ModeTourEar.LocalAgent));
            },
            commands.HearAsync,
            commands.Handles,
            _log,
            SpeakGoodbyeAsync);
    }

    async Task<byte[]?> SpeakGoodbyeAsync(string line)
    {
        var model = LocalAuraClient.ModelFor(
            MintVoiceSettings.From(Features.UserSettings, ExpressivityOn, CodeSwitchingOn).Voice);
        var spoken = await new LocalAuraClient(Http).SpeakAsync(
            LocalVoiceConfig.FromProcess(Features.UserSettings, BuildFlags.DebugMenuEnabled),
            model, line, CancellationToken.None).ConfigureAwait(false);
        if (spoken.Failure is { } failure) _log("[local-agent] goodbye failed: " + failure);
        // Only a WAV clip is returned; any other encoding gives null, the same as a failure.
        return spoken.Clip is { Encoding: Cortex.Core.Audio.AudioEncoding.Wav } clip ? clip.Bytes : null;
    }

    public event Action? TourCueHeard;

    /// <summary>
    /// Marks the next meeting as the tour's, optionally fed from a clip file instead of the PC's sound.
    /// </summary>
    public void RecordNextMeetingForTour(string? clip = null)
    {
        tourMeetingNext = true;
        tourClipNext = clip;
        // A stale announcement is cleared so TakeTourMeetingStarting cannot answer for an earlier
        // meeting.
        tourAnnounced = null;
    }
    /// <summary>The clip the current tour meeting plays its sound from, if any.</summary>
    public Cortex.Core.Audio.ClipAudioSource? TourClip { get; private set; }

    public bool ForgetNextMeetingForTour() => TakeTourMeeting();

    public bool TakeTourMeetingStarting()
    {
        var v = tourAnnounced;
        tourAnnounced = null;
        // This is true only for an announced, unstopped meeting that is still announcing or whose
        // state is no longer active. The announcement is cleared either way, so the answer comes
        // once.
        return v is not null && !v.Stopped && (v.Announcing || !v.State.IsActive);
    }

    public void KeepTourMeeting(string id) => keptTourMeeting = id;

    public void TrackTourMeeting(string id)
    {
        if (!LocalMeetingStore.IsMeetingId(id)) return;
        var ids = TourMeetingIds();
        if (ids.Add(id)) SaveTourMeetingIds(ids);
    }
    /// <summary>
    /// Removes every recorded tour meeting that is neither open nor kept.
    /// </summary>
    public void RemoveTourMeetings(bool atLaunch = false)
    {
        var ids = TourMeetingIds();
        if (ids.Count == 0) return;
        foreach (var id in ids.ToList())                  // copy — removal below
        {
            // Open or kept meetings are neither removed nor dropped from the list.
            if (IsOpenLocalMeeting(id) || id == keptTourMeeting) continue;
            if (LocalMeetings.Load(id) is not null) { LocalMeetings.Remove(id); _log("[tour] meeting removed"); }
            // Ids are dropped from the saved list only at launch. Otherwise a removed meeting
            // stays listed, so IsTourMeeting still recognises it.
            if (atLaunch) ids.Remove(id);
        }
        if (atLaunch) SaveTourMeetingIds(ids);
    }

    bool TakeTourMeeting()
    {
        var v = tourMeetingNext;
        // A pending clip is kept only when a tour meeting was pending; TourSystemAudio then takes
        // it.
        tourMeetingNext = false; if (!v) tourClipNext = null;
        return v;
    }
    /// <summary>
    /// The loopback, or the clip file the tour named for this meeting.
    /// </summary>
    Cortex.Core.Audio.ISystemAudioSource TourSystemAudio(Func<Cortex.Core.Audio.ISystemAudioSource> loopback)
    {
        // The clip is used by one meeting only, and TourClip is reset so a clip from an earlier
        // meeting never stays.
        var clip = tourClipNext; tourClipNext = null; TourClip = null;
        if (clip is null) return loopback();
        byte[]? bytes = null;
        try { bytes = Cortex.Core.Audio.ClipAudioSource.ReadWav(File.ReadAllBytes(clip)); }
        catch (Exception e) when (e is IOException or UnauthorizedAccessException) { _log?.Invoke("[tour] clip unread error=" + e.GetType().Name); }
        if (bytes is null) { _log?.Invoke("[tour] clip not heard, the PC's sound is"); return loopback(); }
        // At 32 bytes per millisecond, a 64,000-byte clip logs ms=2000.
        _log?.Invoke($"[tour] clip heard ms={(long)(bytes.Length / 32d)}");
        return TourClip = new Cortex.Core.Audio.ClipAudioSource(bytes);
    }

    public bool IsTourMeeting(string id) => TourMeetingIds().Contains(id);

    public bool IsTourSession(string id) =>
        openLocalMeetings.Any(open => open.Value && open.Key.MeetingId == id);

    /// <summary>
    /// Tracks the session's meeting as a tour meeting once it has an id, at most once.
    /// </summary>
    void TrackTourMeetingOnceSaved(LocalMeetingSession session)
    {
        int tracked = 0;
        session.Changed += (_) =>
        {
            var id = session.MeetingId;
            // Exchange lets only the first change that carries an id track the meeting, even when
            // Changed fires more than once or from several threads.
            if (id is not null && Interlocked.Exchange(ref tracked, 1) == 0) TrackTourMeeting(id);
        };
    }

    bool IsOpenLocalMeeting(string id) =>
        openLocalMeetings.Keys.Any(open => open.MeetingId == id);

    /// <summary>The tour's meeting ids, a comma-separated list under one settings key.</summary>
    HashSet<string> TourMeetingIds() =>
        (KeyValues.GetString(TourMeetingsKey) ?? "")
            .Split(',', StringSplitOptions.RemoveEmptyEntries)
            .ToHashSet(StringComparer.Ordinal);

    void SaveTourMeetingIds(HashSet<string> ids)
    {
        // An empty set removes the key instead of saving an empty string.
        if (ids.Count == 0) { KeyValues.Remove(TourMeetingsKey); return; }
        KeyValues.SetString(TourMeetingsKey, string.Join(',', ids));
    }

    public event Action? VoiceRuntimeChanged;

    /// <summary>
    /// The voice runtime store, made on first use.
    /// </summary>
    public VoiceRuntimeStore VoiceRuntime
    {
        get
        {
            // CompareExchange stores a Lazy only when none is set yet. A Lazy that loses the race
            // is thrown away without running MakeVoiceRuntime, so every caller gets the same
            // store.
            Interlocked.CompareExchange(ref _voiceRuntime, new Lazy<VoiceRuntimeStore>(MakeVoiceRuntime), null);
            return _voiceRuntime.Value;
        }
    }

    /// <summary>The voice runtime store if it has been made, else null.</summary>
    public VoiceRuntimeStore? VoiceRuntimeIfMade => _voiceRuntime is { IsValueCreated: true, Value: var v }
        ? v : null;

    VoiceRuntimeStore MakeVoiceRuntime()
    {
        var carried = Path.Combine(AppContext.BaseDirectory, "VoiceRuntime");
        var runtime = new VoiceRuntimeStore(
            new Cortex.Windows.Offline.WindowsVoiceRuntimeMachine(),
            Features.UserSettings,
            () => NextCallAI.DirectAgentUrl,
            (ct) => new LocalAgentCheck(Http).RunAsync(NextCallAI.DirectAgentUrl, ct: ct),
            () => VoiceRuntimeFolder.Find(Environment.GetEnvironmentVariable, carried),
            () => TalksOnThisPc,
            SpeechServerFirstAsync,
            _log);
        runtime.Changed += () => VoiceRuntimeChanged?.Invoke();
        return runtime;
    }

    /// <summary>
    /// With no speech server the runtime is told to go ahead rather than wait.
    /// </summary>
    Task<bool> SpeechServerFirstAsync(CancellationToken ct)
        => (SpeechServer is { } server) ? server.UpForVoiceRuntimeAsync(ct) : Task.FromResult(true);

    void KeepVoiceRuntimeWithTalk()
    {
        // In quiet or bench runs none of the handlers below are wired.
        if (Quiet || Bench is not null) return;
        SpeechServerReady += () => KeepVoiceRuntimeUp(VoiceRuntimeTrigger.SpeechServerReady);
        WorkOffline.Changed += () =>
        {
            // Only turning Work offline on starts the runtime from this handler.
            if (!WorkOffline.IsOn) return;
            _ = VoiceRuntime.RefreshAsync();
            KeepVoiceRuntimeUp(VoiceRuntimeTrigger.WorkOfflineChanged);
        };
        _ = Task.Run(async () =>
        {
            if (!TalksOnThisPc) return;
            await VoiceRuntime.RefreshAsync().ConfigureAwait(false);
            KeepVoiceRuntimeUp(VoiceRuntimeTrigger.Startup);
        });
    }

    void KeepVoiceRuntimeUp(VoiceRuntimeTrigger why)
    {
        if (Quiet || Bench is not null) return;
        // While the runtime is lent out, starts are skipped and logged.
        if (_runtimeLend.Held)
        {
            _log($"[voice-runtime] start reason={why} outcome=skipped because=photo_booth");
            return;
        }
        // The start runs off the caller's thread and its result is not observed.
        _ = Task.Run(() => VoiceRuntime.EnsureRunningAsync(why));
    }
    /// <summary>
    /// Passes a check result on to the runtime; no listener means it is brought up.
    /// </summary>
    public void VoiceRuntimeHeard(LocalAgentCheckResult result)
    {
        VoiceRuntime.Heard(result);
        if (result.Verdict == LocalAgentVerdict.NoListener)
            KeepVoiceRuntimeUp(VoiceRuntimeTrigger.NoListener);
    }

    /// <summary>
    /// A miss is handled as a check that found no listener, with an empty detail.
    /// </summary>
    public void VoiceRuntimeMissed() => VoiceRuntimeHeard(new LocalAgentCheckResult(LocalAgentVerdict.NoListener, ""));
    /// <summary>
    /// Came back from sleep: wait for the network to settle, then look again.
    /// </summary>
    public void VoiceRuntimeResumed() => _ = Task.Run(async () =>
    {
        // The setting is read after the settle delay, so a change made during sleep counts.
        await Task.Delay(ResumeSettle).ConfigureAwait(false);
        if (!TalksOnThisPc) return;
        await VoiceRuntime.RefreshAsync().ConfigureAwait(false);
        KeepVoiceRuntimeUp(VoiceRuntimeTrigger.Resume);
    });

    /// <summary>
    /// Wires the Work offline setting to releasing the speech server and voice runtime, and to
    /// bringing them back.
    /// </summary>
    void ReleaseOfflinePartsWithWorkOffline()
    {
        if (Quiet || Bench is not null) return;
        var release = new WorkOfflineRelease(
            workOffline: () => WorkOffline.IsOn,
            talkOnThisPc: () => TalksOnThisPcOnline,
            inUse: () => OfflinePartsInUse,
            release: ReleaseOfflinePartsAsync,
            bringBack: BringOfflinePartsBack,
            log: _log);
        WorkOffline.Changed += () => release.Changed();
    }

    async Task ReleaseOfflinePartsAsync()
    {
        var speech = false;
        if (SpeechServerIfMade is { } server)
        {
            await server.RefreshAsync().ConfigureAwait(false);
            speech = await server.ReleaseAsync().ConfigureAwait(false);
        }
        // The speech server is released only if it was already made, but reading VoiceRuntime
        // makes the runtime store if it does not exist yet.
        var runtime = await VoiceRuntime.ReleaseAsync().ConfigureAwait(false);
        _log($"[offline] work offline off released speech_server={(speech ? "stopped" : "none")} runtime={(runtime ? "stopped" : "none")}");
    }

    void BringOfflinePartsBack()
    {
        KeepSpeechServerUp(SpeechServerTrigger.WorkOfflineOff);
        KeepVoiceRuntimeUp(VoiceRuntimeTrigger.WorkOfflineChanged);
    }

    public void SpeechServerUpForTour()
    {
        if (Quiet || Bench is not null) return;
        // A missing speech server counts as up.
        _ = Task.Run(() => SpeechServer?.UpForTourAsync() ?? Task.FromResult(true));
    }
    /// <summary>
    /// Whether a local meeting, an on-device call, or a speech server download still needs the offline parts.
    /// </summary>
    bool OfflinePartsInUse =>
        LocalMeetingRecording
        || TalkCallOnThisPc
        || SpeechServerDownloadIfMade?.State.Step is SpeechServerDownloadStep.Downloading or SpeechServerDownloadStep.Updating;

    /// <summary>
    /// An on-device call holds the parts in every phase except idle and ended.
    /// </summary>
    bool TalkCallOnThisPc => _callEngine is { TalksOnThisPc: true } call
        && call.State.Phase is not (CallPhase.Idle or CallPhase.Ended);

    sealed class DesktopPreviewWindows(SideBySide beside) : IPreviewWindows
    {
        public IReadOnlyList<nint> Titled(string title) => SideBySide.Titled(title);
        public Task<SideBySideResult> BesideCortexAsync(nint window) => beside.PlaceAsync(window);
        public bool CloseOwnWindow(nint window, string title) => SideBySide.CloseOwnWindow(window, title);
    }

    sealed class WindowsCodingHost(PreviewBeside beside, Action<string> log) : ICodingHost
    {
        public void Show(CodingPreview preview, bool asked)
            => _ = Task.Run(async () =>
            {
                try { await beside.ShowAsync(preview, asked).ConfigureAwait(false); }
                catch (Exception e) { log($"[coding] preview window=failed reason={e.GetType().Name}"); }
            });
        public PreviewClosed Close(CodingPreview preview) => beside.Close(preview);
        public void ShowFolder(string folder)
        {
            try
            {
                // With the shell off and the folder passed through ArgumentList, a path with
                // spaces reaches explorer as one argument.
                Process.Start(new ProcessStartInfo("explorer.exe") { UseShellExecute = false, ArgumentList = { folder } });
            }
            catch (System.ComponentModel.Win32Exception e)
            {
                log($"[coding-local] folder outcome=failed reason={e.GetType().Name}");
            }
        }
    }

    /// <summary>
    /// A local model engine resolved anew at each use.
    /// </summary>
    sealed class Later(Func<ILocalModelEngine?> engine) : ILocalModelEngine
    {
        public bool IsAvailable => engine()?.IsAvailable ?? false;
        public string? ModelId => engine()?.ModelId;
        public void Prepare() => engine()?.Prepare();
        public Task<string?> CompleteAsync(JsonObject request, CancellationToken ct) =>
            engine()?.CompleteAsync(request, ct) ?? Task.FromResult<string?>(null);
        public IDisposable Hold() => engine()?.Hold() ?? LocalModelHold.None;
    }
}
