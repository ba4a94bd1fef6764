namespace Cortex.Core.Desktop.Offline.VoiceRuntime;

/// <summary>A start of the voice runtime that worked: why it was started, and when.</summary>
public sealed record VoiceRuntimeStart(VoiceRuntimeTrigger Why, DateTimeOffset At);

/// <summary>The step the latest start or stop has reached.</summary>
public sealed record VoiceRuntimeProgress(VoiceRuntimeStep Step);
