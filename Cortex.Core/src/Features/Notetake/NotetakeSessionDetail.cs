using Cortex.Wire.Meetings;

namespace Cortex.Core.Features.Notetake;

/// <summary>
/// One meeting-notes session in full, as the server gives it: its times and status as wire text
/// (<c>active</c> while it records), the summaries, who spoke, what was said, the action items
/// and the notes.
/// </summary>
public sealed record NotetakeSessionDetail
{
    public required string Id { get; init; }
    public string? Title { get; init; }
    public string? Status { get; init; }

    /// <summary>What the recording captured (a wire name); null for a conversation taken down without one.</summary>
    public string? Capture { get; init; }

    public string? StartedAt { get; init; }
    public string? EndedAt { get; init; }
    public string? RollingSummary { get; init; }
    public string? FinalSummary { get; init; }
    public IReadOnlyList<NotetakeSpeaker> Speakers { get; init; } = [];
    public IReadOnlyList<NotetakeSegment> Segments { get; init; } = [];
    public IReadOnlyList<NotetakeActionItem> ActionItems { get; init; } = [];
    public NotetakeNotes? Notes { get; init; }

    /// <summary>Whether the session recorded a meeting rather than a conversation.</summary>
    public bool IsMeeting => !string.IsNullOrEmpty(Capture);

    /// <summary>The final summary once there is one, else the rolling one, else empty.</summary>
    public string Summary => FinalSummary ?? RollingSummary ?? "";

    /// <summary>The session as the meeting export reads it, titled <paramref name="untitled"/> when it has no title.</summary>
    public MeetingDetail ToMeetingDetail(string untitled) => new(
        string.IsNullOrWhiteSpace(Title) ? untitled : Title.Trim(),
        Summary,
        Speakers.ToDictionary(speaker => speaker.SpeakerIndex, speaker => speaker.Name),
        Segments.OrderBy(segment => segment.Seq)
            .Select(segment => new MeetingLine(segment.Speaker, segment.Content, segment.StartMs))
            .ToList(),
        ActionItems.Select(item => item.Content.Trim()).ToList(),
        IsMeeting);
}

/// <summary>A name given to one speaker number.</summary>
public sealed record NotetakeSpeaker
{
    public int SpeakerIndex { get; init; }
    public string Name { get; init; } = "";
}

/// <summary>One stretch of speech, numbered in order, with where it falls in the recording in milliseconds when known.</summary>
public sealed record NotetakeSegment
{
    public required string Id { get; init; }
    public int Speaker { get; init; }
    public int Seq { get; init; }
    public int? StartMs { get; init; }
    public int? EndMs { get; init; }
    public string Content { get; init; } = "";
}

/// <summary>One action item: what, whose (as written, or by speaker number), when due, and whether done (<c>done</c> or <c>open</c>).</summary>
public sealed record NotetakeActionItem
{
    public required string Id { get; init; }
    public string Content { get; init; } = "";
    public string? Owner { get; init; }
    public int? Speaker { get; init; }
    public string? Status { get; init; }

    /// <summary>The due date as <c>yyyy-MM-dd</c>, when one was worked out.</summary>
    public string? DueDate { get; init; }

    /// <summary>When it is due, in the words said.</summary>
    public string? Due { get; init; }

    public int? AtMs { get; init; }
    public NotetakeExternalLink? ExternalLink { get; init; }

    public bool IsDone => Status == "done";
}

/// <summary>The record an action item was filed as elsewhere (a ticket, a task).</summary>
public sealed record NotetakeExternalLink
{
    public string? Provider { get; init; }
    public string? Key { get; init; }
    public string? Title { get; init; }
    public string? Url { get; init; }
}

/// <summary>The notes the server wrote: their kind (a wire name), cast, key points, steps, decisions and open questions.</summary>
public sealed record NotetakeNotes
{
    public string? Kind { get; init; }
    public IReadOnlyList<MeetingCastMember>? Cast { get; init; }
    public IReadOnlyList<string> KeyPoints { get; init; } = [];
    public IReadOnlyList<string>? Steps { get; init; }
    public IReadOnlyList<NotetakeNoteLine>? Decisions { get; init; }
    public IReadOnlyList<NotetakeNoteLine>? OpenQuestions { get; init; }
}

/// <summary>One line of the notes, with who said it and where, when known.</summary>
public sealed record NotetakeNoteLine
{
    public string Content { get; init; } = "";
    public int? Speaker { get; init; }
    public int? AtMs { get; init; }
}
