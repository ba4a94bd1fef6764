using System.Net.Http.Json;
using System.Text.Json;

namespace Cortex.Core.Features.Connectors;

/// <summary>
/// The user's connected apps over the assistant's API: <c>GET v1/connectors</c> lists them and
/// <c>POST v1/connectors/{id}/connect</c> answers with the sign-in page to open.
/// </summary>
public sealed class ConnectorStore
{
    private static readonly JsonSerializerOptions Options = new(JsonSerializerDefaults.Web)
    {
        PropertyNamingPolicy = JsonNamingPolicy.SnakeCaseLower,
    };

    private readonly HttpClient http;
    private readonly IConnectorBrowser browser;

    /// <param name="http">Addressed at the assistant's API (its BaseAddress) and signed in.</param>
    public ConnectorStore(HttpClient http, IConnectorBrowser browser)
    {
        this.http = http;
        this.browser = browser;
    }

    public event Action? Changed;

    public IReadOnlyList<ConnectorRow> Rows { get; private set; } = [];

    public bool IsLoaded { get; private set; }

    /// <summary>Whether the last refresh failed.</summary>
    public bool LoadFailed { get; private set; }

    public const string LoadFailedMessage = "Couldn't load your apps.";

    /// <summary>A refresh is under way.</summary>
    public bool IsLoading { get; private set; }

    /// <summary>Why the last refresh failed; null when it did not.</summary>
    public string? ErrorMessage => LoadFailed ? LoadFailedMessage : null;

    /// <summary>The URN of the service being connected right now; null when none is.</summary>
    public string? ConnectingUrn { get; private set; }

    /// <summary>The provider a service belongs to: the one the server names, else the part of its URN after the last colon.</summary>
    public static string ProviderSlug(ConnectorBackend backend)
        => backend.Provider ?? backend.Urn[(backend.Urn.LastIndexOf(':') + 1)..];

    public async Task RefreshAsync()
    {
        IsLoading = true;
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
        IsLoading = false;
        Changed?.Invoke();
    }

    /// <summary>Opens the app's sign-in page; true once it is open. The row turns connected on a later refresh.</summary>
    public Task<bool> ConnectAsync(string id) =>
        OpenSignInAsync("v1/connectors/" + Uri.EscapeDataString(id) + "/connect", CancellationToken.None);

    /// <summary>
    /// Opens the sign-in page of a service (to connect it again, say); <paramref name="source"/>
    /// tells the server where the user asked from. <see cref="ConnectingUrn"/> names it meanwhile.
    /// </summary>
    public async Task<bool> ConnectAsync(ConnectorBackend backend, string source, CancellationToken ct)
    {
        ConnectingUrn = backend.Urn;
        Changed?.Invoke();
        try
        {
            return await OpenSignInAsync(
                "v1/connectors/" + Uri.EscapeDataString(backend.Urn) + "/connect?source=" + Uri.EscapeDataString(source), ct).ConfigureAwait(false);
        }
        finally
        {
            ConnectingUrn = null;
            Changed?.Invoke();
        }
    }

    private async Task<bool> OpenSignInAsync(string path, CancellationToken ct)
    {
        try
        {
            using var response = await http.PostAsync(path, null, ct).ConfigureAwait(false);
            if (!response.IsSuccessStatusCode)
                return false;
            var start = await response.Content.ReadFromJsonAsync<ConnectStart>(Options).ConfigureAwait(false);
            if (start is null || !Uri.TryCreate(start.Url, UriKind.Absolute, out var url))
                return false;
            await browser.OpenAsync(url, ct).ConfigureAwait(false);
            return true;
        }
        catch (Exception error) when (error is HttpRequestException or JsonException or TaskCanceledException)
        {
            return false;
        }
    }

    private sealed record ConnectStart(string Url);
}
