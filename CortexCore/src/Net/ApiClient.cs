using System.Net.Http.Headers;
using System.Net.Http.Json;
using System.Text.Json;
using Cortex.Core.Auth;

namespace Cortex.Core.Net;

/// <summary>
/// The assistant's HTTP API: JSON posts to paths under its base address, carrying the signed-in
/// person's token when there is one.
/// </summary>
public sealed class ApiClient(HttpClient http, Uri baseUrl, IAccessTokens? tokens = null)
{
    private static readonly JsonSerializerOptions Json = new(JsonSerializerDefaults.Web);

    public Uri BaseUrl { get; } = baseUrl;

    /// <summary>Posts a body and reads the JSON answer; a failed status throws <see cref="HttpRequestException"/>.</summary>
    public async Task<T> PostAsync<T>(string path, object body, CancellationToken ct = default)
    {
        using var request = new HttpRequestMessage(HttpMethod.Post, new Uri(BaseUrl, path))
        {
            Content = JsonContent.Create(body, options: Json),
        };
        if (tokens is not null && await tokens.AccessTokenAsync(ct).ConfigureAwait(false) is { } token)
            request.Headers.Authorization = new AuthenticationHeaderValue("Bearer", token);
        using var response = await http.SendAsync(request, ct).ConfigureAwait(false);
        response.EnsureSuccessStatusCode();
        return (await response.Content.ReadFromJsonAsync<T>(Json, ct).ConfigureAwait(false))!;
    }
}
