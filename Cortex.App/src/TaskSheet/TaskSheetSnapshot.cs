using Cortex.Core.Desktop.Plan;

namespace Cortex.App.TaskSheet;

/// <summary>One picture of the task sheet: the task's phase, its goal and how it is going.</summary>
public sealed record TaskSheetSnapshot
{
    /// <summary>No task.</summary>
    public static TaskSheetSnapshot Idle { get; } = new();

    public TaskPhase Phase { get; init; } = TaskPhase.Idle;

    public string? Goal { get; init; }

    /// <summary>The plan, once there is one.</summary>
    public TaskPlan? Plan { get; init; }

    /// <summary>What each step that has run did, in plan order.</summary>
    public IReadOnlyList<TaskStepRecord> Records { get; init; } = [];

    /// <summary>What the task is doing right now.</summary>
    public string? Activity { get; init; }

    /// <summary>The step waiting for an OK, while one waits.</summary>
    public string? StepPrompt { get; init; }

    public string? Summary { get; init; }

    public bool Succeeded { get; init; }

    public string? ErrorMessage { get; init; }

    /// <summary>Counts the runs, so a new run reads apart from the last.</summary>
    public int RunSerial { get; init; }

    /// <summary>Whether the task waits on the person: a plan or a step to answer.</summary>
    public bool WaitsOnPerson => Phase is TaskPhase.AwaitingApproval or TaskPhase.AwaitingStep;
}
