namespace Cortex.App.TaskSheet;

/// <summary>Where a desktop task on the task sheet stands.</summary>
public enum TaskPhase
{
    Idle,
    Composing,
    AwaitingApproval,
    Running,
    AwaitingStep,
    Finished,

    /// <summary>The screens' name of <see cref="AwaitingApproval"/>.</summary>
    AwaitingPlanApproval = AwaitingApproval,

    /// <summary>The screens' name of <see cref="AwaitingStep"/>.</summary>
    AwaitingStepApproval = AwaitingStep,
}
