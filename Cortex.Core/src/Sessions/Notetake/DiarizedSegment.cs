namespace Cortex.Core.Sessions.Notetake;

/// <summary>
/// One stretch of speech from one speaker, numbered as the transcriber told them apart: final
/// once the transcriber has settled it, an interim while it is still being heard.
/// </summary>
public sealed record DiarizedSegment(string Id, int Speaker, string Text, bool Final, DateTimeOffset At);
