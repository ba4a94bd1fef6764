namespace Cortex.Core.Sessions.Notetake;

/// <summary>The notes written on this PC for a meeting recorded here.</summary>
public sealed record LocalMeetingNotes(string? Summary);
