/*
 * Shows one research job, looked up by id in the store's current state. Find searches the loaded
 * lists, and FetchAsync asks the store to load jobs again. Title, summary and step lines stay
 * empty or fall back until a job is found.
 */
using Cortex.App.Pages.Details;
using Cortex.Core.Features.ResearchJobs;

namespace Cortex.App.Pages.Recent;

/// <summary>A research job, opened from Recent or a notification: its state, summary and steps.</summary>
public sealed class JobDetailViewModel : RecordDetailViewModel
{
    private readonly ResearchJobsStore jobs;
    private ResearchJob? job;

    public JobDetailViewModel(ResearchJobsStore jobs, string id, Action<Action>? post = null) : base(id, post)
        => this.jobs = jobs;

    public ResearchJob? Job => job;

    public override string Title => job?.Label ?? "Job";

    /// <summary>
    /// Underscores in the status become spaces, e.g. "in_progress" shows as "in progress".
    /// </summary>
    public override string Subtitle => job is null ? "" : $"{When(job.StartDate)} · {job.Status.Replace('_', ' ')}";

    public override string? Summary => job?.Summary;

    public override IReadOnlyList<string> Lines =>
        job?.Steps?.Select(step => $"{step.StepName}: {step.Status.Replace('_', ' ')}").ToList() ?? [];

    protected override bool Find()
    {
        var state = jobs.State;
        // Jobs are searched first, then InProgressJobs, then SearchResults; the first job with the
        // id wins.
        job = state.Jobs.Concat(state.InProgressJobs).Concat(state.SearchResults).FirstOrDefault(found => found.Id == Id);
        return job is not null;
    }

    protected override Task FetchAsync() => jobs.FetchJobsAsync();
}
