namespace Cortex.Core.Sessions.Notetake;

/// <summary>
/// A meeting recorded on this PC and kept here: who it belongs to (the account signed in when it
/// was recorded, null for none), when it started, its title when it has one, its notes once written,
/// and whether notes were turned off for it; then where it got to, what was said and where its file is.
/// </summary>
public sealed record LocalMeeting(
    string Id,
    string? OwnerId,
    DateTimeOffset StartedAt,
    string? Title = null,
    LocalNotesReading? Notes = null,
    bool NotesOff = false)
{
    /// <summary>Where it has got to since it stopped.</summary>
    public LocalMeetingStatus Status { get; init; } = LocalMeetingStatus.Kept;

    /// <summary>When it ended; null while it has not.</summary>
    public DateTimeOffset? EndedAt { get; init; }

    /// <summary>What was said, oldest first.</summary>
    public IReadOnlyList<DiarizedSegment> Segments { get; init; } = [];

    /// <summary>Names given to speaker numbers.</summary>
    public IReadOnlyDictionary<int, string> SpeakerNames { get; init; } = new Dictionary<int, string>();

    /// <summary>Whether the notes were written from only the meeting's last part, this PC having too little memory for all of it.</summary>
    public bool NotesSmall { get; init; }

    /// <summary>The note's Markdown file on this PC, once written.</summary>
    public string? MarkdownPath { get; init; }
}
