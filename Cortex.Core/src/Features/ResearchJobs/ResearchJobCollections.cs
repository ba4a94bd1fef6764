namespace Cortex.Core.Features.ResearchJobs;

/// <summary>The ways the job lists are cut for display.</summary>
public static class ResearchJobCollections
{
    /// <summary>Finished results the user has not opened.</summary>
    public static IEnumerable<ResearchJob> UnreadResults(IEnumerable<ResearchJob> jobs)
        => jobs.Where(job => job.IsUnreadResult);

    /// <summary>Finished jobs already seen, and cancelled ones.</summary>
    public static IEnumerable<ResearchJob> ReadHistory(IEnumerable<ResearchJob> jobs)
        => jobs.Where(job => job.IsTerminal && !job.IsUnreadResult);

    /// <summary>Jobs the user started that are still going; scheduled runs are left out.</summary>
    public static IEnumerable<ResearchJob> ActiveJobs(IEnumerable<ResearchJob> jobs)
        => jobs.Where(job => !job.IsTerminal && job.ScheduleId is null);
}
