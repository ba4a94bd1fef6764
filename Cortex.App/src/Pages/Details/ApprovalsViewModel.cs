using Cortex.App.Pages.Recent;
using Cortex.Core.Features.Approvals;

namespace Cortex.App.Pages.Details;

/// <summary>An approval a notification links to: what it asks, answered through its card's Confirm and Reject.</summary>
public sealed class ApprovalsViewModel : RecordDetailViewModel
{
    private readonly ApprovalStore approvals;
    private readonly TimeProvider clock;
    private ApprovalCardViewModel? card;

    public ApprovalsViewModel(ApprovalStore approvals, string id, Action<Action>? post = null, TimeProvider? clock = null)
        : base(id, post)
    {
        this.approvals = approvals;
        this.clock = clock ?? TimeProvider.System;
    }

    /// <summary>The pending approval's card; null while the store holds no approval of this id.</summary>
    public ApprovalCardViewModel? Card => card;

    public override string Title => card?.Title ?? "Approval";

    public override string Subtitle => card?.Heading ?? "";

    public override string? Summary => card?.Detail;

    public override IReadOnlyList<string> Lines => [];

    protected override bool Find()
    {
        if (card?.Id == Id) return true;
        card = approvals.State.Pending.FirstOrDefault(pending => pending.Id == Id) is { } approval
            ? new ApprovalCardViewModel(approval, approvals, clock.GetUtcNow())
            : null;
        return card is not null;
    }

    protected override Task FetchAsync() => approvals.FetchPendingAsync();
}
