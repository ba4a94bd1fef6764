using Cortex.App.Island;
using Cortex.App.Pages.Recent;
using Cortex.App.Shared;
using Cortex.Core.Features.Notetake;
using Cortex.Core.Desktop;
using Cortex.Core.Sessions.Notetake;

namespace Cortex.App.Pages.Notes;

/// <summary>
/// Drives the notetake session for the notesbar island: starts it after one-time
/// permission to listen, mirrors its state, and ends it. The pane holds no capture or
/// socket code; all of that lives in <see cref="INotetakeSession"/>.
/// </summary>
public sealed class NotetakeViewModel : ObservableObject, IAsyncDisposable
{
    /// <summary>
    /// Independent disclosure keys: a decision about conversations must not silence the
    /// meetings disclosure.
    /// </summary>
    public const string ConsentKey = "notetake_consent_given";
    public const string MeetingDisclosureKey = "meeting_disclosure_seen";

    /// <summary>
    /// Independent preference: whether a meeting's answers are spoken aloud.
    /// </summary>
    public const string SpokenAnswersKey = "meeting_spoken_answers";

    /// <param name="sessions">
    /// Factory for a fresh conversation session per recording. When it is
    /// <see langword="null"/> no conversation can begin.
    /// </param>
    /// <param name="time">
    /// The clock. Injected so the finishing hold can be tested without waiting in real time.
    /// </param>
    public NotetakeViewModel(
        Func<INotetakeSession> sessions,
        IKeyValueStore settings,
        TimeProvider? time = null,
        Action<Action>? marshal = null,
        Func<INotetakeSession>? meetings = null,
        Func<MeetingEntry>? meetingEntry = null,
        MeetingRecovery? recovery = null,
        Func<MeetingFeatures>? meetingFeatures = null,
        MeetingSpokenAnswers? spokenAnswers = null)
    {
        this.recovery = recovery;
        this.meetingFeatures = meetingFeatures;
        this.spokenAnswers = spokenAnswers;
        this.sessions = sessions;
        this.meetings = meetings;
        this.meetingEntry = meetingEntry;
        this.settings = settings;
        this.time = time ?? TimeProvider.System;
        this.marshal = marshal ?? UiThread.Capture();
        if (spokenAnswers is not null)
        {
            // The speaker reports changes off the UI thread. Every property is re-raised through
            // marshal because IsSpeakingAnswer, MeetingActivity and SpokenAnswers all read it.
            spokenAnswers.Changed += () => this.marshal(RaiseAll);
        }

        ConsentStartCommand = new RelayCommand(GiveConsent);
        // Declining ends the pending prompt only. No session was started, so there is nothing to
        // stop, and Ended is raised at once so the island can close.
        ConsentCancelCommand = new RelayCommand(() =>
        {
            NeedsConsent = false;
            IsMeeting = false;
            Ended?.Invoke();
        });
    }

    /// <summary>
    /// The clock that measures the finishing hold.
    /// </summary>
    private readonly TimeProvider time;

    /// <summary>
    /// Session events arrive off the UI thread; any state they report is applied through
    /// this so bindings never surface a cross-thread exception.
    /// The host must attach while it is the UI thread itself.
    /// </summary>
    private readonly Action<Action> marshal;

    private readonly Func<INotetakeSession>? sessions;
    private readonly Func<INotetakeSession>? meetings;
    private readonly Func<MeetingEntry>? meetingEntry;
    private readonly Func<MeetingFeatures>? meetingFeatures;
    private readonly MeetingSpokenAnswers? spokenAnswers;
    private bool meeting;

    /// <summary>
    /// Latches once the stop has been confirmed, so the confirming line is raised only
    /// once whichever path reached it first. Reset when a new session starts.
    /// </summary>
    private bool stopConfirmed;

    /// <summary>
    /// Raises the meeting's stop confirmation once per recording: that the notes are being
    /// saved when anything was heard, or that nothing was recorded.
    /// </summary>
    private void ConfirmStop(bool heard)
    {
        if (stopConfirmed)
        {
            return;
        }
        stopConfirmed = true;
        string line = heard
            ? "Recording stopped. Saving your notes."
            : "Recording stopped. Nothing was recorded.";
        CrashGuard.Notify("meeting_end.stop_confirmed", MeetingStopConfirmed, say => say(line), Log);
    }
    private readonly IKeyValueStore settings;
    private INotetakeSession? session;
    private Action<NotetakeState>? onChanged;
    private string? requestedSessionId;
    private bool needsConsent;
    /// <summary>
    /// Picks which of the server's answers are to be spoken aloud.
    /// </summary>
    private readonly SpokenAnswerCue spokenCue = new();
    /// <summary>
    /// The single in-flight shutdown. <see cref="EndAsync"/> can run several times during
    /// an ordinary quit - the explicit Stop, the session's own save, and the final
    /// DisposeAsync - and must not start the finish twice.
    /// </summary>
    private Task? ending;
    /// <summary>
    /// True while the server is wrapping up the meeting after Stop, so the island can
    /// keep its Stop button busy and the caption says something instead of going blank
    /// the instant recording ends. Cleared when the session ends.
    /// </summary>
    private bool finishing;
    /// <summary>
    /// True while a finishing meeting has no connection to carry it, so the caption can
    /// say that the save waits for the network.
    /// </summary>
    private bool savesWhenOnline;
    private readonly MeetingRecovery? recovery;
    private string? recordedMeeting;
    private ITimer? heartbeat;
    /// <summary>
    /// The choice restated to each new session, before it connects.
    /// </summary>
    private bool outputMuted;
    private NotetakeState state = NotetakeState.Initial;
    private readonly MeetingQuestion question = new();

    /// <summary>Raised once a conversation has fully ended, so its island can close.</summary>
    public event Action? Ended;

    /// <summary>
    /// Raised once a meeting has ended with its recording handed to the server, with its id,
    /// so the island can offer to open it.
    /// </summary>
    public event Action<string>? MeetingSaved;

    /// <summary>
    /// Raised once per recording when a meeting's stop is confirmed, with the line that
    /// says whether anything is being saved.
    /// </summary>
    public event Action<string>? MeetingStopConfirmed;

    /// <summary>
    /// The page's log writer: where a background notification that fails is recorded.
    /// Optional; without it failures are not recorded.
    /// </summary>
    public Action<string>? Log { get; init; }

    /// <summary>
    /// How long a finalized meeting's end is held open, measured from when the stop began.
    /// Null when there is nothing to wait for.
    /// </summary>
    public Func<TimeSpan>? FinishingHold { get; set; }

    public RelayCommand ConsentStartCommand { get; }
    public RelayCommand ConsentCancelCommand { get; }
    public string Title => meeting ? "Meeting" : "Notes";
    public NotetakeState State => state;

    /// <summary>
    /// How both islands show what the conversation is waiting on. The island's own
    /// <c>ResponseState</c> names the same moments; one mapping keeps them in step.
    /// </summary>
    public MeetingActivity MeetingActivity => question.Activity(state, IsFinishing, IsSpeakingAnswer);
    public bool HasSession => session is not null;
    /// <summary>
    /// A pending consent prompt counts as running, so SignedOutAsync and EndAsync still close a
    /// surface that never got past consent.
    /// </summary>
    public bool IsRunning => session is not null || needsConsent;
    public bool IsActive => state.IsActive;
    public NotetakeStatus Status => state.Status;
    /// <summary>
    /// While finishing, the caption replaces the state's own label unless notes are already being
    /// written. savesWhenOnline switches it to the offline wording.
    /// </summary>
    public string StatusLabel => IsFinishing && !state.WritingNotes
        ? savesWhenOnline ? "Saves when you're back online" : "Saving the notes…"
        : state.StatusLabel;
    public string? Error => state.Error;
    public bool HasError => state.Error is not null;

    /// <summary>
    /// The pane's handle to the meetings a previous launch left behind, and the actions
    /// behind them (<see cref="MeetingRecovery.SaveNow"/>,
    /// <see cref="MeetingRecovery.Discard"/>).
    /// </summary>
    public MeetingRecovery? Recovery => recovery;

    /// <summary>
    /// The meeting this client is itself recording right now, while there is one: what
    /// confirms a marker as "recording" rather than "interrupted" beside it. Null once
    /// the session ends, however the stop came about.
    /// </summary>
    public string? RecordingMeetingId => meeting && session is not null ? state.SessionId ?? requestedSessionId : null;

    /// <summary>
    /// What beginning a meeting would do right now, by the same type the island and
    /// the menu both ask. While this client's own meeting is finishing, it reads as ending.
    /// </summary>
    public MeetingEntry MeetingEntry
    {
        get
        {
            // Without a meetings factory the answer is always Blocked, whatever meetingEntry says.
            MeetingEntry entry = meetings is not null
                ? meetingEntry?.Invoke() ?? MeetingEntry.Blocked
                : MeetingEntry.Blocked;
            // Ending is reported only for this client's own finishing meeting, and never overrides
            // Blocked.
            return entry != MeetingEntry.Blocked && meeting && finishing
                ? MeetingEntry.Ending
                : entry;
        }
    }

    /// <summary>
    /// The only thing that enables Start: one test behind the button and the menu, so the
    /// island's wording can never disagree with what clicking would do.
    /// </summary>
    public bool CanBeginMeeting => MeetingEntry is MeetingEntry.Begins && session is null && !finishing;

    /// <summary>
    /// Unset while both surfaces are parked idle: starting a kind re-declares it, and the
    /// pane that is not in use must not keep answering for the other one.
    /// </summary>
    public bool IsMeeting
    {
        get => meeting;
        private set
        {
            // NoteWakeYield reacts only to an all-properties change, so a change of kind must
            // raise everything rather than one name.
            if (Set(ref meeting, value))
            {
                // The meeting button, its caption, and the two disclosures all branch on this.
                RaiseAll();
            }
        }
    }

    /// <summary>True while a meeting is recording or waiting for consent.</summary>
    public bool IsMeetingRunning => meeting && (session is not null || needsConsent);

    /// <summary>
    /// True while a meeting is already recording: the pane shows the live meeting
    /// instead of the start button.
    /// </summary>
    public bool HasMeetingSession => meeting && session is not null;

    public bool IsFinishing => finishing || state.StoppedByVoice;
    public string ConsentTitle => meeting ? "Record this meeting?" : "Take notes on this conversation?";
    public string ConsentMessage => meeting
        ? "The assistant hears your microphone and everything this computer plays, and saves a transcript and notes to your account, even with Save transcripts off. Let the people in the meeting know you're recording."
        : "The assistant will listen and transcribe everyone speaking nearby to build notes. Only use this where you have everyone's permission to record.";
    public string ConsentStartLabel => meeting ? "Record" : "Start";
    public bool NeedsConsent
    {
        get => needsConsent;
        private set
        {
            // IsRunning and IsMeetingRunning both read needsConsent, so they are raised with it.
            if (!Set(ref needsConsent, value)) return;
            Raise(nameof(IsRunning));
            Raise(nameof(IsMeetingRunning));
        }
    }

    /// <summary>True when this conversation type has already been disclosed once.</summary>
    public bool ConsentGiven => settings?.GetString(meeting ? MeetingDisclosureKey : ConsentKey) == "true";

    /// <summary>
    /// True once the meeting disclosure has been accepted, whatever was decided about
    /// conversations. Unlike <see cref="ConsentGiven"/>, it does not follow the current kind.
    /// </summary>
    public bool MeetingDisclosed => settings?.GetString(MeetingDisclosureKey) == "true";

    /// <param name="sessionId">A conversation already recorded, to add to rather than start.</param>
    public void Begin(string? sessionId = null)
    {
        // One session at a time, none while an end is finishing, and none at all without a
        // conversation factory.
        if (session is not null || finishing || sessions is null) return;
        // The previous shutdown is over; the next end starts afresh.
        ending = null;
        // Set before ConsentGiven is read, because that check follows the current kind's key.
        IsMeeting = false;
        requestedSessionId = sessionId;
        if (ConsentGiven) StartSession(); else NeedsConsent = true;
    }

    /// <summary>
    /// Starts recording a meeting, unless one is already recording or finishing, or
    /// <see cref="MeetingEntry"/> says a meeting cannot begin right now.
    /// </summary>
    /// <param name="resumeSessionId">
    /// The meeting a recovery marker says to continue.
    /// </param>
    public void BeginMeeting(string? resumeSessionId = null)
    {
        // The session and finishing tests come first; MeetingEntry itself also reports Blocked
        // when there is no meetings factory.
        if (session is not null || finishing || meetings is null || MeetingEntry is not MeetingEntry.Begins)
        {
            return;
        }

        // Dropping the finished end lets the next EndAsync start a new shutdown instead of
        // returning the old completed task.
        ending = null;
        // Set before ConsentGiven is read, so the meeting disclosure key decides, not the
        // conversation one.
        IsMeeting = true;
        requestedSessionId = resumeSessionId;
        if (ConsentGiven) StartSession(); else NeedsConsent = true;
    }

    /// <summary>
    /// Ends the current session, if any. Asynchronous on purpose: a finalized recording
    /// is wound down only once the server has the rest of it.
    /// </summary>
    public Task EndAsync(bool finalize)
    {
        // ending stays set after the shutdown completes, until the next Begin. Until then, later
        // calls such as DisposeAsync get the finished task back, and Ended is not raised twice.
        if (ending is { } inFlight)
        {
            // A second Stop that cancels while the first is still finishing stops the
            // session without finalizing.
            if (!finalize && finishing)
            {
                // Only reaches the session while it is still finishing; once the end is done there
                // is nothing left to cancel.
                session?.Stop(false);
            }
            return inFlight;
        }

        INotetakeSession? live = session;
        // Nothing is recording, perhaps only a consent prompt, so the end is immediate.
        if (live is null)
        {
            NeedsConsent = false;
            IsMeeting = false;
            Ended?.Invoke();
            return Task.CompletedTask;
        }

        // Only a finalized meeting waits out the finishing hold.
        TimeSpan? hold = meeting ? FinishingHold?.Invoke() : null;
        // Set before the teardown starts. Begin and BeginMeeting then refuse, Delivery accepts
        // reports, and Apply does not start a second end for a newly saved state.
        finishing = true;
        RaiseAll();
        // The hold applies only to a finalized end. A cancel finishes as soon as the session is
        // disposed.
        ending = PerformEndAsync(live, finalize, finalize ? hold : null);
        return ending;
    }

    /// <summary>Ends without finalizing.</summary>
    public ValueTask DisposeAsync() => new(EndAsync(false));

    /// <summary>
    /// Forgets any recovery marker and ends the current session without finalizing,
    /// when the account signs out.
    /// </summary>
    public Task SignedOutAsync()
    {
        // Cleared first, because the cancel that follows would otherwise keep an unsaved meeting's
        // marker.
        recovery?.Clear();
        return IsRunning ? EndAsync(false) : Task.CompletedTask;
    }

    /// <summary>
    /// Pauses or resumes the current recording, unless it is suspended.
    /// </summary>
    public void SetPaused(bool paused)
    {
        // Ignored while the state is suspended.
        if (session is { } live && !state.Suspended) live.SetPaused(paused);
    }

    /// <summary>
    /// Stops this client's own loudspeaker from entering the transcript while the
    /// recording continues. The choice is restated to the next session from its start,
    /// and in a meeting it also sets the spoken-answers preference.
    /// </summary>
    public void SetOutputMuted(bool muted)
    {
        // Remembered even with no session, so StartSession can restate it to the next one.
        outputMuted = muted;
        session?.SetOutputMuted(muted);

        // Conversations never speak, so there is nothing for the choice to apply to.
        if (!OffersSpokenAnswers)
        {
            return;
        }

        // Muted means no spoken answers; unmuted turns them on.
        settings?.SetString(SpokenAnswersKey, muted ? "false" : "true");

        // A sentence already in the air is stopped when muting.
        if (muted)
        {
            spokenAnswers?.Stop();
        }

        // Sent after the preference is written, so the session receives the recomputed value under
        // the current holds.
        TellSpokenAnswers();
        RaiseAll();
    }

    /// <summary>Whether this meeting's answers can be spoken at all, whatever the setting says.</summary>
    public bool OffersSpokenAnswers => meeting && spokenAnswers is not null && MeetingFeatures.SpokenAnswers;

    /// <summary>The preference, which the server applies only when <see cref="SpokenAnswersHold"/> is None.</summary>
    public bool SpokenAnswersOn => OffersSpokenAnswers
        && settings?.GetString(SpokenAnswersKey) == "true";

    /// <summary>The one state, wording and detail the native control renders and the island carries.</summary>
    public SpokenAnswersControl? SpokenAnswers => OffersSpokenAnswers
        ? new SpokenAnswersControl(SpokenAnswersOn, SpokenAnswersHold)
        : null;

    /// <summary>True while the server is voicing an answer now, for the island's speakerphone glyph.</summary>
    public bool IsSpeakingAnswer => meeting && (spokenAnswers?.IsSpeaking ?? false);

    /// <summary>Why the preference is held, if anything holds it.</summary>
    private SpokenAnswersHold SpokenAnswersHold =>
        session is null || !state.IsActive
            ? SpokenAnswersHold.None
            : state.Local || state.Reconnecting
                ? SpokenAnswersHold.NeedsInternet
                : spokenAnswers?.KeptOutOfRecording == false
                    ? SpokenAnswersHold.WouldBeRecorded
                    : SpokenAnswersHold.None;

    /// <summary>Whether the server actually speaks answers now, under the preference and its holds.</summary>
    private bool SpeaksAnswers => SpokenAnswersOn && SpokenAnswersHold == SpokenAnswersHold.None;

    /// <summary>
    /// The session is told the effective value (preference minus holds), never the raw preference.
    /// </summary>
    private void TellSpokenAnswers() => session?.SetSpokenAnswers(SpeaksAnswers);

    /// <summary>
    /// The island's ask field: sends the question's text to the session that is listening.
    /// </summary>
    public void Ask(string text)
    {
        string spoken = text.Trim();
        if (spoken.Length == 0 || session is null)
        {
            return; // the island's own field never holds blank, but a contract call may
        }
        // Only a connected session marks the question as asked.
        if (state.Connected)
        {
            // A question sent while not connected is still passed on but is not marked as asked.
            question.Asked(state);
        }
        session.AskAgent(spoken);
    }

    /// <summary>
    /// Dismisses the shown answer and stops any answer being spoken.
    /// </summary>
    public void DismissAnswer(bool silenceAnswer = false)
    {
        // Silencing marks the question last heard, so its reply is not spoken when it arrives.
        if (silenceAnswer)
        {
            // With no heard question, the cue treats the stop as serial 0.
            spokenCue.Silence(state.HeardQuestion?.Serial);
        }
        spokenAnswers?.Stop();
        question.Dismiss();
        RaiseAll();
    }

    /// <summary>Asks the session to end the conversation.</summary>
    public void EndConversation() => session?.EndConversation();

    /// <summary>
    /// Asks the session to open its ask window.
    /// </summary>
    public void AskOutLoud() => session?.OpenAskWindow();

    /// <summary>
    /// Asks for the notes to be made from the transcript now rather than at the end,
    /// when this meeting offers a summary.
    /// </summary>
    public void RefreshNotes()
    {
        // Outside a meeting MeetingFeatures is All, so a conversation can always refresh.
        if (MeetingFeatures.Summary)
        {
            session?.RefreshNotes();
        }
    }

    /// <summary>
    /// What this meeting offers right now; everything while no meeting is recording.
    /// </summary>
    public MeetingFeatures MeetingFeatures =>
        meeting ? meetingFeatures?.Invoke() ?? MeetingFeatures.All : MeetingFeatures.All;

    private void GiveConsent()
    {
        // Stored under the current kind's key only; accepting one kind never discloses the other.
        settings?.SetString(meeting ? MeetingDisclosureKey : ConsentKey, "true");
        NeedsConsent = false;
        StartSession();
    }

    private void StartSession()
    {
        // The factory follows the kind set by Begin or BeginMeeting.
        Func<INotetakeSession>? factory = meeting ? meetings : sessions;
        if (factory is null || session is not null) return;
        // Per recording: a confirmation latched by the previous recording does not carry over.
        stopConfirmed = false;

        // Marking the resumed id up front means an end before the session connects can still clear
        // or keep the marker it was resumed from.
        if (meeting && requestedSessionId is { } meetingAttempt)
        {
            recordedMeeting = meetingAttempt;
        }

        INotetakeSession live = factory();
        Action<NotetakeState> onChanged = next => marshal(() =>
        {
            // A stale session can still emit after Begin() starts a replacement; only the
            // installed session may mutate the page.
            if (ReferenceEquals(session, live))
            {
                Apply(next);
            }
        });
        // Subscribed before StartAsync, so no change is missed; Apply(live.State) below covers
        // anything from before the subscription.
        live.Changed += onChanged;
        // Declared from the session's first breath, before it connects, so the server never
        // begins transcribing a loudspeaker that arrives only in a later statement.
        live.SetOutputMuted(outputMuted);
        // Installed before TellSpokenAnswers, which goes through session, and before the first
        // Apply, which the identity check would otherwise ignore.
        session = live;
        // Same for spoken answers: declared before the capture opens.
        TellSpokenAnswers();
        // Kept so PerformEndAsync can unsubscribe this exact delegate.
        this.onChanged = onChanged;
        Apply(live.State);
        // Not awaited; the session reports its progress through Changed. Forget keeps a fault from
        // going unobserved.
        Forget(live.StartAsync(requestedSessionId));
    }

    private async Task PerformEndAsync(INotetakeSession live, bool finalize, TimeSpan? hold)
    {
        // Captured before the teardown moves the state on: only a meeting that was
        // finalized, or already saved, while live and online offers its id once it ends.
        string? saved = meeting && (finalize || state.Saved) && state.IsActive && !state.Local
            ? state.SessionId
            : null;

        // A second, narrower listener used only while a finalized meeting drains. It updates the
        // offline caption and nothing else.
        void Delivery(NotetakeState next) => marshal(() =>
        {
            // Only the installed session, while it is still finishing, may change the caption.
            if (!ReferenceEquals(session, live) || !finishing)
            {
                return;
            }

            // Active but not connected means the save is waiting for the network.
            bool held = next.IsActive && !next.Connected;
            if (held == savesWhenOnline)
            {
                return; // progress reports repeat: no work for their sake
            }

            savesWhenOnline = held;
            RaiseAllGuarded("meeting_end.saves_when_online", Log);
        });
        try
        {
            spokenAnswers?.Stop(); // a sentence still carrying into what is closing is stopped, not left to finish
            if (onChanged is not null)
            {
                // From here Apply no longer runs for this session, so state stays at its last
                // applied value. That is why saved, heard and local are read from it.
                live.Changed -= onChanged;
            }
            if (meeting && finalize)
            {
                live.Changed += Delivery;
            }
            // Captured now: only a recording that heard something can be saving notes.
            bool heard = state.Segments.Count > 0;
            // Captured before the teardown below moves the state on.
            bool local = state.Local;
            long began = time.GetTimestamp();
            // Started before the confirmation below, so a server-backed meeting confirms while the
            // drain runs rather than after it.
            Task stop = live.StopAndDrainAsync(finalize);

            // A server-backed meeting confirms its stop as soon as the drain begins.
            if (meeting && finalize && !local)
            {
                marshal(() => ConfirmStop(heard));
            }

            await stop.ConfigureAwait(false);

            // A local meeting confirms its stop once the drain has ended.
            if (meeting && finalize && local)
            {
                marshal(() => ConfirmStop(heard));
            }

            // Removing a handler that was never added is a no-op, so this is safe for cancels too.
            live.Changed -= Delivery;
            await live.DisposeAsync().ConfigureAwait(false);

            // The rest of the finishing hold, counted from when the stop began.
            if (meeting && finalize && hold is { } tail)
            {
                // Example: a 3 s hold with a 1.2 s drain waits 1.8 s more. A drain longer than the
                // hold waits nothing.
                TimeSpan held = time.GetElapsedTime(began);
                if (tail > held)
                {
                    await Task.Delay(tail - held, time).ConfigureAwait(false);
                }
            }
        }
        finally
        {
            // A cancel that left the meeting neither saved nor stopped by voice keeps its
            // recovery marker; any other end releases it.
            bool keepMarker = !finalize && !state.Saved && !state.StoppedByVoice;
            // Runs even when the stop or dispose throws; the exception still faults the returned
            // task.
            marshal(() =>
            {
                // Runs before session is cleared, while recordedMeeting still names the marker to
                // keep or clear.
                StopRecoveryMarker(keep: keepMarker);
                session = null;
                onChanged = null;
                finishing = false;
                savesWhenOnline = false;
                requestedSessionId = null;
                // Written to the field, not IsMeeting, to avoid an unguarded RaiseAll. The guarded
                // raise in Apply covers it.
                meeting = false;
                // With meeting and session already cleared, this Apply skips spoken answers, the
                // marker and the saved-end check.
                Apply(NotetakeState.Initial, ended: true);
                CrashGuard.Notify("meeting_end.ended", Ended, end => end(), Log);
                if (saved is not null)
                {
                    // saved was captured before the teardown. It is null for cancels, local
                    // meetings and conversations.
                    CrashGuard.Notify("meeting_end.saved", MeetingSaved, open => open(saved), Log);
                }
            });
        }
    }

    /// <summary>
    /// Keeps a recovery marker, with a heartbeat, for the meeting this client is recording
    /// while it is live and connected, so a later launch can tell an interrupted meeting apart.
    /// </summary>
    private void TrackRecoveryMarker()
    {
        // Local meetings, conversations and finishing meetings never get a marker.
        if (recovery is null || !meeting || session is null || finishing || state.Local)
        {
            return;
        }

        if (state.Saved || state.StoppedByVoice)
        {
            StopRecoveryMarker();
            return;
        }

        // No heartbeat while the meeting is not live and connected on the server.
        if (!state.IsActive || !state.Connected || state.Failed || state.SessionId is null)
        {
            // The heartbeat stops while the meeting is not live, but the marker stays so a crash
            // now still looks interrupted.
            heartbeat?.Dispose();
            heartbeat = null;
            return;
        }

        string id = state.SessionId;
        // Rewritten only when the id changed or the stored marker names another meeting, so a
        // marker already held for this id keeps its start time.
        if (!string.Equals(recordedMeeting, id, StringComparison.Ordinal)
            || recovery.Read()?.SessionId != id)
        {
            // An active, connected state with an id must carry StartedAt; the ! throws otherwise.
            recovery.Record(id, state.StartedAt!.Value);
        }
        recordedMeeting = id;
        // One timer per recording. Each tick reads recordedMeeting on the UI thread.
        heartbeat ??= time.CreateTimer(
            _ => marshal(() =>
            {
                if (recordedMeeting is { } marked)
                {
                    recovery.Heartbeat(marked);
                }
            }),
            null,
            MeetingRecovery.HeartbeatInterval,
            MeetingRecovery.HeartbeatInterval);
    }

    private void StopRecoveryMarker(bool keep = false)
    {
        heartbeat?.Dispose();
        heartbeat = null;
        // The timer always stops, but the marker is cleared only if this client recorded one and
        // keep is false.
        if (recordedMeeting is null)
        {
            return;
        }
        recordedMeeting = null;
        if (!keep)
        {
            recovery?.Clear();
        }
    }

    private void Apply(NotetakeState next, bool ended = false)
    {
        // Edges are taken against the previous state, so they must be read before state is
        // replaced.
        bool stoppedByVoice = next.StoppedByVoice && !state.StoppedByVoice;
        bool newlySaved = next.Saved && !state.Saved;
        if (meeting && stoppedByVoice)
        {
            spokenAnswers?.Stop(); // an answer must not play over the closing line
            // Either the new or the old state's segments count as heard, in case the final state
            // arrives empty.
            ConfirmStop(next.Segments.Count > 0 || state.Segments.Count > 0);
        }
        state = next;

        question.Observe(next);

        // Re-decided on every state, so the spoken-answers holds follow the session.
        if (meeting && spokenAnswers is not null)
        {
            // Read after state is replaced, so it reflects the new state's holds.
            bool wasSpeaking = SpeaksAnswers;
            // Observed on every state, so the cue never misses the edge where an answer ends.
            string? say = spokenCue.Observe(next);
            TellSpokenAnswers();
            if (!wasSpeaking && spokenAnswers.IsSpeaking)
            {
                spokenAnswers.Stop(); // what was said before the cause went away must not carry on through it
            }
            else if (say is not null && wasSpeaking)
            {
                spokenAnswers.Speak(say);
            }
        }

        TrackRecoveryMarker();

        // The server saved this meeting and the recording is over, so tear down the local
        // capture now rather than holding the surface open waiting for the user's own Stop.
        if (newlySaved && session is not null && !finishing)
        {
            // EndAsync already raised everything, so the RaiseAll below is skipped.
            _ = EndAsync(finalize: false);
            return;
        }

        if (ended)
        {
            // Guarded because it runs inside the end's finally, alongside Ended and MeetingSaved.
            RaiseAllGuarded("meeting_end.changed", Log);
        }
        else
        {
            RaiseAll();
        }
    }

    /// <summary>
    /// Lets a started task run on, observing a fault so it is never left unobserved.
    /// </summary>
    private static void Forget(Task task)
    {
        // The continuation only observes the exception; it does not report it.
        task.ContinueWith(_ => { }, TaskContinuationOptions.OnlyOnFaulted);
    }
}
