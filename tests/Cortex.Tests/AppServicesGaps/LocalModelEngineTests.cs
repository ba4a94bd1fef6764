using System.Net;
using System.Text;
using System.Text.Json.Nodes;
using Cortex.Core.Desktop.Offline;

namespace Cortex.Tests.AppServicesGaps;

public sealed class LocalModelEngineTests
{
    static readonly LlamaFiles Files = new("llama-server", "model.gguf", "qwen", 4096);

    static JsonObject Asked() => new() { ["messages"] = new JsonArray(new JsonObject { ["role"] = "user", ["content"] = "hi" }) };

    [Fact]
    public async Task Prepare_loads_the_server_ahead_of_the_first_request()
    {
        var launcher = new FakeLlama("Hello.");
        await using var server = new LlamaServer(() => Files, launcher);
        Assert.False(server.IsRunning);

        server.Prepare();
        var deadline = DateTime.UtcNow.AddSeconds(10);
        while (!server.IsRunning && DateTime.UtcNow < deadline)
            await Task.Delay(20);

        Assert.True(server.IsRunning);
        Assert.False(server.IsStarting);
        Assert.Equal("qwen", server.ModelId);
        Assert.Equal("Hello.", await server.CompleteAsync(Asked(), default));
        Assert.Equal(1, launcher.Starts);
    }

    [Fact]
    public async Task A_failed_preferred_engine_falls_back_and_says_so()
    {
        // The preferred server dies while loading; the fallback answers.
        await using var preferred = new LlamaServer(() => Files, new FakeLlama("never", dead: true));
        await using var fallback = new LlamaServer(() => Files, new FakeLlama("From the fallback."));
        var log = new List<string>();
        var engine = new FallbackLocalModelEngine(preferred, fallback, log.Add);

        var answer = await engine.AnswerAsync(Asked(), default);

        Assert.Equal(new LocalModelAnswer("From the fallback.", Preferred: false), answer);
        Assert.Contains(log, line => line.Contains("next=fallback", StringComparison.Ordinal));
        // One copy follows its condition to the engine it names.
        Assert.Equal("qwen", new OneCopyModelEngine(preferred, fallback, () => true).ModelId);
        Assert.Null(new OneCopyModelEngine(preferred, fallback, () => false).ModelId);
    }

    /// <summary>llama.cpp's server, an outside program, stood in by an HTTP listener on the port it is given.</summary>
    sealed class FakeLlama(string answer, bool dead = false) : ILlamaLauncher
    {
        public int Starts { get; private set; }

        public ILlamaProcess Start(LlamaFiles files, int port)
        {
            Starts++;
            return new Running(port, answer, dead);
        }
    }

    sealed class Running : ILlamaProcess
    {
        readonly HttpListener listener = new();
        readonly bool dead;

        public Running(int port, string answer, bool dead)
        {
            Id = port;
            this.dead = dead;
            if (dead)
                return;
            listener.Prefixes.Add($"http://127.0.0.1:{port}/");
            listener.Start();
            _ = Task.Run(async () =>
            {
                while (listener.IsListening)
                {
                    HttpListenerContext context;
                    try { context = await listener.GetContextAsync(); }
                    catch (Exception) { return; }
                    var reply = context.Request.Url!.AbsolutePath == "/health"
                        ? "{\"status\":\"ok\"}"
                        : new JsonObject { ["choices"] = new JsonArray(new JsonObject { ["message"] = new JsonObject { ["content"] = answer } }) }.ToJsonString();
                    var bytes = Encoding.UTF8.GetBytes(reply);
                    context.Response.ContentType = "application/json";
                    await context.Response.OutputStream.WriteAsync(bytes);
                    context.Response.Close();
                }
            });
        }

        public int Id { get; }
        public bool HasExited => dead || !listener.IsListening;
        public void Dispose() => listener.Close();
    }
}
