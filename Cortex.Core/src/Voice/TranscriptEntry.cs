namespace Cortex.Core.Voice;

/// <summary>
/// One entry of a call's transcript as the engine keeps it: its number, who it is from, its words,
/// the ticket form it refers to and the card it carries (a job, a desktop task).
/// </summary>
public sealed record TranscriptEntry(int Id, EntryRole Role, string Text, string? FormId = null, object? Card = null);
