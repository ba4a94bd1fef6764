namespace Cortex.Core.Auth;

/// <summary>Signs in with an email address and password against the sign-in service.</summary>
public sealed class EmailPasswordAuth(CognitoIdpClient idp)
{
    /// <summary>The tokens for <paramref name="email"/>; the sign-in service's refusal is thrown.</summary>
    public Task<CognitoTokens> SignInAsync(string email, string password, CancellationToken ct = default) =>
        idp.SignInAsync(email.Trim(), password, ct);
}
