namespace Cortex.Core.Desktop.Plan;

/// <summary>One step of a <see cref="TaskPlan"/>: the tool it uses, what it does, whether it asks first, and its arguments.</summary>
public sealed record TaskPlanStep(
    string Tool,
    string Title,
    bool RequiresApproval = false,
    IReadOnlyDictionary<string, string>? Arguments = null,
    string? Concern = null);
