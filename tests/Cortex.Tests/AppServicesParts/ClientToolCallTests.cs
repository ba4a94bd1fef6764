using Cortex.Core.Features.Privacy;
using Cortex.Core.Voice;
using Cortex.Stubs.Assistant;

namespace Cortex.Tests.AppServicesParts;

public sealed class ClientToolCallTests : IDisposable
{
    readonly string folder = Directory.CreateTempSubdirectory("cortex-tools-").FullName;

    public void Dispose() => Directory.Delete(folder, recursive: true);

    /// <summary>
    /// The agent calls a client tool on a live call, as AppServices.CreateEngine joins the tools to the call: the
    /// tool runs here over the call history and its answer goes back as a tool_result; with transcripts off nothing
    /// is recalled.
    /// </summary>
    [Fact]
    public async Task A_tool_call_from_the_agent_is_run_here_and_answered_on_the_call()
    {
        await using var server = new AssistantServer();
        await using var services = ProgramServices.Build(ProgramServices.SettingsAt(folder, server.Base, server.Agent, server.Cognito),
            microphone: new SilentAudioDevice());
        // An earlier call, which the service keeps in the history once its line closes.
        await using (var earlier = await LiveAsync(services))
        {
            earlier.SendText("Move my dentist appointment to Friday");
            await Wait.Until(() => server.Types.Contains("text_input"), "the typed words");
            await earlier.StopAsync();
        }
        await Wait.Until(async () =>
        {
            await services.Features.Calls.FetchFromServerAsync();
            return services.Features.Calls.Published.Count == 1;
        }, "the kept call");
        await using var engine = await LiveAsync(services);

        await server.SendAsync(new { type = "function_call", id = "t1", name = "recall_local_conversations", arguments = new { query = "dentist" } });
        await Wait.Until(() => server.Types.Contains("tool_result"), "the tool's answer");
        var answer = server.Last("tool_result");
        Assert.Equal("t1", answer.GetProperty("id").GetString());
        var found = Assert.Single(answer.GetProperty("result").GetProperty("conversations").EnumerateArray());
        Assert.Contains("user: Move my dentist appointment to Friday", found.GetProperty("lines").EnumerateArray().Select(line => line.GetString()));

        services.Features.UserSettings.Set(PrivacyStore.SaveTranscriptsKey, "false");
        await server.SendAsync(new { type = "function_call", id = "t2", name = "recall_local_conversations", arguments = "{}" });
        await Wait.Until(() => server.Types.Count(type => type == "tool_result") == 2, "the second answer");
        Assert.True(server.Last("tool_result").GetProperty("result").TryGetProperty("error", out _));
    }

    static async Task<CallEngine> LiveAsync(Cortex.App.Composition.AppServices services)
    {
        var engine = services.CreateEngine();
        await engine.StartAsync();
        await Wait.Until(() => engine.State.Listening, "a live call");
        return engine;
    }
}
