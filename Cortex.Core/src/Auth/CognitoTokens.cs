using System.Text.Json;

namespace Cortex.Core.Auth;

/// <summary>The token set a sign-in hands out: the access token until it expires, the id token, and the refresh token that renews them.</summary>
public sealed record CognitoTokens(string AccessToken, string IdToken, string RefreshToken, DateTimeOffset ExpiresAt)
{
    /// <summary>The set as the token store keeps it.</summary>
    public string Serialize() => JsonSerializer.Serialize(this);

    /// <summary>A stored set, or null when the text is not one.</summary>
    public static CognitoTokens? Parse(string text)
    {
        try
        {
            return JsonSerializer.Deserialize<CognitoTokens>(text) is { AccessToken.Length: > 0, RefreshToken.Length: > 0 } tokens ? tokens : null;
        }
        catch (JsonException)
        {
            return null;
        }
    }
}
