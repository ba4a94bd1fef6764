using Cortex.Core.Work;

namespace Cortex.Core.Desktop.Runner;

/// <summary>One step of a desktop task's progress: the phase it is now in.</summary>
public sealed record RunProgress(RunPhase Phase)
{
    /// <summary>The call's card shows the task on screen, so the sheet need not come up for it.</summary>
    public bool InCall { get; init; }
}
