/*
 * Checks the AI tools view model against a settings store and a stub agent check: the offline
 * speech switch writes the setting LocalVoiceAgent reads, an invalid agent URL blocks testing, and
 * a failed check becomes a status line.
 */
using Cortex.App.Pages.Personalize.AITools;
using Cortex.Core.Features.Privacy;
using Cortex.Core.Voice;

namespace Cortex.Tests.Personalize;

public class AIToolsTests
{
    [Fact]
    public void The_offline_speech_switch_is_the_setting_calls_read_and_a_failed_agent_test_says_so()
    {
        var settings = new InMemoryUserSettings();
        Uri? asked = null;
        // The stub records the URL it is asked to test and always answers NoListener, so the test
        // can see which address is used when the field is blank.
        var tools = new AIToolsViewModel([], null, null, settings, (url, _) =>
        {
            asked = url;
            return Task.FromResult(new LocalAgentCheckResult(LocalAgentVerdict.NoListener, "nothing listens at 127.0.0.1:8320"));
        });

        tools.OfflineSpeechEnabled = true;
        Assert.True(LocalVoiceAgent.IsOn(settings));
        Assert.Equal(CallAIConfiguration.DefaultAgentUrl, LocalVoiceAgent.ServerFor(settings, new Uri("wss://cloud.example/agent")));

        tools.LocalAgentUrl = "http://not-a-socket";
        Assert.True(tools.HasLocalAgentUrlError);
        Assert.False(tools.CanTestLocalAgent);
        // Clearing the field makes the test fall back to the default agent URL.
        tools.LocalAgentUrl = "";

        tools.TestLocalAgentCommand.Execute(null);

        Assert.Equal(CallAIConfiguration.DefaultAgentUrl, asked);
        Assert.True(tools.LocalAgentCheckFailed);
        Assert.Equal("Not ready: nothing listens at 127.0.0.1:8320", tools.LocalAgentCheckStatus);
    }
}
