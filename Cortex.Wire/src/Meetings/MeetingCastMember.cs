namespace Cortex.Wire.Meetings;

/// <summary>Someone in a meeting's notes, with their role when the notes name one.</summary>
public sealed record MeetingCastMember(string Name, string? Role);
