namespace Cortex.Core.Desktop.Plan;

/// <summary>A desktop task's plan as the person is asked to approve it: the goal, a summary and the steps in order.</summary>
public sealed record TaskPlan(
    string Goal,
    string Summary,
    IReadOnlyList<TaskPlanStep> Steps,
    IReadOnlyList<string>? Prerequisites = null,
    string? Expected = null,
    int SchemaVersion = 0,
    bool OnDevice = false);
