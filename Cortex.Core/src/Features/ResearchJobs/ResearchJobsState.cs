namespace Cortex.Core.Features.ResearchJobs;

/// <summary>
/// What the jobs store holds: the finished jobs paged in so far, the jobs still in progress, the
/// latest search's results, and where loading stands.
/// </summary>
public sealed record ResearchJobsState(
    IReadOnlyList<ResearchJob> Jobs,
    IReadOnlyList<ResearchJob> InProgressJobs,
    IReadOnlyList<ResearchJob> SearchResults,
    bool HasMoreHistory = false,
    bool HasMoreSearchResults = false,
    int UnreadBadgeCount = 0,
    bool DidInitialLoad = false,
    bool IsLoading = false,
    bool IsLoadingMore = false)
{
    public static readonly ResearchJobsState Empty = new([], [], []);
}
