using Cortex.Wire.Meetings;

namespace Cortex.Core.Sessions.Notetake;

/// <summary>
/// The notes being written while the meeting still runs: what kind of meeting it has been
/// taken for, who is in it, and the key points and steps so far.
/// </summary>
public sealed record MeetingLiveNotes(
    MeetingNotesKind Kind,
    IReadOnlyList<MeetingCastMember> Cast,
    IReadOnlyList<string> KeyPoints,
    IReadOnlyList<string> Steps);
