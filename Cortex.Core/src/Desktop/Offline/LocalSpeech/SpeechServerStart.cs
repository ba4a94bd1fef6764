namespace Cortex.Core.Desktop.Offline.LocalSpeech;

/// <summary>A start of the speech server that worked: why and when.</summary>
public sealed record SpeechServerStart(SpeechServerTrigger Why, DateTimeOffset At);
