namespace Cortex.Core.Auth;

/// <summary>
/// The signed-in person's access token, from the token store, renewed through the sign-in
/// service when it is about to expire (and the renewed set saved back). Null when no one is
/// signed in.
/// </summary>
public sealed class TokenRefresher(ITokenStore store, CognitoIdpClient idp) : IAccessTokens
{
    /// <summary>How close to its expiry a token is renewed rather than used.</summary>
    public static readonly TimeSpan Margin = TimeSpan.FromMinutes(2);

    private readonly SemaphoreSlim _gate = new(1, 1);

    public async Task<string?> AccessTokenAsync(CancellationToken ct = default)
    {
        // One renewal at a time, so callers arriving together share it.
        await _gate.WaitAsync(ct).ConfigureAwait(false);
        try
        {
            if (store.Load() is not { } saved || CognitoTokens.Parse(saved) is not { } tokens) return null;
            if (tokens.ExpiresAt - Margin > DateTimeOffset.UtcNow) return tokens.AccessToken;
            var renewed = await idp.RefreshAsync(tokens.RefreshToken, ct).ConfigureAwait(false);
            store.Save(renewed.Serialize());
            return renewed.AccessToken;
        }
        finally
        {
            _gate.Release();
        }
    }
}
