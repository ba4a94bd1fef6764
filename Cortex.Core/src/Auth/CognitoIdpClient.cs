using System.Net.Http.Headers;
using System.Text;
using System.Text.Json;
using System.Text.Json.Nodes;
using Cortex.Core.Config;

namespace Cortex.Core.Auth;

/// <summary>
/// The sign-in service over Cognito's identity provider API: InitiateAuth with an email and
/// password, and with a refresh token to renew the access token.
/// </summary>
public sealed class CognitoIdpClient(CognitoConfig config, HttpClient http)
{
    public const string InitiateAuth = "AWSCognitoIdentityProviderService.InitiateAuth";

    /// <summary>Signs in with an email and password; a refusal throws <see cref="CognitoIdpException"/>.</summary>
    public Task<CognitoTokens> SignInAsync(string email, string password, CancellationToken ct = default) =>
        AuthAsync("USER_PASSWORD_AUTH", new JsonObject { ["USERNAME"] = email, ["PASSWORD"] = password }, null, ct);

    /// <summary>Renews the tokens; the answer carries no refresh token, so the one given is kept.</summary>
    public Task<CognitoTokens> RefreshAsync(string refreshToken, CancellationToken ct = default) =>
        AuthAsync("REFRESH_TOKEN_AUTH", new JsonObject { ["REFRESH_TOKEN"] = refreshToken }, refreshToken, ct);

    private async Task<CognitoTokens> AuthAsync(string flow, JsonObject parameters, string? keptRefresh, CancellationToken ct)
    {
        var body = new JsonObject { ["AuthFlow"] = flow, ["ClientId"] = config.ClientId, ["AuthParameters"] = parameters };
        using var request = new HttpRequestMessage(HttpMethod.Post, config.Endpoint)
        {
            Content = new StringContent(body.ToJsonString(), Encoding.UTF8),
        };
        request.Content.Headers.ContentType = new MediaTypeHeaderValue("application/x-amz-json-1.1");
        request.Headers.Add("X-Amz-Target", InitiateAuth);
        using var response = await http.SendAsync(request, ct).ConfigureAwait(false);
        var answer = JsonNode.Parse(await response.Content.ReadAsStringAsync(ct).ConfigureAwait(false)) as JsonObject;
        if (!response.IsSuccessStatusCode)
            throw new CognitoIdpException(answer?["__type"]?.GetValue<string>() ?? response.StatusCode.ToString(),
                answer?["message"]?.GetValue<string>() ?? "The sign-in service refused.");
        var result = answer?["AuthenticationResult"] as JsonObject
            ?? throw new CognitoIdpException("NoResult", "The sign-in service answered without tokens.");
        return new CognitoTokens(
            result["AccessToken"]!.GetValue<string>(),
            result["IdToken"]?.GetValue<string>() ?? "",
            result["RefreshToken"]?.GetValue<string>() ?? keptRefresh ?? "",
            DateTimeOffset.UtcNow.AddSeconds(result["ExpiresIn"]?.GetValue<int>() ?? 3600));
    }
}
