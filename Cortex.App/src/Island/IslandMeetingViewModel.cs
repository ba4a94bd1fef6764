/*
 * Presents a live meeting in the island. It mirrors the notetaking state and the call transcript,
 * and keeps two panels up to date: a pinned question with its answer, and an action-items panel.
 * The constructor subscribes to notes, call and transcript changes. Each handler reconciles
 * questions from three sources (typed here, heard aloud, or appearing in the transcript) against
 * one pinned ask and a queue of waiting questions, then raises every property at once. A one-shot
 * timer ends the wait on a question that gets no answer. The fields pinned, queued, answersPinned,
 * dropNextAnswer, timedOutQuestion, answerText and heardSerial are shared by all these paths and
 * must be changed together.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;
using System.Threading;
using System.Windows.Input;
using Cortex.App.Pages.Notes;
using Cortex.App.Shared;
using Cortex.App.ViewModels;
using Cortex.Core.Screens;
using Cortex.Core.Sessions.Notetake;

namespace Cortex.App.Island;

public sealed class IslandMeetingViewModel : ObservableObject
{
    /// <summary>
    /// Seeding answerText, askId, heardSerial and conversing from the current state means the first
    /// change event reacts only to what differs from now. Without this, an answer already on
    /// screen, or the last ask already in the transcript, would be pinned again as if it were new.
    /// </summary>
    public IslandMeetingViewModel(
        NotetakeViewModel notes,
        CallViewModel call,
        Action<string> ask,
        Action showScreen)
    {
        this.notes = notes;
        this.ask = ask;
        this.showScreen = showScreen;
        Call = call;
        notes.PropertyChanged += OnNotesChanged;
        call.PropertyChanged += OnCallChanged;
        call.Transcript.CollectionChanged += OnTranscriptChanged;
        answerText = notes.State.AgentText;
        askId = LastAsk()?.Id;
        heardSerial = notes.State.HeardQuestion?.Serial ?? 0;
        conversing = notes.State.InConversation;
    }

    public CallViewModel Call { get; }

    /// <summary>
    /// Time drives the answer timer. Ui is where its callback runs, and it is captured from the
    /// current context at construction, so this view model should be built on the UI thread or have
    /// Ui set.
    /// </summary>
    public TimeProvider Time { get; set; } = TimeProvider.System;
    public SynchronizationContext? Ui { get; set; } = SynchronizationContext.Current;
    public Func<DateTimeOffset> Now { get; set; } = () => ScreensStill.Clock.GetUtcNow();

    /// <summary>
    /// Deadline for ActionItemsUpdating. For example, opening at 10:00:00 with UpdatingMost of 6s
    /// reports updating until 10:00:06, unless FollowActionItems clears it earlier.
    /// </summary>
    private DateTimeOffset? updatingUntil;
    public bool ActionItemsUpdating =>
        ShowsActionItems && updatingUntil is { } until && Now() < until;

    public bool AsksForActionItems(string question) =>
        CanShowActionItems && IslandMeetingIntent.AsksForActionItems(question);

    private IReadOnlyList<NoteActionItem>? itemsAtOpen;

    /// <summary>
    /// Returns false and changes nothing when the panel cannot show, or when a spoken answer is
    /// coming but the where panel is hidden. Otherwise it dismisses the pinned ask, dropping its
    /// answer when one is coming or still pending, so that answer is never pinned. It then records
    /// the list reference, so a new list can be detected.
    /// </summary>
    private bool OpenActionItems(bool answerComing)
    {
        // Only when where the notes are is visible anyway
        if (!CanShowActionItems || answerComing && !FollowedWherePanelShows())
            return false;

        DismissAsk(dropsAnswer: answerComing || PinnedAsk is { Thinking: true });
        dropNextAnswer = answerComing;
        itemsAtOpen = notes.State.ActionItems;
        updatingUntil = Now() + UpdatingMost;
        ShowsActionItems = true;
        // They are usually shown already. When not, this is what brings them.
        // Fresh on its own: this navigation copy never shows anything stale.
        if (CanAsk)
            notes.RefreshNotes();
        return true;
    }

    public bool AskActionItems(string question) =>
        AsksForActionItems(question) && OpenActionItems(answerComing: false);

    public void CloseActionItems() => ShowsActionItems = false;

    /// <summary>
    /// The comparison is by reference, so any new list instance ends the updating window, even one
    /// with the same items.
    /// </summary>
    private void FollowActionItems(NotetakeState state)
    {
        // These ones finished the update they opened on: own the list again
        if (updatingUntil is not null && !ReferenceEquals(state.ActionItems, itemsAtOpen))
            updatingUntil = null;
    }

    /// <summary>
    /// Defaults to visible, so spoken action-item questions open the panel unless a host reports
    /// otherwise.
    /// </summary>
    public Func<bool> FollowedWherePanelShows { get; set; } = () => true;

    /// <summary>
    /// Null unless the island is up and questions are allowed, so no stale listen window shows
    /// after the meeting moves on.
    /// </summary>
    public MeetingAskWindow? ListenWindow =>
        IsUp && CanAsk ? notes.State.AskWindow : null;

    public bool IsListening =>
        ListenWindow is { } window && window.IsOpen(Now());

    /// <summary>
    /// Speaking a question is offered only for local sessions, when no listen window exists and no
    /// asked question is still waiting.
    /// </summary>
    public bool CanAskAloud =>
        CanAsk && notes.State.Local && ListenWindow is null &&
        !(PinnedAsk is { Thinking: true });

    public void AskOutLoud()
    {
        if (CanAskAloud)
            notes.AskOutLoud();
    }

    public event Action? AskPinned;

    public bool IsUp => notes.HasMeetingSession;

    /// <summary>
    /// Derived on each read from the notes state, so every property built on Phase follows the
    /// state without caching.
    /// </summary>
    public IslandMeetingPhase Phase => IslandMeeting.Phase(notes.State, notes.IsFinishing);

    public string Status => IslandMeeting.Status(Phase, notes.State, Activity);
    public MeetingActivity Activity => notes.MeetingActivity;
    public string SpokenStatus => MeetingActivities.Spoken(Phase, Status);
    public MeetingStatusIcon Icon => MeetingActivities.Icon(Phase, Activity);
    public MeetingRunsOn RunsOn => MeetingActivities.Where(notes.State);
    public string RunsOnLabel => MeetingActivities.Label(RunsOn);
    public string RunsOnHint => MeetingActivities.Hint(RunsOn);
    public IslandMeetingTone Tone => IslandMeeting.Tone(Phase);
    public bool Pulses => IslandMeeting.Pulses(Phase);
    public string Empty => IslandMeeting.Empty(Phase, notes.State.NoAudio);
    public IReadOnlyList<string> ActionItems => IslandMeeting.ActionItems(notes.State);
    public DateTimeOffset? StartedAt => notes.State.StartedAt;
    /// <summary>
    /// Rebuilt on every read from the transcript plus the entries of the interim lines.
    /// </summary>
    public IReadOnlyList<IslandMeetingLine> Lines =>
        IslandMeeting.Lines(Call.Transcript, Call.InterimLines.Select(line => line.Entry).ToList());
    public IReadOnlyList<IslandMeetingSaid> Said =>
        IslandMeeting.Said(Call.Transcript, Call.InterimLines.Select(line => line.Entry).ToList());
    public bool ShowsSources =>
        notes.State.IsActive && Phase != IslandMeetingPhase.Recording;
    public string MicSource => NotetakeCopy.Source("Microphone", notes.State.MicSource);
    public bool MicSourceOff => notes.State.MicSource != CaptureSourceState.On;
    public string SystemSource => NotetakeCopy.Source("This computer", notes.State.SystemSource);
    public bool SystemSourceOff => notes.State.SystemSource != CaptureSourceState.On;

    /// <summary>
    /// Empty while inactive, recording or finishing. Otherwise notices are added in a fixed order:
    /// missing system audio, basic speech model, then gap.
    /// </summary>
    public IReadOnlyList<string> Notices
    {
        get
        {
            var state = notes.State;
            var notices = new List<string>();
            if (!state.IsActive || Phase is IslandMeetingPhase.Recording or IslandMeetingPhase.Finishing)
                return notices;
            if (state.SystemNotCaptured)
                notices.Add("This computer's audio isn't being recorded, so only your side of the meeting is in the notes.");
            if (state.Local && state.BasicHearing)
                notices.Add("The local speech server isn't running, so this transcript uses the basic speech model.");
            if (state.GapSeconds > 0)
                notices.Add(NotetakeCopy.Gap(state.GapSeconds));
            return notices;
        }
    }

    public bool NoAudio => notes.State.NoAudio && Phase == IslandMeetingPhase.Recording;

    public bool ShowsNotes => notes.MeetingFeatures.Summary;

    /// <summary>
    /// Empty unless the summary feature is on and the meeting is live, which also hides it while
    /// finishing or failed.
    /// </summary>
    public string Summary =>
        notes.MeetingFeatures.Summary && Live ? notes.State.RollingSummary.Trim() : string.Empty;

    public string Heading =>
        notes.MeetingFeatures.Summary && Live ? IslandMeeting.Title(notes.State) : "Meeting";

    public IReadOnlyList<IslandMeetingList> LiveLists =>
        notes.MeetingFeatures.Summary && Live ? IslandMeeting.LiveLists(notes.State) : Array.Empty<IslandMeetingList>();

    public IslandMeetingAsk? PinnedAsk
    {
        get => pinned;
        // The answer timer is restarted only when Set reports a change. Assigning an equal value
        // leaves the running deadline alone.
        private set
        {
            if (!Set(ref pinned, value))
                return;
            WatchAnswer();
        }
    }

    /// <summary>
    /// Disposes any earlier timer, so at most one deadline exists at a time. A new one-shot timer
    /// starts only while the pinned ask is still thinking, and uses 150s for local sessions or 45s
    /// otherwise.
    /// </summary>
    private void WatchAnswer()
    {
        answerDeadline?.Dispose();
        answerDeadline = null;
        if (pinned is not { Thinking: true })
            return;

        answerDeadline = Time.CreateTimer(
            _ => OnUi(GiveUpWaiting),
            null,
            notes.State.Local ? LocalAnswerTimeout : AnswerTimeout,
            Timeout.InfiniteTimeSpan);
    }

    /// <summary>
    /// Timer callbacks arrive off the UI thread, so the work is posted to Ui when one is set and
    /// run inline otherwise.
    /// </summary>
    private void OnUi(Action action)
    {
        if (Ui is null)
            action();
        else
            Ui.Post(_ => action(), null);
    }

    /// <summary>
    /// Checked again because an answer may have landed between the timer firing and this posted
    /// call. The question is remembered so a late answer can still attach to it in TakeAnswer.
    /// answersPinned is cleared so growth of some other answer cannot overwrite this one.
    /// </summary>
    private void GiveUpWaiting()
    {
        if (pinned is not { Thinking: true } timedOut)
            return;

        dropNextAnswer = false;
        answersPinned = false;
        PinnedAsk = timedOut with { Answer = "Not answered. Ask again." };
        timedOutQuestion = timedOut.Question;
        notes.DismissAnswer(false);
        RaiseAll();
    }

    /// <summary>
    /// Elapsed time since the start, or zero before the meeting has started.
    /// </summary>
    public string Clock(DateTimeOffset now)
    {
        var started = StartedAt;
        return TranscriptEntry.Clock(started is null ? TimeSpan.Zero : now - started.Value);
    }

    public string Title(DateTimeOffset now) =>
        StartedAt is null ? Status : IslandCallText.Line(Status, Clock(now));

    /// <summary>
    /// Null when the island is down or the meeting failed. Reconnecting and finishing are passed
    /// through as flags.
    /// </summary>
    public IslandRecording? Recording
    {
        get
        {
            var phase = Phase;
            if (!IsUp || phase is IslandMeetingPhase.Failed)
                return null;
            return new IslandRecording(
                StartedAt,
                notes.State.MicMuted,
                phase is IslandMeetingPhase.Reconnecting,
                phase is IslandMeetingPhase.Finishing,
                notes.SpokenAnswers);
        }
    }

    /// <summary>
    /// Ignored when the end command cannot run.
    /// </summary>
    public void StopRecording() => Run(Call.EndCommand);

    public void CatchUp() => AskFixed("Catch me up on this meeting so far in three short points.");

    public void Decisions() => AskFixed("What has this meeting decided so far, and who decided it?");

    private bool showsActionItems;
    public bool ShowsActionItems
    {
        get => showsActionItems;
        private set => Set(ref showsActionItems, value);
    }

    /// <summary>
    /// Refreshes the notes only when the panel has just been opened and asking is allowed.
    /// </summary>
    public void ToggleActionItems()
    {
        if (!CanShowActionItems)
            return;
        ShowsActionItems = !ShowsActionItems;
        // They are shown here, so they stay current rather than refetched on demand
        if (ShowsActionItems && CanAsk)
            notes.RefreshNotes();
    }

    private bool typing;
    private bool answering;
    private string answerText;
    private int heardSerial;

    public bool IsTyping
    {
        get => typing;
        private set => Set(ref typing, value);
    }

    private string draft = string.Empty;

    /// <summary>
    /// Null is stored as empty. CanSend depends on the draft, so it is raised along with it.
    /// </summary>
    public string Draft
    {
        get => draft;
        set
        {
            if (Set(ref draft, value ?? string.Empty))
                Raise(nameof(CanSend));
        }
    }

    public bool CanSend => CanAsk && Draft.Trim().Length > 0;

    public bool CanAsk =>
        IsUp && Phase is IslandMeetingPhase.Recording or IslandMeetingPhase.MicOff;

    public bool ShowsComposer => Live;

    public bool CanShowActionItems => ShowsNotes && Live;

    private bool Live =>
        IsUp && Phase is not (IslandMeetingPhase.Finishing or IslandMeetingPhase.Failed);

    public string AskPlaceholder =>
        Phase == IslandMeetingPhase.Reconnecting
            ? "Questions need the internet"
            : "Type a question about this meeting…";

    public string AskHint =>
        Phase == IslandMeetingPhase.Reconnecting
            ? "Questions need the internet. Still recording on this PC."
            : "Type a question. Only you see the answer";

    /// <summary>
    /// Typing only begins while asking is allowed; otherwise this sets IsTyping to false.
    /// </summary>
    public void StartTyping() => IsTyping = CanAsk;

    /// <summary>
    /// Returns whether typing was on, so a caller can tell whether this call consumed the gesture.
    /// </summary>
    public bool EndTyping()
    {
        if (!IsTyping)
            return false;
        IsTyping = false;
        return true;
    }

    /// <summary>
    /// The draft is cleared before routing. A question about action items opens the panel instead
    /// of being sent to the assistant.
    /// </summary>
    public bool Send()
    {
        if (!CanSend)
            return false;
        var text = Draft.Trim();
        Draft = string.Empty;
        // Shows the panel it asked about, so those notes read the same moment
        // as the list. Otherwise the very same notes are for it.
        if (AskActionItems(text))
            return true;
        Asked(text);
        ask(text);
        return true;
    }

    public void DismissAsk()
    {
        DismissAsk(dropsAnswer: PinnedAsk is { Thinking: true });
    }

    /// <summary>
    /// Clearing timedOutQuestion and answersPinned here stops a late or growing answer from
    /// reattaching to a dismissed ask.
    /// </summary>
    private void DismissAsk(bool dropsAnswer)
    {
        dropNextAnswer = dropsAnswer;
        answersPinned = false;
        timedOutQuestion = null;
        PinnedAsk = null;
        notes.DismissAnswer(dropsAnswer);
    }

    public void ShowScreen() => showScreen();

    public void Reset()
    {
        ShowsActionItems = false;
        IsTyping = false;
    }

    private readonly NotetakeViewModel notes;
    private readonly Action<string> ask;
    private readonly Action showScreen;

    /// <summary>
    /// Canned questions bypass the action-items check and go straight to the pin-or-queue logic.
    /// </summary>
    private void AskFixed(string question)
    {
        if (!CanAsk)
            return;
        Asked(question);
        ask(question);
    }

    /// <summary>
    /// answersPinned means the current answer text belongs to the pinned ask, so its growth updates
    /// it. dropNextAnswer ignores the next new answer. queued holds questions waiting their turn.
    /// askId is the id of the last ask seen in the transcript. conversing is the last observed
    /// InConversation.
    /// </summary>
    private IslandMeetingAsk? pinned;
    private bool answersPinned;
    private bool dropNextAnswer;
    private readonly List<string> queued = [];
    private string? askId;
    private bool conversing;

    // While another question is still open it waits its turn; otherwise it is pinned now
    private void Asked(string question)
    {
        ShowsActionItems = false;
        // A question asked while the assistant is conversing or still thinking is queued, so
        // answers can be matched in order.
        if (conversing || PinnedAsk is { Thinking: true })
            queued.Add(question);
        else
            Pin(question, heard: false);
    }

    // A question only happens while its panel is up, so it always owns it
    private void Pin(string question, bool heard)
    {
        ShowsActionItems = false;
        answersPinned = false;
        dropNextAnswer = false;
        timedOutQuestion = null;
        PinnedAsk = new IslandMeetingAsk(question, heard, null);
    }

    // The conversation ended before the waiting question was answered
    private void SettleUnanswered()
    {
        dropNextAnswer = false;
        timedOutQuestion = null;
        var latest = queued.Count > 0 ? queued[^1] : null;
        queued.Clear();
        if (latest is not null)
            PinnedAsk = new IslandMeetingAsk(latest, false, "Not answered. Ask again.");
        else if (PinnedAsk is { Thinking: true } pending)
            PinnedAsk = pending with { Answer = "Not answered. Ask again." };
        else
            return;
        ShowsActionItems = false;
        answersPinned = false;
    }

    // Returns whether the answer belongs to nothing asked here, the one time
    // the panel should come forward by itself.
    private bool TakeAnswer(string text)
    {
        var previous = answerText;
        answerText = text;
        if (text.Length == 0 || text == previous || !IsUp)
            return false;

        // For example, "The plan" followed by "The plan is set" is growth. It updates the pinned
        // ask only if that answer was pinned; a dropped answer keeps growing unseen.
        if (previous.Length > 0 && text.StartsWith(previous, StringComparison.Ordinal))
        {
            // The same answer growing: it follows the question it already belongs to
            if (answersPinned && PinnedAsk is { } correcting)
                PinnedAsk = correcting with { Answer = text };
            return false;
        }

        // The growth check comes first, so only a genuinely new answer consumes the drop flag.
        if (dropNextAnswer)
        {
            dropNextAnswer = false;
            return false;
        }
        ShowsActionItems = false;

        answersPinned = true;
        // It came after its time: still its own if nothing else has opened since
        if (timedOutQuestion is not null && PinnedAsk is { Answer: "Not answered. Ask again." } late &&
            late.Question == timedOutQuestion)
        {
            PinnedAsk = late with { Answer = text };
            return false;
        }
        if (PinnedAsk is { Thinking: true } waiting)
        {
            PinnedAsk = waiting with { Answer = text };
            return false;
        }
        // They came a turn apart. Each one answer, in the order it was asked.
        if (queued.Count > 0)
        {
            PinnedAsk = new IslandMeetingAsk(queued[0], false, text);
            queued.RemoveAt(0);
            return false;
        }
        // Something arrived that was not asked here: the assistant speaking by itself
        PinnedAsk = new IslandMeetingAsk(null, false, text);
        return true;
    }

    private void OnNotesChanged(object? sender, PropertyChangedEventArgs e)
    {
        var state = notes.State;
        // Speaking covers both audio playing and text present. The edge from silent to speaking
        // hides action items, unless that answer is being dropped.
        var speaking = state.AgentSpeaking || state.AgentText.Length > 0;
        // An answer starting hides the action items, unless it is one to drop
        if (speaking && !answering && !dropNextAnswer)
            ShowsActionItems = false;
        answering = speaking;
        FollowActionItems(state);
        var heard = state.HeardQuestion;
        // A new heard question is detected by its serial, not its text, so the same question asked
        // twice still counts.
        var fresh = IsUp && heard is not null && heard.Serial != heardSerial;
        heardSerial = heard?.Serial ?? 0;
        // What it said is what the question asked, whether asked here or there
        var quiet = fresh && (queued.Remove(heard!.Text) || PinnedAsk is { Thinking: true, Heard: false } asked && asked.Question == heard.Text);
        // Said, so it was asked, so it opens the notes and never answers aloud
        var opened = fresh && AsksForActionItems(heard!.Text) && OpenActionItems(answerComing: true);
        if (fresh && !opened)
            Pin(heard!.Text, heard: !quiet);
        // The answer is taken after any new question is pinned, so an answer in the same update
        // attaches to that question.
        var spoke = TakeAnswer(state.AgentText);
        var theirs = conversing;
        conversing = state.InConversation;
        // Only the transition out of a conversation settles waiting questions.
        if (theirs && !conversing && IsUp)
            SettleUnanswered();
        // Backing fields are reset directly, so a single RaiseAll follows rather than one
        // notification per field. A pending timer may still fire, but GiveUpWaiting then finds
        // nothing thinking.
        if (!IsUp)
        {
            showsActionItems = false;
            typing = false;
            draft = string.Empty;
            pinned = null;
            answersPinned = false;
            dropNextAnswer = false;
            queued.Clear();
            timedOutQuestion = null;
            askId = null;
        }
        RaiseAll();
        // Brings the panel forward for a spoken question not typed here, or for an answer nobody
        // asked here.
        if ((fresh && !quiet) || spoke)
            AskPinned?.Invoke();
    }

    private void OnCallChanged(object? sender, PropertyChangedEventArgs e)
    {
        if (e.PropertyName == nameof(CallViewModel.Snapshot))
            RaiseAll();
    }

    private void OnTranscriptChanged(object? sender, NotifyCollectionChangedEventArgs e)
    {
        // A question that reached the transcript without being shown here yet
        var ask = LastAsk();
        // A new ask is detected by a change of id, so the same text asked again still counts.
        var opened = ask is not null && ask.Id != askId;
        askId = ask?.Id;
        if (opened && ask is not null)
        {
            // Skips questions already pinned as typed or waiting in the queue, so a typed question
            // is not pinned twice when it reaches the transcript.
            var shown = PinnedAsk is { Thinking: true, Heard: false } pending && pending.Question == ask.Text ||
                        queued.Contains(ask.Text);
            if (IsUp && !shown && (!AsksForActionItems(ask.Text) || !OpenActionItems(answerComing: true)))
                Asked(ask.Text);
        }
        // Only Lines is raised here; Said is left to other notifications.
        Raise(nameof(Lines));
    }

    /// <summary>
    /// Scans from the end, so the most recent ask is returned. Returns null for an empty transcript
    /// or one with no ask.
    /// </summary>
    private TranscriptEntry? LastAsk()
    {
        for (var index = Call.Transcript.Count - 1; index >= 0; index--)
        {
            if (NotesCallSession.IsAsk(Call.Transcript[index]))
                return Call.Transcript[index];
        }
        return null;
    }

    private ITimer? answerDeadline;
    private string? timedOutQuestion;

    public static readonly TimeSpan UpdatingMost = TimeSpan.FromSeconds(6);
    public static readonly TimeSpan AnswerTimeout = TimeSpan.FromSeconds(45);

    // Paced by playback, and self-host inference is often slower than the cloud
    // even when both finish well inside the patience above. A real answer wins
    // the moment it lands; this only stops silence looking like an answer.
    public static readonly TimeSpan LocalAnswerTimeout = TimeSpan.FromSeconds(150);

    /// <summary>
    /// Returns whether the command ran, and does nothing when CanExecute refuses.
    /// </summary>
    private static bool Run(ICommand command)
    {
        if (!command.CanExecute(null))
            return false;
        command.Execute(null);
        return true;
    }
}
