using System.ComponentModel;
using Cortex.App.Call.TicketForm;
using Cortex.App.Island;
using Cortex.App.ViewModels;
using Cortex.Core.Sessions.Notetake;
using Cortex.Core.Features.TicketForm;

namespace Cortex.App.Pages.Notes;

/// <summary>Shows the note taking session through the shared call panel.</summary>
public sealed class NotesCallSession : ICallSession, IAsyncDisposable
{
    /// <summary>One of the reader's own lines: a <c>Notes</c> ask or its reply. It is kept with the row count it was spoken at, so <see cref="Build"/> can put it back in the place the reader saw it.</summary>
    public sealed record Said(string Id, TranscriptRole Role, string Text, int After);

    /// <summary>The note taking view model this session shows.</summary>
    private readonly NotetakeViewModel notes;

    /// <summary>The notes card heading the transcript, kept while its content stays the same.</summary>
    private NotesCard? card;

    /// <summary>Whether a meeting's asks and replies are drawn in the ask card.</summary>
    private readonly bool pinsAsks;

    /// <summary>The reply line being grown, or null between replies.</summary>
    private Said? reply;

    /// <summary>Tells a reader's own asks apart from the recording's rows.</summary>
    private const string AskIdPrefix = "notes-ask-";

    /// <summary>The id of the notes card's transcript entry.</summary>
    private const string NotesCardId = "notes-card";

    /// <summary>The session the lines belong to; a different one starts them afresh.</summary>
    private string? sessionKey;

    /// <summary>How many separate replies have been tracked, so each one gets its own id.</summary>
    private int replies;

    /// <summary>The session's lines, in the order asked.</summary>
    private readonly List<Said> said = [];

    /// <summary>Guards the lines and the published snapshot.</summary>
    private readonly object gate = new();

    /// <summary>The most recently published snapshot.</summary>
    private CallSnapshot current = CallSnapshot.Idle;

    /// <summary>The readable part of <see cref="reply"/>, compared to spot a rewording.</summary>
    private string replyText = "";

    /// <summary>Wraps an existing view model. The owner still offers, starts and ends the recording.</summary>
    public NotesCallSession(NotetakeViewModel notes, bool pinsAsks = false)
    {
        // The first snapshot is built at construction, so Current reflects a session that is
        // already running instead of starting at Idle.
        this.notes = notes;
        this.pinsAsks = pinsAsks;
        notes.PropertyChanged += OnNotesChanged;
        current = Build();
    }

    /// <summary>Raised when a new snapshot should be rendered.</summary>
    public event Action<CallSnapshot>? Changed;

    /// <summary>The snapshot the call panel currently binds to.</summary>
    public CallSnapshot Current
    {
        get
        {
            // Read under the gate so a caller always gets the snapshot Publish stored last.
            lock (gate) return current;
        }
    }

    /// <summary>A reader's ask has no ticket forms, so the column stays hidden on notes.</summary>
    public TicketFormStore? TicketForms => null;

    /// <summary>Start and consent belong to whoever opened the panel.</summary>
    public Task StartAsync(CancellationToken ct = default) => Task.CompletedTask;

    /// <summary>Ends the notetake session; the flow owns persisting the note.</summary>
    public Task StopAsync() => notes.EndAsync(finalize: true);

    /// <summary>Pausing the microphone is the notetake session's mute.</summary>
    public void SetMuted(bool muted) => notes.SetPaused(muted);

    /// <summary>Mutes the playback of the assistant's spoken answers.</summary>
    public void SetOutputMuted(bool muted) => notes.SetOutputMuted(muted);

    /// <summary>A typed line becomes a <c>Notes</c> ask about the recorded conversation.</summary>
    public void SendText(string text)
    {
        // Blank input, or input with no session to ask about, is dropped: no line is added and
        // nothing is asked.
        var typed = text.Trim();
        if (typed.Length == 0 || !notes.HasSession) return;

        // The line is added before Ask, so it comes ahead in the list of any reply the ask brings
        // in. The id counts every line, replies included: after one ask and one reply the next ask
        // is "notes-ask-2". After records the segment count at this moment.
        lock (gate) said.Add(new(AskIdPrefix + said.Count, TranscriptRole.User, typed, notes.State.Segments.Count));
        notes.Ask(typed);
        // Published at once so the typed line shows without waiting for a model change.
        Publish();
    }

    /// <summary>Ends the current conversation with the assistant.</summary>
    public void Interrupt() => notes.EndConversation();

    /// <summary>The call panel never offers a decision for an MCP action, so this is a no-op.</summary>
    public void DecideMcpAction(string actionId, bool approve) { }

    /// <summary>Stops listening to the view model.</summary>
    public ValueTask DisposeAsync()
    {
        notes.PropertyChanged -= OnNotesChanged;
        return ValueTask.CompletedTask;
    }

    /// <summary>Re-publishes a snapshot when the model's visible status changes.</summary>
    private void OnNotesChanged(object? sender, PropertyChangedEventArgs e)
    {
        // An empty property name means everything changed. Of the named properties, only
        // NeedsConsent triggers a publish; the others are ignored here.
        if (string.IsNullOrEmpty(e.PropertyName) || e.PropertyName == nameof(NotetakeViewModel.NeedsConsent))
            Publish();
    }

    /// <summary>Sends the freshest state to subscribers.</summary>
    private void Publish()
    {
        CallSnapshot snapshot;
        // Build mutates the lines, the reply and the card, so it runs under the same lock that
        // stores its result. Subscribers are called after the lock is released.
        lock (gate) snapshot = current = Build();
        Changed?.Invoke(snapshot);
    }

    /// <summary>Projects the note taking transcript into the shared call panel.</summary>
    private CallSnapshot Build()
    {
        var state = notes.State;
        if (!notes.HasSession)
        {
            // Without a session, the lines of the last one go.
            Forget();
            return CallSnapshot.Idle;
        }

        // A missing id counts as empty. Lines are dropped when no key is held yet, or when both
        // keys are non-empty and differ. A change between "" and "abc" keeps them.
        var key = state.SessionId ?? "";
        if (sessionKey is null || (sessionKey.Length > 0 && key.Length > 0 && sessionKey != key)) Forget();
        sessionKey = key;

        var rows = state.Rows;
        // The reply's place is the segment count, the same measure an ask is given.
        TrackReply(state, state.Segments.Count);
        TrackCard(state);

        return Map(state, notes.IsMeeting, notes.IsFinishing ? notes.StatusLabel : null, rows, said, card, notes.MeetingActivity, pinsAsks, notes.SpokenAnswers?.Detail);
    }

    /// <summary>Drops the lines, the reply being tracked and the card.</summary>
    private void Forget()
    {
        said.Clear();
        sessionKey = null;
        replyText = "";
        reply = null;
        card = null;
    }

    /// <summary>
    /// Gives this reply a line of its own when one arrives, and otherwise keeps growing the same one.
    /// </summary>
    /// <remarks>
    /// A new line per refresh would have asking about one thing fill the transcript with copies of the same answer, one taken at every moment it had to be redrawn.
    /// </remarks>
    private void TrackReply(NotetakeState state, int rowCount)
    {
        var agent = state.AgentText;

        if (agent.Length == 0)
        {
            // Empty agent text closes the reply, so the next text starts a new line.
            reply = null;
            replyText = "";
        }
        else if (reply is null || !agent.StartsWith(replyText, StringComparison.Ordinal))
        {
            // Text that doesn't extend the last one is a new reply: "Hello" then "Hello there"
            // grows one line, while "Hello" then "Hi" adds a second line. Forget doesn't reset the
            // counter, so reply ids keep counting across sessions.
            reply = new("notes-reply-" + replies++, TranscriptRole.Agent, agent, rowCount);
            said.Add(reply);
        }
        else
        {
            // The line keeps its place in the list; only its text grows.
            var at = said.IndexOf(reply);
            // The copy keeps its Id and After; only Text changes.
            reply = reply with { Text = agent };
            if (at >= 0) said[at] = reply;
        }

        replyText = agent;
    }

    /// <summary>
    /// Reads the recording's notes into the card's own shape, and surfaces them only when the take actually has any to show.
    /// </summary>
    private void TrackCard(NotetakeState state)
    {
        if (!state.HasNotes)
        {
            card = null;
            return;
        }

        var next = new NotesCard(state.RollingSummary, [.. state.ActionItems.Select(item => item.Content)])
        {
            Lists = IslandMeeting.LiveLists(state),
        };

        // An unchanged card keeps the earlier instance, so snapshots carry the same object until
        // the notes differ.
        if (card is { } kept && kept.SameAs(next)) return;
        card = next;
    }

    /// <summary>Whether an entry is one of the reader's own lines rather than something the recording heard.</summary>
    public static bool IsAsk(TranscriptEntry entry) => entry.Id.StartsWith(AskIdPrefix, StringComparison.Ordinal);

    /// <summary>Maps notes rows and statuses to shared call-panel fields.</summary>
    public static CallSnapshot Map(NotetakeState state, bool meeting, string? finishing, IReadOnlyList<NotetakeTranscriptRow> rows, IReadOnlyList<Said> said, NotesCard? notesCard, MeetingActivity activity = MeetingActivity.None, bool pinsAsks = false, string? spokenAnswersHeld = null)
    {
        // Words still arriving are drawn apart from the committed ones; the last voice still speaking fills the live transcript.
        var speaking = rows.Where(row => row.LiveTail is { Length: > 0 }).ToList();
        // Only the last voice still speaking becomes the single live transcript line; all voices
        // go to Interims.
        var interim = speaking.LastOrDefault();
        // Rows with no committed words are dropped, and live tails are stripped. A row with
        // Committed "" and LiveTail "hel" therefore shows only as an interim.
        rows = [.. rows.Where(row => row.Committed.Length > 0).Select(row => row.LiveTail is null ? row : row with { LiveTail = null })];

        // An error is shown as reconnecting; every status not listed counts as live.
        var phase = state.Status switch
        {
            NotetakeStatus.Connecting => CallPhase.Connecting,
            NotetakeStatus.Error => CallPhase.Reconnecting,
            _ => CallPhase.Live,
        };

        // One extra slot for the notes card.
        var transcript = new List<TranscriptEntry>(rows.Count + said.Count + 1);
        TranscriptEntry? shown = null;
        if (notesCard is not null)
        {
            // The notes card heads the transcript.
            transcript.Add(new(NotesCardId, TranscriptRole.Agent, TranscriptKind.Notes, notesCard.Text, Title: "Notes", Payload: notesCard));
        }

        // Asks made before any row come right after the card.
        append(0);
        for (var i = 0; i < rows.Count; i++)
        {
            push(Line("notes-" + rows[i].Id, state, rows[i].Speaker, rows[i].Committed, shown));
            append(i + 1);
        }

        return new(
            phase,
            Reachable: state.Connected && state.ModeActive,
            Reconnecting: state.Status == NotetakeStatus.Error,
            Muted: state.MicMuted,
            SpeakerMuted: false,
            UserSpeaking: state.Status == NotetakeStatus.Active && !state.AgentSpeaking,
            AgentSpeaking: state.AgentSpeaking,
            Level: 0,
            Error: state.Error,
            LiveTranscript: interim?.LiveTail ?? string.Empty,
            AgentTranscript: "",
            Transcript: transcript,
            StreamingAgent: false,
            Preview: null)
        {
            AwaitingReply = state.InConversation && !state.AgentSpeaking && state.AgentText.Length == 0,
            InterimSpeaker = interim is null ? null : state.SpeakerLabel(interim.Speaker),
            Interims = InFlight(state, speaking, shown),
            Notes = OnCall(state, meeting, finishing, state.Status, activity, spokenAnswersHeld),
            StartedAt = state.StartedAt,
        };

        // Adds a line, and makes it the one the next line continues unless it sits in the ask card.
        void push(TranscriptEntry line)
        {
            transcript.Add(line);
            // Lines in the ask card are never the previous line, so the next transcript line is
            // judged against the last line outside the card.
            if (!line.InAskCard) shown = line;
        }

        // The reader's lines asked after the given number of rows; lines asked after more rows than are shown follow the last row.
        void append(int after)
        {
            foreach (var line in said)
                if (Math.Min(line.After, rows.Count) == after) push(Entry(line, shown, meeting && pinsAsks));
        }
    }

    /// <summary>
    /// The status shown above the notes: a plain title and label for a note, the meeting's phase, activity and detail for a meeting.
    /// </summary>
    private static NotesOnCall OnCall(NotetakeState state, bool meeting, string? finishing, NotetakeStatus status, MeetingActivity activity, string? spokenAnswersHeld)
    {
        if (!meeting) return new("Notes", finishing ?? state.StatusLabel, Recording: status == NotetakeStatus.Active && finishing is null, null);

        var shape = IslandMeeting.Phase(state, finishing is not null);
        // While the note is being finished, that label takes the place of the meeting's own.
        var label = finishing ?? (shape == IslandMeetingPhase.Recording ? MeetingActivities.Label(activity) : null) ?? state.StatusLabel;
        // Questions are flagged offline only when a non-local session is reconnecting and not
        // finishing. In that case the held spoken-answers note is left out of the detail.
        var asksOffline = state.Reconnecting && !state.Local && finishing is null;
        return new(IslandMeeting.Title(state), label, Recording: status == NotetakeStatus.Active && finishing is null, Detail(state, meeting, asksOffline, asksOffline ? null : spokenAnswersHeld))
        {
            AsksOffline = asksOffline,
            Spoken = MeetingActivities.Spoken(shape, label),
            Icon = MeetingActivities.Icon(shape, activity),
            RunsOn = MeetingActivities.Where(state),
        };
    }

    /// <summary>A reader's line, styled as the user's own.</summary>
    /// <remarks>
    /// Whether it continues the line above is judged the way a transcript line is: by who said it.
    /// </remarks>
    private static TranscriptEntry Entry(Said said, TranscriptEntry? previous, bool inAskCard)
    {
        var mine = said.Role == TranscriptRole.User;
        // Any role other than User is labelled "Assistant".
        var speaker = mine ? "You" : "Assistant";
        return new(said.Id, said.Role, TranscriptKind.Text, said.Text)
        {
            Speaker = speaker,
            InAskCard = inAskCard,
            ContinuesRun = !inAskCard && Cortex.App.Call.TranscriptRuns.Continues(previous, speaker, mine),
        };
    }

    /// <summary>Dresses a speaker's committed words as a transcript line, named and called theirs when it comes from someone else.</summary>
    private static TranscriptEntry Line(string id, NotetakeState state, int speakerIndex, string text, TranscriptEntry? previous)
    {
        var speaker = state.SpeakerLabel(speakerIndex);
        var mine = state.IsYou(speakerIndex);
        return new(id, TranscriptRole.User, TranscriptKind.Text, text)
        {
            Speaker = speaker,
            IsFromOthers = !mine,
            ContinuesRun = Cortex.App.Call.TranscriptRuns.Continues(previous, speaker, mine),
        };
    }

    /// <summary>The voices speaking right now, as transcript lines beside the committed ones.</summary>
    private static List<TranscriptEntry> InFlight(NotetakeState state, List<NotetakeTranscriptRow> speaking, TranscriptEntry? previous)
    {
        var lines = new List<TranscriptEntry>(speaking.Count);
        foreach (var row in speaking)
        {
            // One line per voice still speaking.
            previous = Line($"interim-{row.Speaker}", state, row.Speaker, row.LiveTail, previous);
            lines.Add(previous);
        }

        return lines;
    }

    /// <summary>The sources being recorded and any trouble with them, for a meeting's detail line while it is active.</summary>
    private static string? Detail(NotetakeState state, bool meeting, bool asksOffline = false, string? spokenAnswersHeld = null)
    {
        // Notes, and meetings that aren't active, get no detail line. Otherwise the first line,
        // the sources, is always present.
        if (!meeting || !state.IsActive) return null;

        List<string> lines = [NotetakeCopy.Source("Microphone", state.MicSource) + " · " + NotetakeCopy.Source("This computer", state.SystemSource)];
        if (state.NoAudio) lines.Add("Nothing heard from your mic or this computer.");
        if (asksOffline) lines.Add("Questions need the internet. Still recording on this PC.");
        if (spokenAnswersHeld is not null) lines.Add(spokenAnswersHeld);
        if (state.SystemNotCaptured) lines.Add("This computer's audio isn't being recorded, so only your side of the meeting is in the notes.");
        if (state.Local && state.BasicHearing) lines.Add("The local speech server isn't running, so this transcript uses the basic speech model.");
        if (state.GapSeconds > 0) lines.Add(NotetakeCopy.Gap(state.GapSeconds));
        return string.Join("\n", lines);
    }
}
