namespace Cortex.Core.Features.Approvals;

/// <summary>What the approval store holds: the approvals waiting on the user.</summary>
public sealed record ApprovalState(IReadOnlyList<Approval> Pending)
{
    public static readonly ApprovalState Empty = new([]);
}
