namespace Cortex.Core.Auth;

/// <summary>Hands out the signed-in person's access token, fresh enough to use; null when no one is signed in.</summary>
public interface IAccessTokens
{
    Task<string?> AccessTokenAsync(CancellationToken ct = default);
}
