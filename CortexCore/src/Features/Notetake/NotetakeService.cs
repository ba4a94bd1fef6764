using System.Net.Http.Json;

namespace Cortex.Core.Features.Notetake;

/// <summary>The notes service over the assistant's server: sessions are listed at <c>v1/notetake/sessions</c>.</summary>
public sealed class NotetakeService : INotetakeService
{
    private readonly HttpClient http;

    /// <param name="http">Addressed at the assistant's API (its BaseAddress) and signed in.</param>
    public NotetakeService(HttpClient http) => this.http = http;

    public async Task<IReadOnlyList<NotetakeSessionSummary>> FetchSessionsAsync(string query = "", CancellationToken ct = default)
    {
        var path = query.Length == 0 ? "v1/notetake/sessions" : "v1/notetake/sessions?q=" + Uri.EscapeDataString(query);
        return await http.GetFromJsonAsync<List<NotetakeSessionSummary>>(path, FeatureJson.Options, ct).ConfigureAwait(false) ?? [];
    }
}
