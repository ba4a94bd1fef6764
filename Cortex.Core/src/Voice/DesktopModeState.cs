namespace Cortex.Core.Voice;

/// <summary>Desktop mode on a call: the machine it drives, whether that is this PC, and whether it is turning off.</summary>
public sealed record DesktopModeState(string? Machine, bool Here, bool TurningOff);
