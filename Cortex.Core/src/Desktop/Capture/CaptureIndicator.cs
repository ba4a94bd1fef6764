namespace Cortex.Core.Desktop.Capture;

/// <summary>
/// What dictation's capture is doing right now: the program it types into, and, when it is
/// paused, the reason (such as "terminal_elevated" or "terminal_program").
/// </summary>
public sealed record CaptureIndicator(string App, bool Paused, string Why);
