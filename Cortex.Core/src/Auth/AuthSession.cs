using System.Text;
using System.Text.Json;

namespace Cortex.Core.Auth;

/// <summary>
/// Who is signed in: restored from the saved tokens at start, set by a completed sign-in and
/// cleared by signing out, with every change announced.
/// </summary>
public sealed class AuthSession(ITokenStore store)
{
    readonly object gate = new();
    AuthState state = new AuthState.SignedOut();

    public event Action<AuthState>? StateChanged;

    public AuthState State
    {
        get { lock (gate) return state; }
    }

    public bool IsSignedIn => State is AuthState.SignedIn;

    /// <summary>The signed-in person's claims; null while signed out.</summary>
    public AuthClaims? Claims => State is AuthState.SignedIn signedIn ? signedIn.Claims : null;

    public string? CurrentUserId => Claims?.UserId;

    /// <summary>Signs in again from the saved tokens, when there are any that name someone.</summary>
    public Task RestoreAsync()
    {
        var saved = store.Load() is { } text ? CognitoTokens.Parse(text) : null;
        Set(saved is not null && ClaimsOf(saved.IdToken) is { } claims
            ? new AuthState.SignedIn(claims)
            : new AuthState.SignedOut());
        return Task.CompletedTask;
    }

    /// <summary>Keeps <paramref name="tokens"/> and signs in as the person they name.</summary>
    public Task CompleteSignInAsync(CognitoTokens tokens)
    {
        var claims = ClaimsOf(tokens.IdToken) ?? throw new ArgumentException("The id token names nobody.", nameof(tokens));
        store.Save(tokens.Serialize());
        Set(new AuthState.SignedIn(claims));
        return Task.CompletedTask;
    }

    public Task SignOutAsync()
    {
        store.Clear();
        Set(new AuthState.SignedOut());
        return Task.CompletedTask;
    }

    void Set(AuthState next)
    {
        lock (gate)
        {
            if (state == next)
                return;
            state = next;
        }

        StateChanged?.Invoke(next);
    }

    /// <summary>The claims in a JWT id token's payload; null when it holds no subject.</summary>
    static AuthClaims? ClaimsOf(string idToken)
    {
        var parts = idToken.Split('.');
        if (parts.Length < 2)
            return null;
        try
        {
            var payload = parts[1].Replace('-', '+').Replace('_', '/');
            payload = payload.PadRight(payload.Length + (4 - payload.Length % 4) % 4, '=');
            using var json = JsonDocument.Parse(Encoding.UTF8.GetString(Convert.FromBase64String(payload)));
            var root = json.RootElement;
            string? Read(string name) => root.TryGetProperty(name, out var value) && value.ValueKind == JsonValueKind.String
                ? value.GetString()
                : null;
            return Read("sub") is { Length: > 0 } sub ? new AuthClaims(sub, Read("email"), Read("given_name")) : null;
        }
        catch (Exception e) when (e is FormatException or JsonException)
        {
            return null;
        }
    }
}
