namespace Cortex.Core.Desktop.Plan;

/// <summary>What one plan step did when it ran: its outcome or error, whether it worked and was approved, and how long it took.</summary>
public sealed record TaskStepRecord(
    string Tool,
    string Title,
    string? Outcome,
    string? Error = null,
    bool Succeeded = true,
    bool Approved = false,
    long DurationMs = 0,
    string? DurationText = null);
