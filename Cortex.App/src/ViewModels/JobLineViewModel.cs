using Cortex.App.Pages.Recent;
using Cortex.App.Shared;
using Cortex.Core.Features.ResearchJobs;
using Cortex.Core.Voice;

namespace Cortex.App.ViewModels;

/// <summary>
/// A background job's line in the call: the card the call sent, read against the live job when
/// the host's store knows it, and the approval the job waits on, when it waits on one.
/// </summary>
public sealed class JobLineViewModel : ObservableObject
{
    private readonly Func<string, ResearchJob?> _liveJob;
    private JobCardRef _card;
    private ApprovalCardViewModel? _approval;

    public JobLineViewModel(JobCardRef card, Func<string, ResearchJob?> liveJob)
    {
        _card = card;
        _liveJob = liveJob;
    }

    public string JobId => _card.JobId;

    public string Title => _card.Title;

    /// <summary>The live job's status when the store has it, else the card's.</summary>
    public string Status => _liveJob(JobId)?.Status ?? _card.Status;

    public string? Summary => _liveJob(JobId)?.Summary ?? _card.Summary;

    /// <summary>Whether the job still runs, by the live job when known.</summary>
    public bool IsActive => _liveJob(JobId) is { } job ? !job.IsTerminal : !_card.IsFinished;

    /// <summary>The approval the job waits on, if any.</summary>
    public ApprovalCardViewModel? Approval => _approval;

    public bool HasApproval => _approval is not null;

    /// <summary>Takes the call's newer word on the job.</summary>
    public void Update(JobCardRef card)
    {
        if (card == _card) return;
        _card = card;
        RaiseAll();
    }

    /// <summary>Puts up the approval the job waits on, or takes it down with null.</summary>
    public void ShowApproval(ApprovalCardViewModel? approval)
    {
        if (ReferenceEquals(_approval, approval)) return;
        _approval = approval;
        Raise(nameof(Approval));
        Raise(nameof(HasApproval));
    }
}
