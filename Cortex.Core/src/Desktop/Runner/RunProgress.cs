using Cortex.Core.Work;

namespace Cortex.Core.Desktop.Runner;

/// <summary>One step of a desktop task's progress: the phase it is now in.</summary>
public sealed record RunProgress(RunPhase Phase)
{
    /// <summary>The call's card shows the task on screen, so the sheet need not come up for it.</summary>
    public bool InCall { get; init; }

    /// <summary>What the task is for, as the person asked it; null when a step is not asked in words.</summary>
    public string? Goal { get; init; }

    /// <summary>What the runner says of the step: what it is doing while it runs, the question while it waits on the person.</summary>
    public string? Line { get; init; }
}
