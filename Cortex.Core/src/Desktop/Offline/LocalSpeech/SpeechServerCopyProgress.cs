namespace Cortex.Core.Desktop.Offline.LocalSpeech;

/// <summary>How far a copy of the models got: its percent, the bytes copied, the bytes it needs and the bytes free.</summary>
public sealed record SpeechServerCopyProgress(int Percent, long Copied, long Needed, long Free);
