using Cortex.Wire.Desktop;

namespace Cortex.Core.Desktop.Status;

/// <summary>
/// Where a desktop task run on this PC stands: the call step it answers, its phase, its goal, its
/// plan and what it is doing now. A task run for a call step is reported to the voice agent as a
/// <see cref="DesktopTaskFrame"/>; one run outside any call step has nothing to report to.
/// </summary>
public sealed record DesktopTaskStatus(
    string CallId,
    DesktopTaskPhase Phase,
    string Goal,
    IReadOnlyList<string> PlanSteps,
    string? Activity = null,
    string? Summary = null)
{
    /// <summary>The frame the voice agent reads, or null when the task answers no call step.</summary>
    public DesktopTaskFrame? VoiceFrame() => string.IsNullOrEmpty(CallId)
        ? null
        : new DesktopTaskFrame
        {
            CallId = CallId,
            Phase = Phase,
            Goal = Goal,
            PlanSteps = PlanSteps,
            Activity = Activity,
            Summary = Summary,
        };
}
