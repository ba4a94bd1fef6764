using System.Net.Http.Json;

namespace Cortex.Core.Features.Notetake;

/// <summary>
/// The notes service over the assistant's server: sessions are listed at <c>v1/notetake/sessions</c>
/// and each one lives at <c>v1/notetake/sessions/{id}</c>.
/// </summary>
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

    public async Task<NotetakeSessionDetail> FetchSessionAsync(string id, CancellationToken ct = default) =>
        await http.GetFromJsonAsync<NotetakeSessionDetail>(Session(id), FeatureJson.Options, ct).ConfigureAwait(false)
        ?? throw new InvalidDataException("The server sent no session.");

    public async Task DeleteSessionAsync(string id, CancellationToken ct = default) =>
        (await http.DeleteAsync(Session(id), ct).ConfigureAwait(false)).EnsureSuccessStatusCode();

    public async Task RenameSessionAsync(string id, string title, CancellationToken ct = default) =>
        (await http.PatchAsJsonAsync(Session(id), new { title }, FeatureJson.Options, ct).ConfigureAwait(false)).EnsureSuccessStatusCode();

    public async Task RenameSpeakerAsync(string id, int speakerIndex, string name, CancellationToken ct = default) =>
        (await http.PutAsJsonAsync($"{Session(id)}/speakers/{speakerIndex}", new { name }, FeatureJson.Options, ct).ConfigureAwait(false)).EnsureSuccessStatusCode();

    public async Task SetActionItemAsync(string id, string itemId, bool done, CancellationToken ct = default) =>
        (await http.PatchAsJsonAsync($"{Session(id)}/action-items/{Uri.EscapeDataString(itemId)}",
            new { status = done ? "done" : "open" }, FeatureJson.Options, ct).ConfigureAwait(false)).EnsureSuccessStatusCode();

    private static string Session(string id) => "v1/notetake/sessions/" + Uri.EscapeDataString(id);
}
