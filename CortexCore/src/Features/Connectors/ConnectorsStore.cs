using System.Net.Http.Json;
using System.Text.Json;

namespace Cortex.Core.Features.Connectors;

/// <summary>
/// The user's connected apps over the assistant's API: <c>GET v1/connectors</c> lists them and
/// <c>POST v1/connectors/{id}/connect</c> answers with the sign-in page to open.
/// </summary>
public sealed class ConnectorsStore
{
    private static readonly JsonSerializerOptions Options = new(JsonSerializerDefaults.Web)
    {
        PropertyNamingPolicy = JsonNamingPolicy.SnakeCaseLower,
    };

    private readonly HttpClient http;
    private readonly IConnectorBrowser browser;

    /// <param name="http">Addressed at the assistant's API (its BaseAddress) and signed in.</param>
    public ConnectorsStore(HttpClient http, IConnectorBrowser browser)
    {
        this.http = http;
        this.browser = browser;
    }

    public event Action? Changed;

    public IReadOnlyList<ConnectorRow> Rows { get; private set; } = [];

    public bool IsLoaded { get; private set; }

    /// <summary>Whether the last refresh failed.</summary>
    public bool LoadFailed { get; private set; }

    public async Task RefreshAsync()
    {
        try
        {
            Rows = await http.GetFromJsonAsync<List<ConnectorRow>>("v1/connectors", Options).ConfigureAwait(false) ?? [];
            IsLoaded = true;
            LoadFailed = false;
        }
        catch (Exception error) when (error is HttpRequestException or JsonException or TaskCanceledException)
        {
            LoadFailed = true;
        }
        Changed?.Invoke();
    }

    /// <summary>Opens the app's sign-in page; true once it is open. The row turns connected on a later refresh.</summary>
    public async Task<bool> ConnectAsync(string id)
    {
        try
        {
            using var response = await http.PostAsync("v1/connectors/" + Uri.EscapeDataString(id) + "/connect", null).ConfigureAwait(false);
            if (!response.IsSuccessStatusCode)
                return false;
            var start = await response.Content.ReadFromJsonAsync<ConnectStart>(Options).ConfigureAwait(false);
            if (start is null || !Uri.TryCreate(start.Url, UriKind.Absolute, out var url))
                return false;
            await browser.OpenAsync(url, CancellationToken.None).ConfigureAwait(false);
            return true;
        }
        catch (Exception error) when (error is HttpRequestException or JsonException or TaskCanceledException)
        {
            return false;
        }
    }

    private sealed record ConnectStart(string Url);
}
