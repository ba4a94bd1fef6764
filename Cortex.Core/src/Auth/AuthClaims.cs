namespace Cortex.Core.Auth;

/// <summary>Who is signed in, as their id token names them: the user's id, email and first name.</summary>
public sealed record AuthClaims(string UserId, string? Email, string? FirstName);
