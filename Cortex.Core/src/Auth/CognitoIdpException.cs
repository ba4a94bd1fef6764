namespace Cortex.Core.Auth;

/// <summary>The sign-in service refused: its error type (e.g. NotAuthorizedException) and its message.</summary>
public sealed class CognitoIdpException(string type, string message) : Exception(message)
{
    public string Type { get; } = type;
}
