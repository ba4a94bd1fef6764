/*
 * Runs SignInViewModel against AssistantServer's sign-in endpoint over real HTTP, with tokens kept
 * in memory. A wrong password must leave the auth session signed out and show the server's refusal
 * text. The right password must clear the error and sign in as the server's default user.
 */
using Cortex.App.ViewModels;
using Cortex.Core.Auth;
using Cortex.Core.Config;
using Cortex.Stubs.Assistant;
using Cortex.Tests.Composition;

namespace Cortex.Tests.Shell;

/// <summary>The sign-in door over the sign-in service and the auth session, as App builds it.</summary>
public sealed class SignInTests
{
    [Fact]
    public async Task The_right_password_signs_in_and_a_wrong_one_shows_the_refusal_and_stays_signed_out()
    {
        await using var server = new AssistantServer();
        using var http = new HttpClient();
        var auth = new AuthSession(new SmokeRunTests.MemoryTokenStore());
        var door = new SignInViewModel(new EmailPasswordAuth(new CognitoIdpClient(new CognitoConfig(server.Cognito, "cortex-desktop"), http)), auth);

        door.Email = AssistantServer.DefaultUser;
        door.Password = "not it";
        await door.SignInAsync();

        // The expected error is the server's own refusal message, not a text of the view model's.
        Assert.Equal("Incorrect username or password.", door.Error);
        Assert.IsType<AuthState.SignedOut>(auth.State);

        door.Password = AssistantServer.DefaultPassword;
        await door.SignInAsync();

        Assert.False(door.HasError);
        Assert.Equal(AssistantServer.DefaultUser, Assert.IsType<AuthState.SignedIn>(auth.State).Claims.Email);
    }
}
