using Cortex.App.Call;
using Cortex.App.Call.TicketForm;
using Cortex.App.Shared;
using Cortex.App.Shared.Audio;
using Cortex.App.ViewModels;
using Cortex.Core.Desktop;
using Cortex.Core.Features.CallHistory;
using Cortex.Core.Features.TicketForm;
using Cortex.Core.Sessions.Translate;
using Cortex.Core.Voice;
using Cortex.Wire.Meetings;
using Cortex.Wire.Voice;
using CallPhase = Cortex.App.ViewModels.CallPhase;
using DesktopPresence = Cortex.App.ViewModels.DesktopPresence;
using TranscriptEntry = Cortex.App.ViewModels.TranscriptEntry;
using VoicePhase = Cortex.Core.Voice.CallPhase;

namespace Cortex.App.Composition;

// The window's call surface, backed by the shared headless voice engine.
// The engine owns the streaming and the playback; this adapter starts an
// engine per call, turns its state into call snapshots, and runs translation
// conversations in the call's place.
public sealed class CallSessionAdapter(
    Func<CallEngine> engines,
    Action? stopCapture = null,
    Func<ITranslateSession>? translators = null,
    TranslatedCalls? translatedCalls = null,
    IKeyValueStore? translateLanguages = null,
    Func<bool>? earlyVoices = null,
    Func<TranslateLanguagePair, TranslatedCall>? openTranslation = null,
    Func<bool>? offlineTranslate = null,
    Func<CallEngine, CallPhotoSender>? photos = null) : ICallSession, IAsyncDisposable
{
    /// <summary>
    /// True only when a sender factory was given. A send still needs a connected call outside a
    /// translation.
    /// </summary>
    public bool CanSendPhoto => photos != null;

    // Whether the current call is on this PC. False during a translation and
    // outside a call.
    public bool TalksOnThisPc
    {
        get
        {
            lock (_gate)
            {
                if (_translation != null)
                    return false;
                var current = _engine;
                return current != null && current.TalksOnThisPc;
            }
        }
    }

    /// <summary>
    /// The engine is read under the lock but the send runs outside it, so an upload never holds the
    /// gate. With no engine, during a translation or with no sender factory, this returns Failed
    /// without sending.
    /// </summary>
    public Task<CallPhotoOutcome> SendPhotoAsync(ReadOnlyMemory<byte> jpeg, string filename, CancellationToken ct = default)
    {
        CallEngine? current;
        lock (_gate)
        {
            current = _translation == null ? _engine : null;
        }
        if (current != null && photos != null)
            return photos(current).SendAsync(jpeg, filename, ct);
        return Task.FromResult(CallPhotoOutcome.Failed);
    }
    private readonly Func<CallEngine> engines = engines;
    private readonly Action? stopCapture = stopCapture;
    private readonly Func<ITranslateSession>? translators = translators;
    private readonly TranslatedCalls? translatedCalls = translatedCalls;
    private readonly IKeyValueStore? translateLanguages = translateLanguages;
    private readonly Func<bool>? earlyVoices = earlyVoices;
    private readonly Func<TranslateLanguagePair, TranslatedCall>? openTranslation = openTranslation;
    private readonly Func<bool>? offlineTranslate = offlineTranslate;
    private readonly Func<CallEngine, CallPhotoSender>? photos = photos;
    /// <summary>
    /// Guards the engine, the snapshot, the translator, the run and the output-mute flag.
    /// Translation snapshots publish from inside it, so Changed handlers can run while it is held.
    /// </summary>
    private readonly object _gate = new();
    private CallEngine? _engine;
    private CallSnapshot _current = CallSnapshot.Idle;
    private ITranslateSession? _translator;
    private TranslateRun? _translation;
    /// <summary>
    /// Kept here so each new engine and the translator start with the current preference.
    /// </summary>
    private bool _outputMuted;

    public event Action<CallSnapshot>? Changed;
    public event Action<MeetingRecorderAction>? MeetingRecorderRequested;
    public event Action<TranslationExitTarget>? TranslationExitRequested;

    public CallSnapshot Current
    {
        get { lock (_gate) return _current; }
    }

    // Whether a translation conversation - not the conversational call - is the
    // session in progress.
    public bool IsTranslating
    {
        get { lock (_gate) return _translation != null; }
    }

    public Task StartAsync(CancellationToken ct = default) => StartAsync(startMode: null, ct);

    public Task StartAsync(CallStartMode? startMode, CancellationToken ct = default) =>
        StartAsync(engine => engine.StartAsync(startMode, ct));

    public Task ResumeAfterMeetingAsync(string meetingSessionId, CancellationToken ct = default) =>
        StartAsync(engine => engine.ResumeAfterMeetingAsync(meetingSessionId, ct));

    /// <summary>
    /// The new engine is swapped in under the lock. The old one is disposed and the new one started
    /// outside it, so neither await runs under the gate.
    /// </summary>
    private async Task StartAsync(Func<CallEngine, Task> start)
    {
        CallEngine? old;
        CallEngine next;
        lock (_gate)
        {
            // Translation owns the microphone for its run; the call can't start
            // alongside it.
            if (_translation != null)
                return;
            // Idempotent while a call is up.
            if (_engine is { State.Phase: not (VoicePhase.Idle or VoicePhase.Ended) })
                return;
            // Only an idle or ended engine reaches here. It is replaced now and disposed after the
            // lock.
            old = _engine;
            next = engines();
            _engine = next;
            // The mute preference outlives a call's own controls.
            next.SetOutputMuted(_outputMuted);
            // The handlers capture this engine, so Publish can drop late states from an engine
            // that has since been replaced.
            next.StateChanged += state => Publish(next, state);
            // Approvals live on the bridge, not in the conversation, so publish
            // again when they change rather than waiting for the conversation
            // to change.
            next.McpApprovals.Changed += () => Publish(next, next.State);
            next.MeetingRecorderRequested += action =>
            {
                // A request from a replaced engine is dropped.
                if (ReferenceEquals(next, _engine)) MeetingRecorderRequested?.Invoke(action);
            };
        }
        if (old != null) await old.DisposeAsync().ConfigureAwait(false);
        await start(next).ConfigureAwait(false);
    }

    // Starts a translation conversation in the call's place.
    public async Task StartTranslationAsync(TranslateLanguagePair languages)
    {
        // Without a translator factory, translation isn't available and this does nothing.
        if (translators == null)
            return;

        ITranslateSession? retired = null;
        TranslateLanguagePair pair;
        CallEngine? engine;
        ITranslateSession translator;
        TranslateRun run;
        lock (_gate)
        {
            // A second start while a run exists is ignored. Pair changes go through
            // SetTranslationLanguages.
            if (_translation != null)
                return;

            // A parked translator made for the other mode (offline or online)
            // isn't reusable - close it and start this conversation's own.
            if (_translator is { } parked && parked.Offline != (offlineTranslate?.Invoke() ?? false))
            {
                retired = parked;
                _translator = null;
            }

            engine = _engine;

            // Talk that began as a call isn't simply lost: it's the
            // conversation's first turns.
            var carried = engine is { State.Phase: not (VoicePhase.Idle or VoicePhase.Ended) }
                ? _current.Transcript.Where(entry => entry.Kind == TranscriptKind.Text).ToArray()
                : [];
            _translation = new TranslateRun(languages, carried, _current.IsGuest);
            run = _translation;

            // The live call's archive row is handed over rather than written
            // again at its end, or, outside a call, a fresh one opens.
            if (engine != null)
            {
                var handOver = translatedCalls?.HandOver(engine, languages);
                if (handOver != null)
                {
                    var phase = engine.State.Phase;
                    // Withdraw is tried only for an idle or ended call. If it succeeds, the
                    // handed-over row is dropped and a fresh one opens below. A live call, or a
                    // failed withdrawal, keeps the handed-over row.
                    if ((phase is not (VoicePhase.Idle or VoicePhase.Ended)) || !translatedCalls!.Withdraw(engine, handOver))
                        run.History = handOver;
                }
            }
            // Without an opener, the run has no history and nothing is archived.
            run.History ??= openTranslation?.Invoke(languages);

            // Republish the conversation the shell sees from now, with the
            // call's microphone state carried over.
            var keptMic = _current.IsMuted;
            // A parked translator is reused as is. Attach runs only for a new instance, so its
            // handlers are never added twice.
            translator = _translator ??= Attach(translators());
            translator.SetMuted(keptMic);
            translator.Clear();
            // From here on _translation is set, so the engine's own publishes are dropped while it
            // stops.
            Publish(Snapshot(Waiting(run, keptMic), run));
        }

        // Disposed outside the lock.
        if (retired != null)
            await retired.DisposeAsync().ConfigureAwait(false);

        // Relinquish the call first, only now that the conversation is in
        // place to take the microphone. The other order - starting the
        // conversation while the call was still generating - let its new
        // session's greeting overlap the call's fading voice.
        if (engine != null)
            await engine.StopAsync().ConfigureAwait(false);

        lock (_gate)
        {
            // A stop can have landed while the call was giving way: the
            // conversation is then cancelled and must not be started afterwards.
            if (!ReferenceEquals(_translation, run))
                return;
            // Until Started is set, only mute changes from the translator republish, language
            // switches stay on the display, and exit requests are ignored.
            run.Started = true;
            pair = run.Languages;
        }
        translator.SetOutputMuted(_outputMuted);
        // Starts with the pair read under the lock. It can differ from the requested one if a
        // switch landed while the call was stopping.
        await translator.StartAsync(pair).ConfigureAwait(false);
    }

    // Language pairs used before.
    public IReadOnlyList<TranslateLanguagePair> RecentTranslationPairs =>
        TranslateRecentPairs.Load(translateLanguages);

    public bool TranslateEarlyVoices => earlyVoices?.Invoke() ?? false;

    public bool TranslateIntro
    {
        get => Cortex.Core.Sessions.Translate.TranslateIntro.IsOn(translateLanguages);
        set => Cortex.Core.Sessions.Translate.TranslateIntro.Set(translateLanguages, value);
    }

    // Switches the running conversation's pairing. Before STT starts, only
    // the display moves; afterwards the window's translator takes it.
    public void SetTranslationLanguages(TranslateLanguagePair languages)
    {
        ITranslateSession? translator = null;
        lock (_gate)
        {
            var run = _translation;
            // No run, or the same pair: the recent-pairs list isn't touched either.
            if (run == null || run.Languages == languages)
                return;

            run.Languages = languages;
            run.History?.UseLanguages(languages);
            if (run.Started)
            {
                translator = _translator;
            }
            else
            {
                // Before the start, only the waiting snapshot redraws. The translator later starts
                // with run.Languages.
                Publish(Snapshot(Waiting(run, _current.IsMuted), run));
            }
        }

        // Remembered apart from the archive: a pair that's never yet
        // translated still belongs at the head of the list.
        TranslateRecentPairs.Use(languages, translateLanguages);
        translator?.SetLanguages(languages);
    }

    // Asks for the last turn's line to be spoken again.
    public void RepeatTranslation() => Translator()?.RepeatLast();

    // A per-line action on a translated turn.
    public void TranslateLine(string? turnId, TranslationLineAction action) =>
        Translator()?.LineAction(turnId, action);

    // The conversational call's controls, surfaced for the shell; null when no
    // engine is connected.
    public TicketFormStore? TicketForms => _engine?.TicketForms;
    public CallDrafts? Drafts => _engine?.Drafts;

    /// <summary>
    /// During a run, only the translator stops and the engine is left alone. The translator stays
    /// parked in _translator for the next run.
    /// </summary>
    public Task StopAsync()
    {
        ITranslateSession? translator = null;
        TranslatedCall? history = null;
        lock (_gate)
        {
            if (_translation != null)
            {
                var run = _translation;
                // Cleared before Stop, so the translator's later states find no run. They aren't
                // republished, and a running one gets stopped.
                _translation = null;
                translator = _translator;
                history = run.History;
                // Initial maps to an Ended snapshot.
                Publish(Snapshot(TranslateState.Initial, run));
            }
        }
        if (translator != null)
        {
            translator.Stop();
            // Ended here because OnTranslate no longer ends a history once the run is cleared.
            EndHistory(history, translator);
            return Task.CompletedTask;
        }
        return _engine?.StopAsync() ?? Task.CompletedTask;
    }

    // Close the call to hand it to a meeting - the translator's own
    // conversation has nowhere to go, so it just ends there.
    public Task StopIntoMeetingAsync()
    {
        bool translating;
        lock (_gate) translating = _translation != null;
        return translating ? StopAsync() : _engine?.StopIntoMeetingAsync() ?? Task.CompletedTask;
    }

    // Closes out a run's history with whatever turns had landed.
    private static void EndHistory(TranslatedCall? history, ITranslateSession translator)
    {
        if (history == null)
            return;
        history.Observe(translator.State.Turns);
        history.End();
    }

    /// <summary>
    /// The fields are cleared under the lock so late events from either owner are ignored.
    /// </summary>
    public async ValueTask DisposeAsync()
    {
        ITranslateSession? translator;
        TranslatedCall? history;
        CallEngine? engine;
        lock (_gate)
        {
            engine = _engine;
            _engine = null;
            translator = _translator;
            _translator = null;
            history = _translation?.History;
            _translation = null;
        }
        if (engine != null) await engine.DisposeAsync().ConfigureAwait(false);
        if (translator != null)
        {
            await translator.DisposeAsync().ConfigureAwait(false);
            // Closed unfinished: the history closes out as the run would have
            // had it finished, with whatever turns had landed.
            EndHistory(history, translator);
        }
    }

    // Mute is the one control that crosses both owners: the translator
    // carries the muted microphone line like the call's own voice line.
    public void SetMuted(bool muted)
    {
        // A parked translator outside a run is left alone. The engine takes the mute then.
        var translator = Translator();
        if (translator != null)
            translator.SetMuted(muted);
        else
            _engine?.SetMuted(muted);
    }

    // Both owners, so it survives stopping a translation or ending a call.
    public void SetOutputMuted(bool muted)
    {
        lock (_gate) _outputMuted = muted;
        // The parked translator gets it too, so the next run starts with it.
        _translator?.SetOutputMuted(muted);
        _engine?.SetOutputMuted(muted);
    }

    public void SendText(string text)
    {
        // Nothing answers the type line during a translation.
        if (!IsTranslating)
            _engine?.SendText(text);
    }

    public void Interrupt()
    {
        if (!IsTranslating)
            _engine?.Interrupt();
    }

    public void DecideMcpAction(string actionId, bool approve)
    {
        // Decisions still go through during a translation.
        _engine?.McpApprovals.Decide(actionId, approve);
    }

    public void TurnOnDesktopMode()
    {
        if (!IsTranslating)
            _engine?.TurnOnDesktopMode();
    }

    public void TurnOffDesktopMode()
    {
        // Translating never enables it, so there's nothing to turn off
        // there - the engine's own guard still runs.
        _engine?.TurnOffDesktopMode();
    }

    public void TurnOnCodingMode()
    {
        if (!IsTranslating)
            _engine?.TurnOnCodingMode();
    }

    public void TurnOffCodingMode()
    {
        _engine?.TurnOffCodingMode();
    }

    public void ToggleDictation()
    {
        // Dictation takes the same ownership desktop mode does - the call's
        // microphone - so guard here instead of trusting the engine alone.
        if (!IsTranslating)
            _engine?.ToggleDictation();
    }

    // Stops the microphone entirely.
    public void StopCapture() => stopCapture?.Invoke();

    /// <summary>
    /// Outside a run, the parked translator is hidden from the controls.
    /// </summary>
    private ITranslateSession? Translator()
    {
        lock (_gate)
            return _translation == null ? null : _translator;
    }

    private ITranslateSession Attach(ITranslateSession translator)
    {
        // The handlers capture this instance, so signals from a retired translator are told apart
        // by reference.
        translator.Changed += _ => OnTranslate(translator);
        translator.ExitRequested += to =>
        {
            bool exit;
            // Honoured only for the current translator, and only once its run has started.
            lock (_gate) exit = ReferenceEquals(translator, _translator)
                && _translation is { Started: true };
            if (exit) TranslationExitRequested?.Invoke(to);
        };
        return translator;
    }

    private void OnTranslate(ITranslateSession from)
    {
        // Read before the lock.
        var state = from.State;
        var close = false;
        TranslatedCall? history = null;
        lock (_gate)
        {
            // A retired translator can still signal; ignore it after teardown.
            if (!ReferenceEquals(from, _translator))
                return;
            var run = _translation;
            if (run == null)
            {
                // Nothing should publish after teardown, but a wandering
                // transition must not leave a running mic behind.
                close = state.IsRunning;
            }
            else if (!run.Started)
            {
                // The run's greeting can start - and publish - before the
                // strap-on finishes, so its first state isn't always the
                // waiting one.
                if (state.Muted != _current.IsMuted)
                    Publish(Snapshot(Waiting(run, state.Muted), run));
            }
            else
            {
                if (state.IsRunning)
                {
                    run.Ran = true;
                }
                else if (state.Phase == TranslatePhase.Initial && !run.Ran)
                {
                    // Initial arrives as the listener attaches, before the run
                    // was ever ours. Once anything has run, this state is a
                    // real end.
                    return;
                }

                // The translator carries the conversation's pairing on its
                // state; a switch landing through it records here.
                if (state.Languages is { } pair && pair != run.Languages)
                {
                    run.Languages = pair;
                    run.History?.UseLanguages(pair);
                }
                run.History?.Observe(state.Turns);
                // Any state that isn't running ends the run, apart from the early Initial skipped
                // above.
                if (!state.IsRunning)
                {
                    _translation = null;
                    history = run.History;
                }
                Publish(Snapshot(state, run));
            }
        }
        // Stopped outside the lock.
        if (close)
            from.Stop();
        // After the lock.
        history?.End();
    }

    private void Publish(CallSnapshot snapshot)
    {
        // Callers hold _gate.
        _current = snapshot;
        Changed?.Invoke(snapshot);
    }

    private void Publish(CallEngine from, CallState state)
    {
        // Mapped outside the lock; only the ownership check and the store need it.
        var snapshot = Map(state) with
        {
            // The engine's own list - the cards waiting on a decision -
            // riding every state it publishes.
            McpApprovals = from.McpApprovals.Cards,
        };
        lock (_gate)
        {
            // A teardown or a translation run can already own the snapshot.
            if (!ReferenceEquals(from, _engine) || _translation != null)
                return;
            _current = snapshot;
        }
        Changed?.Invoke(snapshot);
    }

    // What the conversation reads like while its engine is still
    // connecting.
    private static TranslateState Waiting(TranslateRun run, bool muted) =>
        TranslateState.Initial with { Phase = TranslatePhase.Connecting, Languages = run.Languages, Muted = muted };

    private static CallSnapshot Snapshot(TranslateState state, TranslateRun run) =>
        Map(state, run.Languages, run.Carried) with { IsGuest = run.Guest };

    // A translation conversation's state read as the window's call snapshot
    // - the call and the translation are never on screen together, so the
    // one surface can say either.
    public static CallSnapshot Map(TranslateState state, TranslateLanguagePair languages, IReadOnlyList<TranscriptEntry>? carried = null)
    {
        var live = state.Phase == TranslatePhase.Running;
        // Every other phase, Initial included, reads as Ended.
        var phase = state.Phase switch
        {
            TranslatePhase.Connecting => CallPhase.Connecting,
            TranslatePhase.Running => CallPhase.Live,
            _ => CallPhase.Ended,
        };
        // The confirmed pairing wins once the session has one - after the
        // first confirmed turn it can differ from the launch pairing.
        var active = state.Languages ?? languages;
        // Carried lines come first. Each translated line checks continuity against the one before
        // it, including the last carried line.
        var lines = new List<TranscriptEntry>(carried ?? []);
        foreach (var line in TranslateLines.For(state.Turns, active))
            lines.Add(Map(line, TranscriptRuns.Last(lines)));
        // Reconnecting, cancelled playback and both transcript texts never apply to a translation.
        return new CallSnapshot(
            phase,
            live,
            false,
            live && !state.Speaking,
            state.Speaking,
            state.Muted,
            false,
            state.Amplitude,
            state.ErrorMessage,
            string.Empty,
            string.Empty,
            lines)
        {
            AwaitingReply = live && state.Status == TranslateStatus.Connecting,
            Translation = phase == CallPhase.Ended ? null : active,
            CanRepeatTranslation = state.CanRepeat,
            Notice = phase == CallPhase.Ended ? null : state.Notice,
            // The session's own detection, straight through.
            TranslationDetected = state.Detected,
            // The timings toggle shows the live run's measurements only;
            // an ended run carries none.
            TranslationCaptions = phase == CallPhase.Ended ? null : state.Captions,
        };
    }

    public static TranscriptEntry Map(TranslateLine line, TranscriptEntry? previous = null)
    {
        var role = line.IsYours ? TranscriptRole.User : TranscriptRole.Assistant;
        var kind = TranscriptKind.Text;
        return new TranscriptEntry(
            "translate-" + line.Id,
            role,
            kind,
            line.HeardText,
            FormId: null,
            MarkerText: null,
            Embedded: null,
            Original: null,
            Duration: null)
        {
            Translation = line,
            ContinuesRun = TranscriptRuns.Continues(previous, role, kind, !line.IsCortex),
        };
    }

    public static CallSnapshot Map(CallState state)
    {
        var phase = state.Phase switch
        {
            VoicePhase.Connecting => CallPhase.Connecting,
            VoicePhase.Live => CallPhase.Live,
            VoicePhase.Reconnecting => CallPhase.Reconnecting,
            VoicePhase.Ended => CallPhase.Ended,
            _ => CallPhase.Idle,
        };
        var connected = state.Phase == VoicePhase.Live;
        var reconnecting = state.Phase == VoicePhase.Reconnecting;

        var listening = state.Listening;
        var agentSpeaking = state.AgentSpeaking;
        var muted = state.Muted;
        var cancelledPlayback = false;
        var amplitude = state.Amplitude;
        var error = state.Error;
        var transcript = state.Transcript;
        // A call snapshot never has cancelled playback or a partial transcript.
        var partialTranscript = string.Empty;
        var lines = Lines(state.Entries);

        var presence = state.DesktopPresence;
        return new CallSnapshot(
            phase,
            connected,
            reconnecting,
            listening,
            agentSpeaking,
            muted,
            cancelledPlayback,
            amplitude,
            error,
            transcript,
            partialTranscript,
            lines,
            state.Guest,
            presence == null ? null : new DesktopPresence(presence.Linked, presence.Machine ?? "your PC"))
        {
            AwaitingReply = state.AwaitingReply,
            IsLocal = state.Local,
            DesktopModeOn = state.DesktopMode != null,
            DesktopModeMachine = state.DesktopMode?.Machine,
            DesktopModeHere = state.DesktopMode?.Here ?? false,
            DesktopModeTurningOff = state.DesktopMode?.TurningOff ?? false,
            CodingMode = state.CodingMode,
            Notice = DesktopModeText.Notice(state.Notice)
                     ?? CodingModeText.Notice(state.Notice)
                     ?? AudioDeviceText.Notice(state.Notice),
            IslandNotice = AudioDeviceText.IslandNotice(state.Notice),
            NoticeAboutMic = state.Notice?.IsAboutMic ?? false,
            CaptureLine = CaptureText.Line(state.Capture),
            ReconnectFailed = state.ReconnectFailed,
            MicDenied = state.MicDenied,
        };
    }

    /// <summary>
    /// Mapped in order, since each entry's ContinuesRun reads the already-mapped entry before it.
    /// The first entry has none.
    /// </summary>
    private static TranscriptEntry[] Lines(IReadOnlyList<Cortex.Core.Voice.TranscriptEntry> entries)
    {
        var result = new TranscriptEntry[entries.Count];
        for (var i = 0; i < result.Length; i++)
            result[i] = Map(entries[i], i > 0 ? result[i - 1] : null);
        return result;
    }

    private static TranscriptEntry Map(Cortex.Core.Voice.TranscriptEntry entry, TranscriptEntry? previous)
    {
        var role = entry.Role == EntryRole.User ? TranscriptRole.User : TranscriptRole.Assistant;
        var kind = TranscriptCards.KindOf(entry.Role == EntryRole.Status, entry.FormId, entry.Card);
        return new TranscriptEntry(
            entry.Id.ToString(),
            role,
            kind,
            entry.Text,
            FormId: null,
            MarkerText: entry.FormId,
            Embedded: null,
            Original: entry.Card,
            Duration: null)
        {
            ContinuesRun = TranscriptRuns.Continues(previous, role, kind, false),
        };
    }

    // One translation conversation's bookkeeping.
    private sealed class TranslateRun(
        TranslateLanguagePair languages,
        IReadOnlyList<TranscriptEntry> carried,
        bool guest)
    {
        public TranslateLanguagePair Languages { get; set; } = languages;
        public IReadOnlyList<TranscriptEntry> Carried { get; } = carried;
        public bool Guest { get; } = guest;
        /// <summary>
        /// Set once the translator is started for this run.
        /// </summary>
        public bool Started { get; set; }
        /// <summary>
        /// Set once the translator has reported running, so a later Initial counts as a real end.
        /// </summary>
        public bool Ran { get; set; }
        public TranslatedCall? History { get; set; }
    }
}
