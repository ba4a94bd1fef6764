using Cortex.App.Shared;
using Cortex.Core.Features.Approvals;

namespace Cortex.App.Pages.Recent;

/// <summary>
/// One approval as a card: what it is for, and Confirm / Reject (Call now / Not now for a call).
/// The answer goes to the approval store; a card that has expired by the time it was built offers
/// neither.
/// </summary>
public sealed class ApprovalCardViewModel : ObservableObject
{
    private readonly ApprovalStore store;
    private bool isWorking;
    private string? error;

    public ApprovalCardViewModel(Approval approval, ApprovalStore store, DateTimeOffset now)
    {
        Approval = approval;
        this.store = store;
        IsExpired = approval.IsExpired(now);
        ConfirmCommand = new RelayCommand(() => _ = DecideAsync(true), CanDecide);
        RejectCommand = new RelayCommand(() => _ = DecideAsync(false), CanDecide);
    }

    public Approval Approval { get; }

    public string Id => Approval.Id;

    /// <summary>A call to make, rather than an order to place.</summary>
    public bool IsCall => Approval.Kind == "call";

    public string Heading => IsCall ? RecentText.CallApprovalTitle : RecentText.OrderApprovalTitle;

    public string Title => Approval.Title;

    public string? Detail => Approval.Detail;

    public bool IsExpired { get; }

    public string ConfirmLabel => isWorking ? RecentText.Working : IsCall ? RecentText.CallNow : RecentText.Confirm;

    public string RejectLabel => IsCall ? RecentText.NotNow : RecentText.Reject;

    /// <summary>An answer is on its way to the server.</summary>
    public bool IsWorking
    {
        get => isWorking;
        private set
        {
            if (!Set(ref isWorking, value)) return;
            Raise(nameof(ConfirmLabel));
            ConfirmCommand.RaiseCanExecuteChanged();
            RejectCommand.RaiseCanExecuteChanged();
        }
    }

    /// <summary>Why the last answer did not go through; null otherwise.</summary>
    public string? Error
    {
        get => error;
        private set => Set(ref error, value);
    }

    public RelayCommand ConfirmCommand { get; }

    public RelayCommand RejectCommand { get; }

    /// <summary>Sends the answer; on failure the card can be answered again and says so.</summary>
    public async Task DecideAsync(bool approve)
    {
        if (!CanDecide()) return;
        IsWorking = true;
        Error = null;
        var taken = await store.DecideAsync(Approval.Id, approve);
        IsWorking = false;
        if (!taken) Error = RecentText.RequestFailed;
    }

    private bool CanDecide() => !isWorking && !IsExpired;
}
