using System.Net.Http.Json;
using System.Text.Json;

namespace Cortex.Core.Features.Mcp;

/// <summary>The assistant's catalog of MCP servers over its API (<c>GET v1/mcp/catalog</c>).</summary>
public sealed class McpCatalogStore
{
    private static readonly JsonSerializerOptions Options = new(JsonSerializerDefaults.Web)
    {
        PropertyNamingPolicy = JsonNamingPolicy.SnakeCaseLower,
    };

    private readonly HttpClient http;

    /// <param name="http">Addressed at the assistant's API (its BaseAddress) and signed in.</param>
    public McpCatalogStore(HttpClient http) => this.http = http;

    public event Action? Changed;

    public IReadOnlyList<McpCatalogServer> Servers { get; private set; } = [];

    public bool IsLoaded { get; private set; }

    /// <summary>Whether the last load failed.</summary>
    public bool LoadFailed { get; private set; }

    public async Task LoadAsync()
    {
        try
        {
            Servers = await http.GetFromJsonAsync<List<McpCatalogServer>>("v1/mcp/catalog", Options).ConfigureAwait(false) ?? [];
            IsLoaded = true;
            LoadFailed = false;
        }
        catch (Exception error) when (error is HttpRequestException or JsonException or TaskCanceledException)
        {
            LoadFailed = true;
        }
        Changed?.Invoke();
    }
}
