using Cortex.Wire.Meetings;

namespace Cortex.Core.Sessions.Notetake;

/// <summary>
/// The notes this PC wrote for a meeting it kept: the summary, the kind of meeting it was taken
/// for, who was in it, its key points and steps, decisions and open questions.
/// </summary>
public sealed record LocalNotesReading(string? Summary)
{
    public MeetingNotesKind Kind { get; init; } = MeetingNotesKind.Meeting;
    public IReadOnlyList<MeetingCastMember> Cast { get; init; } = [];
    public IReadOnlyList<string> KeyPoints { get; init; } = [];
    public IReadOnlyList<string> Steps { get; init; } = [];
    public IReadOnlyList<string> Decisions { get; init; } = [];
    public IReadOnlyList<string> OpenQuestions { get; init; } = [];
}
