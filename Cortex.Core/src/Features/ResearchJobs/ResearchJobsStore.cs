using System.Net.Http.Json;

namespace Cortex.Core.Features.ResearchJobs;

/// <summary>
/// The user's background jobs, read from the assistant's server: <c>v1/jobs</c> (a page of finished
/// jobs plus every job in progress and the unread count), paged on by cursor, searched through
/// <c>v1/jobs/search</c>, and marked read through <c>v1/jobs/{id}/viewed</c> and <c>v1/jobs/viewed</c>.
/// Changed fires with the new state after every change, on whatever thread finished it. A failed
/// fetch records that loading stopped and throws.
/// </summary>
public sealed class ResearchJobsStore
{
    public const int PageSize = 20;

    /// <summary>How often polling re-reads the jobs.</summary>
    public static readonly TimeSpan PollInterval = TimeSpan.FromSeconds(15);

    /// <summary>How long <see cref="AwaitInProgressAsync"/> waits between looks.</summary>
    public static readonly TimeSpan AwaitStep = TimeSpan.FromSeconds(1.5);

    private readonly HttpClient http;
    private readonly TimeProvider clock;
    private readonly object gate = new();
    private string? historyCursor;
    private string? searchCursor;
    private readonly FeaturePoll poll;

    /// <param name="http">Addressed at the assistant's API (its BaseAddress) and signed in.</param>
    public ResearchJobsStore(HttpClient http, TimeProvider? clock = null)
    {
        this.http = http;
        this.clock = clock ?? TimeProvider.System;
        poll = new FeaturePoll(FetchJobsAsync, this.clock, PollInterval);
    }

    public event Action<ResearchJobsState>? Changed;

    public ResearchJobsState State { get; private set; } = ResearchJobsState.Empty;

    /// <summary>Reads the first page of finished jobs and every job in progress.</summary>
    public async Task FetchJobsAsync()
    {
        Update(state => state with { IsLoading = true });
        JobsPage page;
        try
        {
            page = await GetPageAsync($"v1/jobs?limit={PageSize}").ConfigureAwait(false);
        }
        catch
        {
            Update(state => state with { IsLoading = false });
            throw;
        }
        historyCursor = page.NextCursor;
        Update(state => state with
        {
            Jobs = page.Jobs,
            InProgressJobs = page.InProgress ?? [],
            HasMoreHistory = page.NextCursor is not null,
            UnreadBadgeCount = page.UnreadCount,
            DidInitialLoad = true,
            IsLoading = false,
        });
    }

    /// <summary>Appends the next page of finished jobs, when there is one.</summary>
    public async Task LoadMoreHistoryAsync()
    {
        var cursor = historyCursor;
        if (cursor is null || State.IsLoadingMore) return;
        Update(state => state with { IsLoadingMore = true });
        try
        {
            var page = await GetPageAsync($"v1/jobs?limit={PageSize}&cursor={Uri.EscapeDataString(cursor)}").ConfigureAwait(false);
            historyCursor = page.NextCursor;
            Update(state => state with
            {
                Jobs = [.. state.Jobs, .. page.Jobs.Where(job => state.Jobs.All(had => had.Id != job.Id))],
                HasMoreHistory = page.NextCursor is not null,
                IsLoadingMore = false,
            });
        }
        catch
        {
            Update(state => state with { IsLoadingMore = false });
            throw;
        }
    }

    /// <summary>Replaces the search results with the server's first page for the query.</summary>
    public async Task SearchAsync(string query)
    {
        var page = await GetPageAsync($"v1/jobs/search?q={Uri.EscapeDataString(query)}&limit={PageSize}").ConfigureAwait(false);
        searchCursor = page.NextCursor;
        Update(state => state with { SearchResults = page.Jobs, HasMoreSearchResults = page.NextCursor is not null });
    }

    /// <summary>Appends the next page of results for the query, when there is one.</summary>
    public async Task LoadMoreSearchResultsAsync(string query)
    {
        var cursor = searchCursor;
        if (cursor is null || State.IsLoadingMore) return;
        Update(state => state with { IsLoadingMore = true });
        try
        {
            var page = await GetPageAsync(
                $"v1/jobs/search?q={Uri.EscapeDataString(query)}&limit={PageSize}&cursor={Uri.EscapeDataString(cursor)}").ConfigureAwait(false);
            searchCursor = page.NextCursor;
            Update(state => state with
            {
                SearchResults = [.. state.SearchResults, .. page.Jobs],
                HasMoreSearchResults = page.NextCursor is not null,
                IsLoadingMore = false,
            });
        }
        catch
        {
            Update(state => state with { IsLoadingMore = false });
            throw;
        }
    }

    /// <summary>Drops the search results.</summary>
    public void ClearSearch()
    {
        searchCursor = null;
        Update(state => state with { SearchResults = [], HasMoreSearchResults = false });
    }

    /// <summary>Marks one job read here at once and tells the server.</summary>
    public async Task MarkViewedAsync(string id)
    {
        var at = WireTimestamp.Iso(clock.GetUtcNow());
        Update(state =>
        {
            var wasUnread = state.Jobs.Any(job => job.Id == id && job.IsUnreadResult);
            return state with
            {
                Jobs = Viewed(state.Jobs, job => job.Id == id, at),
                SearchResults = Viewed(state.SearchResults, job => job.Id == id, at),
                UnreadBadgeCount = wasUnread ? Math.Max(0, state.UnreadBadgeCount - 1) : state.UnreadBadgeCount,
            };
        });
        using var response = await http.PostAsync($"v1/jobs/{Uri.EscapeDataString(id)}/viewed", null).ConfigureAwait(false);
    }

    /// <summary>Marks every job read here at once and tells the server.</summary>
    public async Task MarkAllViewedAsync()
    {
        var at = WireTimestamp.Iso(clock.GetUtcNow());
        Update(state => state with
        {
            Jobs = Viewed(state.Jobs, _ => true, at),
            SearchResults = Viewed(state.SearchResults, _ => true, at),
            UnreadBadgeCount = 0,
        });
        using var response = await http.PostAsync("v1/jobs/viewed", null).ConfigureAwait(false);
    }

    /// <summary>
    /// Re-reads the jobs until one of the given type is in progress, looking at most
    /// <paramref name="attempts"/> times.
    /// </summary>
    public async Task AwaitInProgressAsync(string type, int attempts)
    {
        for (var attempt = 0; attempt < attempts; attempt++)
        {
            try
            {
                await FetchJobsAsync().ConfigureAwait(false);
            }
            catch (HttpRequestException)
            {
            }
            if (State.InProgressJobs.Any(job => job.Type == type)) return;
            await Task.Delay(AwaitStep, clock).ConfigureAwait(false);
        }
    }

    /// <summary>Re-reads the jobs every <see cref="PollInterval"/> until <see cref="StopPolling"/>.</summary>
    public void StartPolling() => poll.Start();

    public void StopPolling() => poll.Stop();

    private async Task<JobsPage> GetPageAsync(string path)
        => await http.GetFromJsonAsync<JobsPage>(path, FeatureJson.Options).ConfigureAwait(false)
            ?? new JobsPage([], [], null, 0);

    private static IReadOnlyList<ResearchJob> Viewed(IReadOnlyList<ResearchJob> jobs, Func<ResearchJob, bool> which, string at)
        => jobs.Select(job => which(job) && job.ViewedAt is null && job.IsTerminal ? job with { ViewedAt = at } : job).ToList();

    private void Update(Func<ResearchJobsState, ResearchJobsState> change)
    {
        ResearchJobsState next;
        lock (gate)
        {
            next = change(State);
            State = next;
        }
        Changed?.Invoke(next);
    }

    /// <summary>One page as the server sends it.</summary>
    private sealed record JobsPage(IReadOnlyList<ResearchJob> Jobs, IReadOnlyList<ResearchJob>? InProgress, string? NextCursor, int UnreadCount);
}
