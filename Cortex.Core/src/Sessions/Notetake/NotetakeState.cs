namespace Cortex.Core.Sessions.Notetake;

/// <summary>
/// One snapshot of a notetake session: its connection, what has been heard and by whom, the
/// notes so far, and the assistant's side of any conversation about them. Each change is a new
/// snapshot made with <c>with</c>.
/// </summary>
public sealed record NotetakeState
{
    /// <summary>Before any session has started.</summary>
    public static NotetakeState Initial { get; } = new();

    /// <summary>When the session started; null before it has.</summary>
    public DateTimeOffset? StartedAt { get; init; }

    /// <summary>Whether the session runs for a guest, with no account behind it.</summary>
    public bool Guest { get; init; }

    /// <summary>Whether the session records a meeting rather than notes to self.</summary>
    public bool Meeting { get; init; }

    /// <summary>The speech still being heard when there is one line of it: the last of <see cref="Interims"/>.</summary>
    public DiarizedSegment? InterimSegment
    {
        get => Interims.Count > 0 ? Interims[^1] : null;
        init => Interims = value is null ? [] : [value];
    }

    /// <summary>Whether the link to the transcriber is up.</summary>
    public bool Connected { get; init; }

    /// <summary>Whether the server has switched the session into notetaking.</summary>
    public bool ModeActive { get; init; }

    /// <summary>Whether the link dropped and is being brought back.</summary>
    public bool Reconnecting { get; init; }

    /// <summary>How many seconds of audio are held on this computer while reconnecting.</summary>
    public int HeldSeconds { get; init; }

    /// <summary>Whether the microphone is paused.</summary>
    public bool Paused { get; init; }

    /// <summary>Whether the meeting is transcribed and noted on this computer.</summary>
    public bool Local { get; init; }

    /// <summary>What went wrong, or null.</summary>
    public string? Error { get; init; }

    /// <summary>Whether the person ended the recording by saying so.</summary>
    public bool StoppedByVoice { get; init; }

    /// <summary>Whether nothing has been heard from the microphone or this computer.</summary>
    public bool NoAudio { get; init; }

    /// <summary>How many audio channels are recorded: two when the microphone and this computer are kept apart.</summary>
    public int Channels { get; init; } = 1;

    /// <summary>The settled speech, oldest first.</summary>
    public IReadOnlyList<DiarizedSegment> Segments { get; init; } = [];

    /// <summary>Speech still being heard, at most one per speaker.</summary>
    public IReadOnlyList<DiarizedSegment> Interims { get; init; } = [];

    /// <summary>Names given to speaker numbers.</summary>
    public IReadOnlyDictionary<int, string> SpeakerNames { get; init; } = new Dictionary<int, string>();

    /// <summary>The action items the notes hold so far.</summary>
    public IReadOnlyList<NoteActionItem> ActionItems { get; init; } = [];

    /// <summary>The notes being written while the meeting runs, or null before there are any.</summary>
    public MeetingLiveNotes? LiveNotes { get; init; }

    /// <summary>Whether a conversation with the assistant about the notes is open.</summary>
    public bool InConversation { get; init; }

    /// <summary>The assistant's current turn; empty between turns.</summary>
    public string AgentText { get; init; } = "";

    /// <summary>The latest question heard in the meeting's audio, or null.</summary>
    public HeardQuestion? HeardQuestion { get; init; }

    /// <summary>The window in which a question asked out loud is taken, while one is open.</summary>
    public MeetingAskWindow? AskWindow { get; init; }

    /// <summary>The server's id for this session once it has one; null before.</summary>
    public string? SessionId { get; init; }

    /// <summary>Whether the server has saved the session's recording and notes.</summary>
    public bool Saved { get; init; }

    /// <summary>Whether the microphone was taken away from the session for the moment, e.g. by a call.</summary>
    public bool Suspended { get; init; }

    /// <summary>Whether the notes are being written from the transcript now.</summary>
    public bool WritingNotes { get; init; }

    /// <summary>The summary kept up while the session runs; empty before there is one.</summary>
    public string RollingSummary { get; init; } = "";

    /// <summary>Whether the assistant is speaking its turn now.</summary>
    public bool AgentSpeaking { get; init; }

    /// <summary>Whether the assistant's current answer is meant to be spoken aloud.</summary>
    public bool AnswerAloud { get; init; }

    /// <summary>How the microphone is being captured.</summary>
    public CaptureSourceState MicSource { get; init; } = CaptureSourceState.On;

    /// <summary>How this computer's own sound is being captured.</summary>
    public CaptureSourceState SystemSource { get; init; } = CaptureSourceState.Off;

    /// <summary>Whether this computer's sound was meant to be recorded and could not be.</summary>
    public bool SystemNotCaptured { get; init; }

    /// <summary>Whether a local session hears through the basic speech model, its speech server not running.</summary>
    public bool BasicHearing { get; init; }

    /// <summary>How many seconds of audio were lost from the recording; 0 when none.</summary>
    public int GapSeconds { get; init; }

    /// <summary>Whether there are any notes yet: a summary, action items, or a list in the live notes.</summary>
    public bool HasNotes =>
        RollingSummary.Trim().Length > 0
        || ActionItems.Count > 0
        || LiveNotes is { Kind: not Cortex.Wire.Meetings.MeetingNotesKind.Undecided } notes
            && (notes.Cast.Count > 0 || notes.KeyPoints.Count > 0 || notes.Steps.Count > 0);

    /// <summary>
    /// The transcript as rows: each run of one speaker's settled speech joined into one row, with
    /// that speaker's speech still being heard as its live tail; a speaker heard now who does not
    /// end the transcript gets a row of their own with nothing settled yet.
    /// </summary>
    public IReadOnlyList<NotetakeTranscriptRow> Rows
    {
        get
        {
            var rows = new List<NotetakeTranscriptRow>();
            foreach (var segment in Segments)
            {
                if (rows.Count > 0 && rows[^1].Speaker == segment.Speaker)
                    rows[^1] = rows[^1] with { Committed = rows[^1].Committed + " " + segment.Text };
                else
                    rows.Add(new NotetakeTranscriptRow(segment.Id, segment.Speaker, segment.Text, null));
            }
            foreach (var interim in Interims)
            {
                if (rows.Count > 0 && rows[^1].Speaker == interim.Speaker && rows[^1].LiveTail is null)
                    rows[^1] = rows[^1] with { LiveTail = interim.Text };
                else
                    rows.Add(new NotetakeTranscriptRow(interim.Id, interim.Speaker, "", interim.Text));
            }
            return rows;
        }
    }

    /// <summary>The words the session's state reads as.</summary>
    public string StatusLabel => Status switch
    {
        NotetakeStatus.Idle => "Ready",
        NotetakeStatus.Connecting => "Connecting…",
        NotetakeStatus.Error => Error ?? "Something went wrong",
        _ when Reconnecting => HeldSeconds > 0 ? NotetakeCopy.ReconnectingHolding(HeldSeconds) : "Reconnecting…",
        _ when Paused => "Paused",
        _ when WritingNotes => "Writing the notes…",
        _ => "Listening",
    };

    /// <summary>Whether the speaker is you: the microphone's own channel when the channels are kept apart.</summary>
    public bool IsYou(int speaker) => SplitsChannels && speaker == 0;

    /// <summary>Where the session's connection is.</summary>
    public NotetakeStatus Status =>
        Error is not null ? NotetakeStatus.Error
        : StartedAt is null ? NotetakeStatus.Idle
        : (Connected && ModeActive) || Reconnecting ? NotetakeStatus.Active
        : NotetakeStatus.Connecting;

    /// <summary>Whether the session is recording.</summary>
    public bool IsActive => Status == NotetakeStatus.Active;

    /// <summary>Whether the session has failed.</summary>
    public bool Failed => Status == NotetakeStatus.Error;

    /// <summary>Whether the microphone is off.</summary>
    public bool MicMuted => Paused;

    /// <summary>Whether the microphone and this computer are separate channels, so speaker 0 is you.</summary>
    public bool SplitsChannels => Channels > 1;

    /// <summary>
    /// What the transcript calls a speaker: their given name, "You" for the microphone's own
    /// channel, else "Speaker" and a number counted from one.
    /// </summary>
    public string SpeakerLabel(int speaker) =>
        SpeakerNames.TryGetValue(speaker, out var name) ? name
        : SplitsChannels && speaker == 0 ? "You"
        : $"Speaker {(SplitsChannels ? speaker : speaker + 1)}";
}
