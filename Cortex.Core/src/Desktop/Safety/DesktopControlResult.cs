namespace Cortex.Core.Desktop.Safety;

/// <summary>The outcome a desktop control action reports to the agent.</summary>
public static class DesktopControlResult
{
    /// <summary>
    /// "done" with what was said; "awaiting_confirmation" with the question when the step was only
    /// shown; "not_done" when nothing could be said about it.
    /// </summary>
    public static string Outcome(string? spoken, bool flashed) =>
        spoken is null ? "not_done"
        : flashed ? $"awaiting_confirmation: {spoken}"
        : $"done: {spoken}";
}
