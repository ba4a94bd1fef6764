namespace Cortex.Core.Features.Mcp;

/// <summary>
/// A snapshot of one approval card: the action, its phase, how it settled, and the decision sent
/// for it once one is.
/// </summary>
public sealed record McpActionApprovalCard(
    McpActionApproval Approval,
    McpActionApprovalPhase Phase,
    McpActionOutcome? Outcome = null,
    bool? Approved = null)
{
    public string Id => Approval.Id;

    /// <summary>Only a pending card whose ask has not yet expired takes a decision.</summary>
    public bool AcceptsDecision => Phase == McpActionApprovalPhase.Pending && Approval.ExpiresAt > DateTimeOffset.UtcNow;
}
