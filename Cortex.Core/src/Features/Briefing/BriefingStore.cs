using System.Net;
using System.Net.Http.Json;

namespace Cortex.Core.Features.Briefing;

/// <summary>
/// The user's briefings, read from the assistant's server (<c>v1/briefings/latest</c>,
/// <c>v1/briefings</c>) and marked read there (<c>v1/briefings/{id}/viewed</c>). Changed fires with
/// the new state after every change, on whatever thread finished it. A failed fetch leaves the
/// state as it was and throws.
/// </summary>
public sealed class BriefingStore
{
    private readonly HttpClient http;
    private readonly object gate = new();

    /// <param name="http">Addressed at the assistant's API (its BaseAddress) and signed in.</param>
    public BriefingStore(HttpClient http) => this.http = http;

    public event Action<BriefingState>? Changed;

    public BriefingState State { get; private set; } = BriefingState.Empty;

    /// <summary>Reads the latest briefing; a 404 means there is none yet.</summary>
    public async Task FetchLatestAsync()
    {
        using var response = await http.GetAsync("v1/briefings/latest").ConfigureAwait(false);
        Briefing? latest = null;
        if (response.StatusCode != HttpStatusCode.NotFound)
        {
            response.EnsureSuccessStatusCode();
            latest = await response.Content.ReadFromJsonAsync<Briefing>(FeatureJson.Options).ConfigureAwait(false);
        }
        Update(state => state with { Latest = latest });
    }

    public async Task FetchHistoryAsync()
    {
        var history = await http.GetFromJsonAsync<List<BriefingListEntry>>("v1/briefings", FeatureJson.Options).ConfigureAwait(false);
        Update(state => state with { History = history ?? [] });
    }

    /// <summary>Marks a briefing read here at once and tells the server.</summary>
    public async Task MarkViewedAsync(string id)
    {
        var at = WireTimestamp.Iso(DateTimeOffset.UtcNow);
        Update(state => state with
        {
            Latest = state.Latest?.Id == id && state.Latest.ViewedAt is null ? state.Latest with { ViewedAt = at } : state.Latest,
            History = state.History.Select(entry => entry.Id == id && entry.ViewedAt is null ? entry with { ViewedAt = at } : entry).ToList(),
        });
        using var response = await http.PostAsync($"v1/briefings/{Uri.EscapeDataString(id)}/viewed", null).ConfigureAwait(false);
    }

    private void Update(Func<BriefingState, BriefingState> change)
    {
        BriefingState next;
        lock (gate)
        {
            next = change(State);
            State = next;
        }
        Changed?.Invoke(next);
    }
}
