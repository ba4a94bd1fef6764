using System.Net.Http.Headers;
using Cortex.Core.Auth;

namespace Cortex.Core.Net;

/// <summary>
/// Puts the signed-in person's access token on requests to the assistant's API (addresses under
/// <paramref name="apiBase"/>) that carry none yet; requests elsewhere, and requests while no one is
/// signed in, go out as they are.
/// </summary>
public sealed class AccessTokenHandler(IAccessTokens tokens, Uri apiBase, HttpMessageHandler inner)
    : DelegatingHandler(inner)
{
    protected override async Task<HttpResponseMessage> SendAsync(HttpRequestMessage request, CancellationToken ct)
    {
        if (request.Headers.Authorization is null
            && request.RequestUri is { } address
            && apiBase.IsBaseOf(address)
            && await tokens.AccessTokenAsync(ct).ConfigureAwait(false) is { } token)
        {
            request.Headers.Authorization = new AuthenticationHeaderValue("Bearer", token);
        }
        return await base.SendAsync(request, ct).ConfigureAwait(false);
    }
}
