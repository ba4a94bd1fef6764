/*
 * Wraps the server's notetake session endpoints. Each public method builds a path under the
 * sessions root, escaping ids through Session, and goes through one of two private helpers on the
 * shared ApiClient. GetAsync reads the JSON answer into the requested type. SendAsync sends an
 * optional JSON body and reads nothing back. Both throw HttpRequestException on a failed status,
 * so callers see server errors as exceptions rather than as empty results.
 */
using System.Net.Http.Json;
using Cortex.Core.Net;

namespace Cortex.Core.Features.Notetake;

/// <summary>
/// The notes service over the assistant's server: sessions are listed at <c>v1/notetake/sessions</c>
/// and each one lives at <c>v1/notetake/sessions/{id}</c>.
/// </summary>
public sealed class NotetakeService : INotetakeService
{
    private readonly ApiClient api;

    /// <param name="api">The assistant's API, signed in.</param>
    public NotetakeService(ApiClient api) => this.api = api;

    public async Task<IReadOnlyList<NotetakeSessionSummary>> FetchSessionsAsync(string query = "", CancellationToken ct = default)
    {
        // An empty query asks for the plain list; any other text is escaped so it stays inside q,
        // e.g. "a&b" becomes "q=a%26b".
        var path = query.Length == 0 ? "v1/notetake/sessions" : "v1/notetake/sessions?q=" + Uri.EscapeDataString(query);
        // A JSON null body becomes an empty list, so callers never get null.
        return await GetAsync<List<NotetakeSessionSummary>>(path, ct).ConfigureAwait(false) ?? [];
    }

    /// <summary>
    /// Unlike the list, a null body here is treated as an error and raises InvalidDataException.
    /// </summary>
    public async Task<NotetakeSessionDetail> FetchSessionAsync(string id, CancellationToken ct = default) =>
        await GetAsync<NotetakeSessionDetail>(Session(id), ct).ConfigureAwait(false)
        ?? throw new InvalidDataException("The server sent no session.");

    public Task DeleteSessionAsync(string id, CancellationToken ct = default) =>
        SendAsync(HttpMethod.Delete, Session(id), null, ct);

    public Task RenameSessionAsync(string id, string title, CancellationToken ct = default) =>
        SendAsync(HttpMethod.Patch, Session(id), new { title }, ct);

    /// <summary>
    /// The speaker index goes into the path as a plain integer; only the session id and item ids
    /// need escaping.
    /// </summary>
    public Task RenameSpeakerAsync(string id, int speakerIndex, string name, CancellationToken ct = default) =>
        SendAsync(HttpMethod.Put, $"{Session(id)}/speakers/{speakerIndex}", new { name }, ct);

    /// <summary>
    /// The done flag travels as a status string: true sends "done", false sends "open".
    /// </summary>
    public Task SetActionItemAsync(string id, string itemId, bool done, CancellationToken ct = default) =>
        SendAsync(HttpMethod.Patch, $"{Session(id)}/action-items/{Uri.EscapeDataString(itemId)}",
            new { status = done ? "done" : "open" }, ct);

    /// <summary>Reads the JSON answer to a GET; a failed status throws <see cref="HttpRequestException"/>.</summary>
    private async Task<T?> GetAsync<T>(string path, CancellationToken ct)
    {
        using var response = await api.SendAsync(HttpMethod.Get, path, null, ct).ConfigureAwait(false);
        response.EnsureSuccessStatusCode();
        return await response.Content.ReadFromJsonAsync<T>(FeatureJson.Options, ct).ConfigureAwait(false);
    }

    /// <summary>Sends a body (or none) as JSON; a failed status throws <see cref="HttpRequestException"/>.</summary>
    private async Task SendAsync(HttpMethod method, string path, object? body, CancellationToken ct)
    {
        // A null body sends no content at all, as for DELETE; bodies are written with the same
        // FeatureJson options GetAsync reads with.
        using var content = body is null ? null : JsonContent.Create(body, options: FeatureJson.Options);
        using var response = await api.SendAsync(method, path, content, ct).ConfigureAwait(false);
        response.EnsureSuccessStatusCode();
    }

    /// <summary>
    /// Escaping keeps an id containing a slash or question mark from reaching a different path.
    /// </summary>
    private static string Session(string id) => "v1/notetake/sessions/" + Uri.EscapeDataString(id);
}
