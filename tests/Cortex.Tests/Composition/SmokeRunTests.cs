/*
 * Checks start-up paths outside a live call: a smoke run against a port nothing listens on, saved
 * settings holding a bad server address, and sign-in with a token renewal against AssistantServer.
 * At builds an AppConfig from saved keys in the same way loaded settings are read.
 * MemoryTokenStore keeps the token text in a field.
 */
using Cortex.App.Composition;
using Cortex.Core.Auth;
using Cortex.Core.Config;
using Cortex.Core.Net;
using Cortex.Core.Voice;
using Cortex.Stubs.Assistant;

namespace Cortex.Tests.Composition;

public sealed class SmokeRunTests
{
    [Fact]
    public async Task With_no_server_the_smoke_run_exits_2_and_says_why()
    {
        // Nothing listens on the free port, so every connection is refused quickly.
        var nowhere = new Uri($"http://127.0.0.1:{Loopback.FreePort()}/");
        var output = new StringWriter();

        // The writer is synchronized because the run may write from several threads. Exit code 2
        // is the result for a call that never went live.
        var code = await SmokeRun.RunAsync("hello", At(nowhere, new Uri($"ws://{nowhere.Authority}/agent"), nowhere), TextWriter.Synchronized(output));

        Assert.Equal(2, code);
        Assert.Contains("[smoke] the call never went live (Ended: Couldn't start the call: the voice service didn't answer.)", output.ToString());
    }

    [Fact]
    public void A_saved_server_that_is_not_an_address_is_ignored_with_its_reason()
    {
        // The bad value is reported through the out parameter, and the config still ends up with
        // an absolute API URL.
        var config = AppConfig.LoadWithSaved(new Dictionary<string, string?> { [AppConfig.ApiBaseUrlKey] = "not an address" }, out var ignored);

        Assert.NotNull(ignored);
        Assert.Contains(AppConfig.ApiBaseUrlKey, ignored.Message);
        Assert.True(config.ApiBaseUrl.IsAbsoluteUri);
    }

    [Fact]
    public async Task A_signed_in_person_mints_their_own_session_with_a_renewed_token()
    {
        // Access tokens live one minute here.
        await using var server = new AssistantServer { AccessTokenLifetime = TimeSpan.FromMinutes(1) };
        using var http = new HttpClient();
        var idp = new CognitoIdpClient(new CognitoConfig(server.Cognito, "cortex-desktop"), http);
        var store = new MemoryTokenStore();
        var refresher = new TokenRefresher(store, idp);

        var signedIn = await idp.SignInAsync(AssistantServer.DefaultUser, AssistantServer.DefaultPassword);
        store.Save(signedIn.Serialize());
        // A minute left is inside the renewal margin, so the token is renewed and saved back.
        var token = await refresher.AccessTokenAsync();
        var session = await new SessionMinter(new ApiClient(http, server.Base, refresher), refresher).MintAsync("call", default);

        // The renewed access token differs from the signed-in one and is saved back, while the
        // refresh token is kept unchanged.
        Assert.NotEqual(signedIn.AccessToken, token);
        var saved = CognitoTokens.Parse(store.Load()!)!;
        Assert.NotEqual(signedIn.AccessToken, saved.AccessToken);
        Assert.Equal(signedIn.RefreshToken, saved.RefreshToken);
        // A session minted with the person's token is not a guest session.
        Assert.False(session.Guest);
    }

    private static AppConfig At(Uri api, Uri agent, Uri cognito) =>
        AppConfig.LoadWithSaved(new Dictionary<string, string?>
        {
            [AppConfig.ApiBaseUrlKey] = api.ToString(),
            [AppConfig.VoiceAgentWsUrlKey] = agent.ToString(),
            [AppConfig.CognitoUrlKey] = cognito.ToString(),
        }, out _);

    /// <summary>The token file, kept in memory instead of on disk.</summary>
    internal sealed class MemoryTokenStore : ITokenStore
    {
        private string? tokens;

        public string? Load() => tokens;

        public void Save(string tokens) => this.tokens = tokens;

        public void Clear() => tokens = null;
    }
}
