namespace Cortex.Core.Sessions.Notetake;

/// <summary>
/// One row of a notetake transcript: a speaker's settled words, and what they are saying now
/// (null when they are not speaking).
/// </summary>
public sealed record NotetakeTranscriptRow(string Id, int Speaker, string Committed, string? LiveTail);
