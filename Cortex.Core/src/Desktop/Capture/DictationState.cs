namespace Cortex.Core.Desktop.Capture;

/// <summary>
/// What the capture tells the agent about its dictation: the input it answers (null for the
/// capture as a whole), what became of it ("started", "typed", "erased", "held", "dropped",
/// "failed", "stopped"), the program it went to, and why, when it did not go.
/// </summary>
public sealed record DictationState(string? Id, string Status, string? App, string? Why);
