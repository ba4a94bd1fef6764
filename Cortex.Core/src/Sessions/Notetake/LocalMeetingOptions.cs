namespace Cortex.Core.Sessions.Notetake;

/// <summary>
/// What a meeting recorded on this PC is told: whose it is, where it logs, who hears that it was
/// saved, whether it writes its markdown, the cue it listens for once the notes are down and who
/// hears that cue, whether summaries run, how its notes arrive (each line, with a rest between), and
/// the phrase a question said out loud opens with.
/// </summary>
public sealed record LocalMeetingOptions(string UserId)
{
    public Action<string>? Log { get; init; }

    /// <summary>Raised with the meeting once it is saved.</summary>
    public Action<LocalMeeting>? Saved { get; init; }

    /// <summary>Whether the meeting is kept without its markdown file.</summary>
    public bool WritesNoMarkdown { get; init; }

    /// <summary>Whether the person's words, once the notes are down, are the cue; none when null.</summary>
    public Func<string, bool>? Cue { get; init; }

    /// <summary>Raised when the cue is heard.</summary>
    public Action? CueHeard { get; init; }

    /// <summary>Whether the meeting's summary is written, read when it is due.</summary>
    public Func<bool>? SummaryOn { get; init; }

    /// <summary>Whether notes are taken after each line rather than at the end.</summary>
    public bool NotesEachLine { get; init; }

    /// <summary>The rest between one line's notes and the next.</summary>
    public TimeSpan NotesRest { get; init; }

    /// <summary>The wake phrase: the person's line that opens with it asks what follows it; none asked when null.</summary>
    public Cortex.Core.Desktop.Offline.OfflineWakePhrase? AskedAfter { get; init; }
}
