namespace Cortex.Core.Desktop.Capture;

/// <summary>
/// Where dictation would land now: the program in front, and why typing there has to wait (such
/// as "no_caret", "cortex_in_front", "terminal_program"), or null when it may go on.
/// </summary>
public sealed record CaptureTarget(string App, string? Held);
