/*
 * Runs the slides MCP server inside the test process and reaches it through StdioMcpTransport,
 * with InProcessSlides wiring it up on pipes in place of a child's standard streams. The transport
 * lists the tools and calls them as JSON objects. The deck the server edits is read back through
 * the launcher. A second test uses SlidesMcpTools with no server behind it and checks the failure
 * sentence and the log line.
 */
using System.IO.Pipelines;
using System.Text.Json.Nodes;
using Cortex.App.Composition;
using Cortex.Core.Features.Mcp;
using Cortex.Windows.Slides;
using ModelContextProtocol.Server;

namespace Cortex.Tests.Composition;

public sealed class SlidesMcpToolsTests
{
    [Fact]
    public async Task The_transport_lists_the_slides_servers_tools_and_calls_one()
    {
        var launcher = new InProcessSlides();
        // The launch is only passed through; InProcessSlides ignores its command and arguments.
        using var transport = new StdioMcpTransport(Launch(), launcher, _ => { }, TimeSpan.FromSeconds(20), null);
        using var stop = new CancellationTokenSource(TimeSpan.FromSeconds(30));

        var tools = await transport.DiscoverAsync(stop.Token);
        var add = tools.OfType<JsonObject>().Single(tool => tool["name"]!.GetValue<string>() == "add_slide");
        // The tool object from the list is passed back in. The result's structuredContent carries
        // the whole deck after the change.
        var added = await transport.CallAsync(add, new JsonObject { ["title"] = "Plan", ["bullets"] = new JsonArray("Ship", "Rest") }, stop.Token);
        // An unknown tool name comes back as a result with isError true, not as a thrown
        // exception.
        var wrong = await transport.CallAsync(new JsonObject { ["name"] = "shuffle" }, new JsonObject(), stop.Token);

        Assert.Equal(["read_deck", "add_slide", "edit_slide", "delete_slide", "go_to_slide"],
            tools.Select(tool => tool!["name"]!.GetValue<string>()));
        var slide = added["structuredContent"]!["deck"]!["slides"]![0]!;
        Assert.Equal("Plan", slide["title"]!.GetValue<string>());
        Assert.Equal("Rest", slide["bullets"]![1]!.GetValue<string>());
        Assert.True(wrong["isError"]!.GetValue<bool>());
        // The server was built over the launcher's PaperDeck, so the added slide shows up there.
        Assert.Equal(["Plan"], launcher.Deck.Titles);
    }

    [Fact]
    public async Task A_slides_server_that_does_not_answer_is_said_in_a_sentence()
    {
        // Under the test host the app's own path is not Cortex, so `--slides-mcp` serves nothing.
        var log = new List<string>();
        var tools = new SlidesMcpTools(line => { lock (log) log.Add(line); });

        var call = await tools.CallAsync("read_deck", new JsonObject(), CancellationToken.None);

        Assert.False(call.Ok);
        Assert.Equal("The slides server didn't answer.", call.Problem);
        Assert.Null(call.Deck);
        lock (log) Assert.Contains("[slides] server outcome=failed error=LocalMcpException", log);
    }

    private static LocalMcpLaunch Launch() => new("cortex-slides", "cortex", ["--slides-mcp"], ".", new Dictionary<string, string>(),
        LocalMcpSandbox.Unsandboxed, Path.GetTempPath(), [], []);

    /// <summary>Starts the slides server in this process, on pipes instead of a child's standard streams.</summary>
    private sealed class InProcessSlides : ILocalMcpLauncher
    {
        public PaperDeck Deck { get; } = new();

        public LocalMcpChild Start(LocalMcpLaunch launch, Action<string> log)
        {
            // One pipe carries client-to-server traffic and the other carries server-to-client
            // traffic. The server reads toServer and writes toClient, and the child hands the
            // opposite ends to the transport.
            var toServer = new Pipe();
            var toClient = new Pipe();
            var stop = new CancellationTokenSource();
            _ = new SlidesMcpServer(Deck).RunAsync(
                new StreamServerTransport(toServer.Reader.AsStream(), toClient.Writer.AsStream(), SlidesMcpServer.Name), stop.Token);
            // Stopping cancels the server and completes the client-bound writer, so a pending read
            // on the client side ends instead of waiting.
            return new LocalMcpChild(toServer.Writer.AsStream(), toClient.Reader.AsStream(), () =>
            {
                stop.Cancel();
                toClient.Writer.Complete();
            });
        }
    }
}
