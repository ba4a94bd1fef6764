using System.Text.Json.Serialization;
using Cortex.Core.Auth;
using Cortex.Core.Net;

namespace Cortex.Core.Voice;

/// <summary>
/// Mints voice sessions through the API: POST /v1/voice/sessions with what the session is for.
/// A session minted with no one signed in is a guest's.
/// </summary>
public sealed class SessionMinter(ApiClient api, IAccessTokens? tokens = null) : ICallMinter
{
    public const string Path = "v1/voice/sessions";

    public Task<MintedSession> MintAsync(string purpose, CancellationToken ct) => MintAsync(purpose, null, ct);

    /// <summary>Mints one, with any extra fields the caller adds to the request.</summary>
    public async Task<MintedSession> MintAsync(string purpose, IReadOnlyDictionary<string, object?>? extra, CancellationToken ct)
    {
        var signedIn = tokens is not null && await tokens.AccessTokenAsync(ct).ConfigureAwait(false) is not null;
        var body = new Dictionary<string, object?> { ["purpose"] = purpose, ["guest"] = !signedIn };
        if (extra is not null)
            foreach (var (key, value) in extra) body[key] = value;
        var minted = await api.PostAsync<Minted>(Path, body, ct).ConfigureAwait(false);
        if (string.IsNullOrEmpty(minted.SessionId) || string.IsNullOrEmpty(minted.Token))
            throw new InvalidOperationException("The voice service minted no session.");
        return new MintedSession(minted.SessionId, minted.Token, minted.Guest ?? !signedIn);
    }

    private sealed record Minted(
        [property: JsonPropertyName("session_id")] string? SessionId,
        [property: JsonPropertyName("token")] string? Token,
        [property: JsonPropertyName("guest")] bool? Guest);
}
