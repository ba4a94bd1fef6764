using System.Net.Http.Json;

namespace Cortex.Core.Features.CallHistory;

/// <summary>
/// The user's finished calls, read from the assistant's server (<c>v1/calls</c>, paged on by
/// cursor), searched there (<c>v1/calls/search</c>, the calls found kept for their records to open), saved there
/// (<c>POST v1/calls</c>) and deleted there (<c>v1/calls/{id}</c>). Changed fires after every change, on
/// whatever thread finished it. A failed fetch leaves the records as they were and throws.
/// </summary>
public sealed class CallHistoryStore
{
    public const int PageSize = 20;

    private readonly HttpClient http;
    private readonly object gate = new();
    private List<CallRecord> records = [];
    private readonly Dictionary<Guid, CallRecord> found = [];
    private string? cursor;
    private readonly TaskCompletionSource loaded = new(TaskCreationOptions.RunContinuationsAsynchronously);

    /// <param name="http">Addressed at the assistant's API (its BaseAddress) and signed in.</param>
    public CallHistoryStore(HttpClient http) => this.http = http;

    public event Action? Changed;

    /// <summary>The calls paged in so far, newest first.</summary>
    public IReadOnlyList<CallRecord> Records
    {
        get { lock (gate) return records.ToList(); }
    }

    /// <summary>The calls the searches found, which may lie beyond the pages paged in.</summary>
    public IReadOnlyList<CallRecord> Found
    {
        get { lock (gate) return found.Values.ToList(); }
    }

    /// <summary>The calls as last shown: what the server sent, or what was shown locally in its place.</summary>
    public IReadOnlyList<CallRecord> Published => Records;

    /// <summary>Completes once the calls were first fetched from the server or shown locally.</summary>
    public Task Loaded => loaded.Task;

    public bool HasMoreHistory { get; private set; }

    public bool IsLoadingMore { get; private set; }

    /// <summary>Replaces the records with the server's first page.</summary>
    public async Task FetchFromServerAsync()
    {
        var page = await GetPageAsync($"v1/calls?limit={PageSize}").ConfigureAwait(false);
        lock (gate)
        {
            records = [.. page.Calls.OrderByDescending(call => call.StartTime)];
            cursor = page.NextCursor;
            HasMoreHistory = cursor is not null;
        }
        loaded.TrySetResult();
        Changed?.Invoke();
    }

    /// <summary>Appends the next page, when there is one.</summary>
    public async Task LoadMoreHistoryAsync()
    {
        var from = cursor;
        if (from is null || IsLoadingMore) return;
        IsLoadingMore = true;
        Changed?.Invoke();
        try
        {
            var page = await GetPageAsync($"v1/calls?limit={PageSize}&cursor={Uri.EscapeDataString(from)}").ConfigureAwait(false);
            lock (gate)
            {
                records = [.. records.Concat(page.Calls.Where(call => records.All(had => had.Id != call.Id))).OrderByDescending(call => call.StartTime)];
                cursor = page.NextCursor;
                HasMoreHistory = cursor is not null;
            }
        }
        finally
        {
            IsLoadingMore = false;
            Changed?.Invoke();
        }
    }

    /// <summary>Shows the given calls in place of the server's, newest first, with nothing more
    /// to page in.</summary>
    public void ShowLocally(IReadOnlyList<CallRecord> calls)
    {
        lock (gate)
        {
            records = [.. calls.OrderByDescending(call => call.StartTime)];
            cursor = null;
            HasMoreHistory = false;
        }
        loaded.TrySetResult();
        Changed?.Invoke();
    }

    /// <summary>Saves a finished call on the server, then among the records; false, with the records as they were, when
    /// the server refused or could not be reached.</summary>
    public async Task<bool> SaveAsync(CallRecord record)
    {
        if (!await Accepted(() => http.PostAsJsonAsync("v1/calls", record, FeatureJson.Options)).ConfigureAwait(false)) return false;
        lock (gate) records = [.. records.Where(call => call.Id != record.Id).Append(record).OrderByDescending(call => call.StartTime)];
        Changed?.Invoke();
        return true;
    }

    /// <summary>Deletes the call on the server, then from the records; false, with the records as they were, when the
    /// server refused or could not be reached.</summary>
    public async Task<bool> DeleteAsync(Guid id)
    {
        if (!await Accepted(() => http.DeleteAsync($"v1/calls/{id}")).ConfigureAwait(false)) return false;
        lock (gate)
        {
            records = [.. records.Where(call => call.Id != id)];
            found.Remove(id);
        }
        Changed?.Invoke();
        return true;
    }

    /// <summary>Whether the server took the request; false when it refused or could not be reached.</summary>
    private static async Task<bool> Accepted(Func<Task<HttpResponseMessage>> send)
    {
        try
        {
            using var response = await send().ConfigureAwait(false);
            return response.IsSuccessStatusCode;
        }
        catch (Exception error) when (error is not OperationCanceledException)
        {
            return false;
        }
    }

    /// <summary>The server's calls matching a query, kept among the found; the stored records are left alone.</summary>
    public async Task<IReadOnlyList<CallRecord>> SearchAsync(string query)
    {
        var calls = (await GetPageAsync($"v1/calls/search?q={Uri.EscapeDataString(query)}&limit={PageSize}").ConfigureAwait(false)).Calls;
        lock (gate) foreach (var call in calls) found[call.Id] = call;
        return calls;
    }

    private async Task<CallsPage> GetPageAsync(string path)
        => await http.GetFromJsonAsync<CallsPage>(path, FeatureJson.Options).ConfigureAwait(false) ?? new CallsPage([], null);

    /// <summary>One page as the server sends it.</summary>
    private sealed record CallsPage(IReadOnlyList<CallRecord> Calls, string? NextCursor);
}
