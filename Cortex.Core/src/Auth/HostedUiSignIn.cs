using Cortex.Core.Config;

namespace Cortex.Core.Auth;

/// <summary>
/// Sign-in through the sign-in service's hosted page (the browser path beside <see cref="EmailPasswordAuth"/>):
/// the service it signs in with and the session a completed sign-in is handed to.
/// </summary>
public sealed class HostedUiSignIn
{
    private readonly CognitoConfig config;
    private readonly AuthSession session;

    /// <param name="config">The sign-in service.</param>
    /// <param name="session">Where a completed sign-in goes.</param>
    public HostedUiSignIn(CognitoConfig config, AuthSession session)
    {
        this.config = config;
        this.session = session;
    }
}
