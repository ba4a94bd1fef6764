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
}
