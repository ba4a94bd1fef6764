using Cortex.App.Pages.Notes;
using Cortex.App.Pages.Recent;
using Cortex.App.Shared;
using Cortex.App.ViewModels;
using Cortex.Core.Features.Approvals;
using Cortex.Core.Features.Briefing;
using Cortex.Core.Features.CallHistory;
using Cortex.Core.Features.Notetake;
using Cortex.Core.Features.ResearchJobs;
using Cortex.Core.Sessions.Notetake;

namespace Cortex.App.Pages.Details;

/// <summary>
/// What a detail target opens (<see cref="ShellViewModel.DetailFactory"/>): a note from the notes service, or from
/// the notes kept on this PC for a <c>local-</c> id; a job, a past call, a briefing or an approval from the store
/// that holds it. A target with no id, or of another kind, opens nothing.
/// </summary>
public sealed class DetailTargets(INotetakeService notes, LocalMeetingStore kept, ResearchJobsStore jobs,
    CallHistoryStore calls, BriefingStore briefings, ApprovalStore approvals, ShellViewModel shell,
    Action<Action>? post = null, Action<string>? showInFolder = null, Func<string?>? owner = null,
    NotetakeHistoryStore? history = null)
{
    private readonly NotetakeHistoryStore history = history ?? new(notes);

    public object? Open(NavTarget target) => target.Id is not { } id ? null : target.Kind switch
    {
        "note" when id.StartsWith(LocalMeetingNote.Prefix, StringComparison.Ordinal) =>
            new NoteDetailViewModel(kept, id, shell, showInFolder, post, owner: owner),
        "note" => new NoteDetailViewModel(notes, history, id, shell, post, resume: shell.MeetingResume),
        "job" => new JobDetailViewModel(jobs, id, post),
        "recent/call" => new CallDetailViewModel(calls, id, post),
        // A notification's link names a briefing "briefing"; Recent's rows name it "briefing-detail".
        "briefing-detail" or "briefing" => new BriefingDetailViewModel(briefings, id, post),
        "approvals" => new ApprovalsViewModel(approvals, id, post),
        _ => null,
    };
}
