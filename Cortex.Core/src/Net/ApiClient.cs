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

    /// <summary>
    /// Sends a request to a path under the base address, with the token when there is one. The
    /// answer, whatever its status, is the caller's to read and dispose.
    /// </summary>
    public async Task<HttpResponseMessage> SendAsync(HttpMethod method, string path, HttpContent? content = null, CancellationToken ct = default)
    {
        using var request = new HttpRequestMessage(method, new Uri(BaseUrl, path)) { Content = content };
        if (tokens is not null && await tokens.AccessTokenAsync(ct).ConfigureAwait(false) is { } token)
            request.Headers.Authorization = new AuthenticationHeaderValue("Bearer", token);
        return await http.SendAsync(request, ct).ConfigureAwait(false);
    }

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

    /// <summary>Sends a request (a JSON body when given) with the signed-in person's token, and hands back
    /// the answer whatever its status; the caller disposes it.</summary>
    public async Task<HttpResponseMessage> SendAsync(HttpMethod method, string path, object? body, CancellationToken ct = default)
    {
        using var request = new HttpRequestMessage(method, new Uri(BaseUrl, path));
        if (body is not null)
            request.Content = JsonContent.Create(body, body.GetType(), options: Json);
        if (tokens is not null && await tokens.AccessTokenAsync(ct).ConfigureAwait(false) is { } token)
            request.Headers.Authorization = new AuthenticationHeaderValue("Bearer", token);
        return await http.SendAsync(request, ct).ConfigureAwait(false);
    }
}
