namespace Cortex.Core.Voice;

/// <summary>How a spoken line is delivered: its speed, 1 being the voice's own.</summary>
public sealed record SpeakTuning(double Speed = 1.0);
