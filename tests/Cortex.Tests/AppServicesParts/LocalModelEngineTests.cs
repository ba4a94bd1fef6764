/*
 * Tests the local model server wrapper and the engine that falls back between two of them, using a
 * fake launcher in place of a real llama server process. The first test checks that Prepare starts
 * the server before any request and that the later request reuses that single start. The second
 * checks that when the preferred server dies during loading, the answer comes from the fallback,
 * is marked as not preferred, and the switch is logged.
 */
using System.Text.Json.Nodes;
using Cortex.Core.Desktop.Offline;

namespace Cortex.Tests.AppServicesParts;

public sealed class LocalModelEngineTests
{
    /// <summary>
    /// The model id given here, "qwen", is what ModelId reports once the server runs.
    /// </summary>
    static readonly LlamaFiles Files = new("llama-server", "model.gguf", "qwen", 4096);

    static JsonObject Asked() => new() { ["messages"] = new JsonArray(new JsonObject { ["role"] = "user", ["content"] = "hi" }) };

    [Fact]
    public async Task Prepare_loads_the_server_ahead_of_the_first_request()
    {
        var launcher = new FakeLlama("Hello.");
        await using var server = new LlamaServer(() => Files, launcher);
        Assert.False(server.IsRunning);

        // The test polls IsRunning after Prepare rather than awaiting it.
        server.Prepare();
        await Wait.Until(() => server.IsRunning);

        Assert.False(server.IsStarting);
        Assert.Equal("qwen", server.ModelId);
        Assert.Equal("Hello.", await server.CompleteAsync(Asked(), default));
        // One start only: the request reused the server that Prepare loaded.
        Assert.Equal(1, launcher.Starts);
    }

    [Fact]
    public async Task A_failed_preferred_engine_falls_back_and_says_so()
    {
        // The preferred server dies while loading; the fallback answers.
        await using var preferred = new LlamaServer(() => Files, new FakeLlama("never") { DiesWhileLoading = 1 });
        await using var fallback = new LlamaServer(() => Files, new FakeLlama("From the fallback."));
        var log = new List<string>();
        var engine = new FallbackLocalModelEngine(preferred, fallback, log.Add);

        var answer = await engine.AnswerAsync(Asked(), default);

        Assert.Equal(new LocalModelAnswer("From the fallback.", Preferred: false), answer);
        Assert.Contains(log, line => line.Contains("next=fallback", StringComparison.Ordinal));
    }
}
