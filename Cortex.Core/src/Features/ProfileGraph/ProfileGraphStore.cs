using System.Net.Http.Json;
using System.Text.Json;

namespace Cortex.Core.Features.ProfileGraph;

/// <summary>
/// The user's constellation over the assistant's API: <c>GET v1/profile/graph</c> reads it and
/// <c>DELETE v1/profile/graph/nodes/{id}</c> forgets one fact.
/// </summary>
public sealed class ProfileGraphStore
{
    private static readonly JsonSerializerOptions Options = new(JsonSerializerDefaults.Web)
    {
        PropertyNamingPolicy = JsonNamingPolicy.SnakeCaseLower,
    };

    private readonly HttpClient http;

    /// <param name="http">Addressed at the assistant's API (its BaseAddress) and signed in.</param>
    public ProfileGraphStore(HttpClient http) => this.http = http;

    public event Action? Changed;

    public ProfileGraphSnapshot Graph { get; private set; } = ProfileGraphSnapshot.Empty;

    public bool IsLoading { get; private set; }

    public async Task LoadAsync()
    {
        IsLoading = true;
        Changed?.Invoke();
        try
        {
            Graph = await http.GetFromJsonAsync<ProfileGraphSnapshot>("v1/profile/graph", Options).ConfigureAwait(false)
                ?? ProfileGraphSnapshot.Empty;
        }
        catch (Exception error) when (error is HttpRequestException or JsonException or TaskCanceledException)
        {
        }
        IsLoading = false;
        Changed?.Invoke();
    }

    /// <summary>Removes the fact on the server, then from the loaded graph; false when the server refused.</summary>
    public async Task<bool> ForgetAsync(string id)
    {
        try
        {
            using var response = await http.DeleteAsync("v1/profile/graph/nodes/" + Uri.EscapeDataString(id)).ConfigureAwait(false);
            if (!response.IsSuccessStatusCode)
                return false;
        }
        catch (Exception error) when (error is HttpRequestException or TaskCanceledException)
        {
            return false;
        }
        Graph = Graph with { Nodes = Graph.Nodes.Where(node => node.Id != id).ToList() };
        Changed?.Invoke();
        return true;
    }
}
