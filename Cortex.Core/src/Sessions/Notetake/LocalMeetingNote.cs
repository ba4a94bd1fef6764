using Cortex.Core.Features;
using Cortex.Core.Features.Notetake;

namespace Cortex.Core.Sessions.Notetake;

/// <summary>How a meeting kept on this PC appears among the notes: under its own note id, and only to its owner.</summary>
public static class LocalMeetingNote
{
    /// <summary>Marks a note id as a local meeting's, so it is never taken for a server session's.</summary>
    public const string Prefix = "local-";

    public static string NoteId(LocalMeeting meeting) => Prefix + meeting.Id;

    /// <summary>Whether the meeting shows in the notes of the given account (null when signed out): it must be that account's, with notes on.</summary>
    public static bool Listed(LocalMeeting meeting, string? owner) => meeting.OwnerId == owner && !meeting.NotesOff;

    /// <summary>The kept meeting's id behind a note id; an id without the prefix is taken as it is.</summary>
    public static string MeetingId(string noteId) =>
        noteId.StartsWith(Prefix, StringComparison.Ordinal) ? noteId[Prefix.Length..] : noteId;

    /// <summary>
    /// The kept meeting as the notes screen reads a session: under its note id, <c>active</c>
    /// while it never stopped, with its notes, speakers and what was said, timed from its start.
    /// </summary>
    public static NotetakeSessionDetail Detail(LocalMeeting meeting) => new()
    {
        Id = NoteId(meeting),
        Title = LocalMeetingMarkdown.Title(meeting),
        Status = meeting.Status == LocalMeetingStatus.Unstopped ? "active" : "ended",
        StartedAt = WireTimestamp.Iso(meeting.StartedAt),
        EndedAt = meeting.EndedAt is { } ended ? WireTimestamp.Iso(ended) : null,
        FinalSummary = meeting.Notes?.Summary,
        Speakers = meeting.SpeakerNames
            .Select(pair => new NotetakeSpeaker { SpeakerIndex = pair.Key, Name = pair.Value })
            .ToList(),
        Segments = meeting.Segments
            .Select((segment, seq) => new NotetakeSegment
            {
                Id = segment.Id,
                Speaker = segment.Speaker,
                Seq = seq,
                StartMs = (int)Math.Max(0, (segment.At - meeting.StartedAt).TotalMilliseconds),
                Content = segment.Text,
            })
            .ToList(),
    };
}
