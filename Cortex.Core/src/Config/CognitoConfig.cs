namespace Cortex.Core.Config;

/// <summary>Where the sign-in service (Cognito's identity provider API) answers, and the app client it knows this app as.</summary>
public sealed record CognitoConfig(Uri Endpoint, string ClientId);
