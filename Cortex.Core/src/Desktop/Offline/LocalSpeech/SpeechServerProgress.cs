namespace Cortex.Core.Desktop.Offline.LocalSpeech;

/// <summary>The step the speech server is at, the copy's progress, and the last line said about it.</summary>
public sealed record SpeechServerProgress(SpeechServerStep Step, SpeechServerCopyProgress Copy, string? Line = null);
