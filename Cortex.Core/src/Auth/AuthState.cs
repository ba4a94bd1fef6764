namespace Cortex.Core.Auth;

/// <summary>Whether someone is signed in, and who: signed in carries the claims of their id token.</summary>
public abstract record AuthState
{
    private AuthState()
    {
    }

    /// <summary>Signed in, with who it is.</summary>
    public sealed record SignedIn(AuthClaims Claims) : AuthState;

    /// <summary>Nobody is signed in.</summary>
    public sealed record SignedOut : AuthState;
}
