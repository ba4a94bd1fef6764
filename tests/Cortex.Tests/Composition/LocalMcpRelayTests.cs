/*
 * Runs the local MCP relay end to end with real child processes: the built head started with
 * `--slides-mcp` serves as a stdio server, a generated shell script plays a coding agent, and an
 * HttpListener inside the test answers as an HTTP server. Every test shares one LocalMcpStore, one
 * in-memory settings object and the relay built over them in the constructor. A server must pass
 * through AllowAsync before its tools are listed or called. After that, each tool call waits on a
 * job in the store until Decide answers it, unless the always-allow setting is on.
 */
using System.Net;
using System.Runtime.Versioning;
using System.Text;
using System.Text.Json;
using System.Text.Json.Nodes;
using Cortex.App.Call.Coding;
using Cortex.App.Pages.Personalize.Mcp;
using Cortex.Core.Desktop.Relay;
using Cortex.Core.Features.Mcp;
using Cortex.Core.Features.Privacy;
using Cortex.Tests.CallSession;
using Cortex.Tests.Head;

namespace Cortex.Tests.Composition;

/// <summary>Local MCP servers through the relay, with the built head's `--slides-mcp` as the server.</summary>
public sealed class LocalMcpRelayTests : IDisposable
{
    /// <summary>
    /// The relay and the view models both write to and read from this store, so jobs, servers and
    /// coding sessions started through one side are checked through the other.
    /// </summary>
    private readonly LocalMcpStore store = new();
    private readonly InMemoryUserSettings settings = new();
    /// <summary>
    /// Gathers every line the relay logs. Both the relay's callback and Logged lock the list
    /// itself, because lines can arrive from other threads.
    /// </summary>
    private readonly List<string> log = [];
    private readonly LocalMcpRelay relay;

    /// <summary>
    /// xUnit creates a new instance for each test, so every test gets its own relay, its own temp
    /// working folder and an empty log.
    /// </summary>
    public LocalMcpRelayTests() =>
        relay = new LocalMcpRelay(store, settings, Directory.CreateTempSubdirectory("cortex-mcp-").FullName,
            line => { lock (log) log.Add(line); });

    [Fact]
    public async Task A_server_allowed_through_the_form_starts_lists_its_tools_shows_running_and_stops()
    {
        // The view model follows the form's path: add a command, choose the custom preset, fill in
        // the command and arguments, review, then allow.
        var local = new LocalMcpViewModel(store, relay);
        local.AddCommandCommand.Execute(null);
        local.Presets.Single(row => row.Preset.Id == "custom").ChooseCommand.Execute(null);
        local.Command = "dotnet";
        // Arguments are separated by newlines, so this gives two arguments, the head's dll path
        // and `--slides-mcp`. The consent line joins them with spaces, which is why it ends in
        // "Cortex.dll --slides-mcp".
        local.Arguments = HeadProcessTests.HeadDll() + "\n--slides-mcp";
        local.FullAccess = true;
        // Review only moves the form into consenting and builds the line the person agrees to;
        // nothing runs before AllowAsync.
        local.ReviewCommand.Execute(null);
        Assert.True(local.IsConsenting);
        Assert.EndsWith("Cortex.dll --slides-mcp", local.ConsentLine);

        // Allowing starts the server and lists its tools. Afterwards add_slide is among the
        // relay's tool names, and the allowed list records exactly the command line the person was
        // shown.
        await local.AllowAsync();

        Assert.Null(local.Problem);
        Assert.False(local.IsAdding);
        Assert.True(Assert.Single(local.Servers).IsRunning);
        Assert.Contains("add_slide", relay.ToolNames);
        Assert.Equal(local.ConsentLine, Assert.Single(relay.Allowed).Command);

        // Reopening the server and reviewing again with no edits leaves ConsentChanged null.
        // Changing the allowed folders marks the consent as changed.
        Assert.Single(local.Servers).EditCommand.Execute(null);
        local.ReviewCommand.Execute(null);
        Assert.Null(local.ConsentChanged);
        local.Folders = "/tmp";
        Assert.Equal(LocalMcpText.Changed, local.ConsentChanged);
        local.CloseCommand.Execute(null);

        // The row's toggle stops the running server. Its tools leave the relay at once, but the
        // process ends asynchronously, so the test waits for a log line that ends in "ended".
        Assert.Single(local.Servers).StartOrStopCommand.Execute(null);

        Assert.False(Assert.Single(local.Servers).IsRunning);
        Assert.Empty(relay.ToolNames);
        await Wait.Until(() => Logged("ended"), "the server's end");
    }

    [Fact]
    public async Task A_local_tool_call_waits_for_the_persons_answer_and_runs_once_allowed()
    {
        // Ninety seconds covers dotnet launching the head as well as both pending tool calls.
        using var stop = new CancellationTokenSource(TimeSpan.FromSeconds(90));
        await relay.AllowAsync(new LocalMcpServerConfig(
            LocalMcpServerConfig.Line("dotnet", [HeadProcessTests.HeadDll(), "--slides-mcp"]), [], LocalMcpSandbox.Unsandboxed), null, stop.Token);

        // Wraps one named tool of the relay. Each ExecuteAsync adds a job to the store and does
        // not complete until that job is decided.
        var readDeck = new LocalMcpServerTool("read_deck", relay);

        // This call is started but not awaited. The next line's Assert.Single needs its job to be
        // in the store already when ExecuteAsync hands back its task.
        var refused = readDeck.ExecuteAsync("{}", stop.Token);
        store.Decide(Assert.Single(store.Jobs).Id, approve: false);
        // The second job can appear later, so the test polls for a pending job and checks that the
        // call is still waiting before it approves.
        var allowed = readDeck.ExecuteAsync("{}", stop.Token);
        await Wait.Until(() => store.Jobs.Any(job => job.Status == "pending"), "the second ask");
        Assert.False(allowed.IsCompleted);
        store.Decide(store.Jobs.Single(job => job.Status == "pending").Id, approve: true);

        // A denial comes back as text inside the tool result, not as an exception. The approved
        // call returns the server's JSON with its "content".
        Assert.Contains("The person did not allow this action.", await refused);
        Assert.DoesNotContain("did not allow", await allowed);
        Assert.Contains("\"content\"", await allowed);
        // Decided jobs stay in the store in the order they were asked, each keeping its final
        // status and its tool name.
        Assert.Equal(["denied", "approved"], store.Jobs.Select(job => job.Status));
        Assert.Equal("read_deck", store.Jobs[1].Tool);
    }

    [Fact]
    public async Task A_coding_session_is_kept_for_its_folder_and_stopping_it_ends_the_agent()
    {
        // The agent is a /bin/sh script and the test watches /proc, so it returns early on
        // Windows.
        if (OperatingSystem.IsWindows()) return;
        var claude = Agent("""
              echo $$ > "$0.pid"
              echo '{"type":"assistant","message":{"content":[{"type":"tool_use","id":"p1","name":"TodoWrite","input":{"todos":[{"content":"Add the toggle","status":"in_progress"}]}}]}}'
              exec sleep 60
            """);
        var project = Directory.CreateTempSubdirectory("web-").FullName;
        // The command ends in "mcp serve", so without "-p" the script execs the slides server. The
        // new project folder is the only allowed folder.
        await relay.AllowAsync(new LocalMcpServerConfig(claude + " mcp serve", [project], LocalMcpSandbox.Unsandboxed), null, CancellationToken.None);

        // The folder is named only by its last segment. The session's Folder then holds the full
        // allowed path, as the assertion below checks.
        var session = relay.StartCoding("Add a dark mode toggle", Path.GetFileName(project))!;
        await Wait.Until(() => session.Trace.Todos.Count > 0, "the agent's plan");

        Assert.Equal(["claude_code"], store.CodingAgentMarkers);
        Assert.Same(session, store.LatestSession(session.StartedAt));
        Assert.Equal(project, session.Folder);
        // On Linux /proc/<pid> exists while the process lives; the folder vanishing is how the
        // test sees the agent end.
        var agent = $"/proc/{File.ReadAllText(claude + ".pid").Trim()}";
        Assert.True(Directory.Exists(agent));

        // Stopping through the store must reach the relay and end the agent process, and the
        // session must leave the store's list.
        store.StopSession(session.Id);

        await Wait.Until(() => !Directory.Exists(agent), "the agent's end");
        Assert.Empty(store.Sessions);
    }

    [Fact]
    public async Task A_coding_agents_output_gives_the_calls_panel_its_summary_plan_and_changed_files()
    {
        // The script and the /proc-free checks still need /bin/sh, so the test skips on Windows.
        if (OperatingSystem.IsWindows()) return;
        var claude = Agent("""
              echo '{"type":"assistant","message":{"content":[{"type":"tool_use","id":"p1","name":"TodoWrite","input":{"todos":[{"content":"Add the toggle","status":"completed"},{"content":"Save the choice","status":"in_progress"}]}}]}}'
              echo '{"type":"assistant","message":{"content":[{"type":"tool_use","id":"w1","name":"Write","input":{"file_path":"toggle.ts"}},{"type":"tool_use","id":"e1","name":"Edit","input":{"file_path":"settings.ts"}}]}}'
              echo '{"type":"assistant","message":{"content":[{"type":"text","text":"Saving the choice."}]}}'
              echo '{"type":"result","result":"Added a dark mode toggle."}'
              exit 0
            """);
        var project = Directory.CreateTempSubdirectory("web-").FullName;
        await relay.AllowAsync(new LocalMcpServerConfig(claude + " mcp serve", [project], LocalMcpSandbox.Unsandboxed), null, CancellationToken.None);
        await using var rig = new CallRig();
        // As App joins it, before the call.
        rig.Call.AttachCoding(store);
        var call = await rig.LiveAsync();
        // The server turns coding mode on for the call. The test waits for CodingModeShown before
        // starting the agent, so the panel exists when output arrives.
        await rig.Server.SendAsync(new { type = "coding_mode", on = true, layer = "claude", asks = 1 });
        await CallRig.Until(() => call.CodingModeShown, "coding mode");

        relay.StartCoding("Add a dark mode toggle", null);
        await CallRig.Until(() => call.CodingPanel?.Summary == "Added a dark mode toggle.", "the agent's result");

        var parts = call.CodingPanel!.Parts;
        Assert.Equal([CodingPanelText.Plan, CodingPanelText.Changes], parts.Select(part => part.Heading));
        Assert.Equal(["Add the toggle", "Save the choice"], parts[0].Lines);
        Assert.Equal(["toggle.ts · " + CodingPanelText.NewFile, "settings.ts"], parts[1].Lines);
        Assert.Equal("Added a dark mode toggle.", call.CodingModeDetail);
    }

    [Fact]
    public async Task A_server_url_on_this_computer_is_reached_for_its_tools_and_one_elsewhere_is_refused()
    {
        // FreePort chooses an unused loopback port, so the listener does not clash with other
        // tests.
        var port = Loopback.FreePort();
        using var http = new HttpListener { Prefixes = { $"http://127.0.0.1:{port}/mcp/" } };
        http.Start();
        // A minimal MCP server over HTTP: each POST body is one JSON-RPC message. It answers
        // initialize by echoing the client's protocol version, lists a single echo tool, and on
        // tools/call returns the "text" argument as text content.
        _ = Task.Run(async () =>
        {
            while (http.IsListening && await http.GetContextAsync() is { } context)
            {
                var request = context.Request.HttpMethod == "POST"
                    ? JsonNode.Parse(await new StreamReader(context.Request.InputStream).ReadToEndAsync())!.AsObject()
                    : null;
                JsonNode? result = request?["method"]?.GetValue<string>() switch
                {
                    "initialize" => new JsonObject
                    {
                        ["protocolVersion"] = request!["params"]!["protocolVersion"]!.DeepClone(),
                        ["capabilities"] = new JsonObject { ["tools"] = new JsonObject() },
                        ["serverInfo"] = new JsonObject { ["name"] = "echo", ["version"] = "1" },
                    },
                    "tools/list" => JsonNode.Parse("""{"tools":[{"name":"echo","inputSchema":{"type":"object"}}]}"""),
                    "tools/call" => new JsonObject
                    {
                        ["content"] = new JsonArray(new JsonObject { ["type"] = "text", ["text"] = request!["params"]!["arguments"]!["text"]!.DeepClone() }),
                    },
                    _ => null,
                };
                // A request this server does not know (the client's server/discover first) is refused, as JSON-RPC says.
                var reply = request?["id"] is not { } id ? null
                    : result is not null ? new JsonObject { ["jsonrpc"] = "2.0", ["id"] = id.DeepClone(), ["result"] = result }
                    : new JsonObject { ["jsonrpc"] = "2.0", ["id"] = id.DeepClone(), ["error"] = new JsonObject { ["code"] = -32601, ["message"] = "Method not found" } };
                // A message without an id, such as a notification, gets 202 and no body. A request
                // that is not a POST gets 405. Anything with an id gets 200 and a JSON-RPC reply
                // or error.
                context.Response.StatusCode = reply is null ? (request is null ? 405 : 202) : 200;
                if (reply is not null)
                {
                    context.Response.ContentType = "application/json";
                    await context.Response.OutputStream.WriteAsync(Encoding.UTF8.GetBytes(reply.ToJsonString()));
                }
                context.Response.Close();
            }
        });

        // A URL on loopback is accepted as a server. No sandbox is given for a URL.
        await relay.AllowAsync(new LocalMcpServerConfig($"http://127.0.0.1:{port}/mcp/", []), null, CancellationToken.None);
        // With always-allow on, the tool call runs without asking, which is why the store has no
        // jobs afterwards.
        settings.Set(LocalMcpApproval.AlwaysAllowKey, "true");
        var echoed = await new LocalMcpServerTool("echo", relay).ExecuteAsync("""{"text":"hello"}""", CancellationToken.None);

        Assert.Equal(LocalMcpStatus.Running, Assert.Single(store.Servers).Status);
        Assert.Contains("hello", echoed);
        Assert.Empty(store.Jobs);
        // A URL on another host is refused with LocalMcpException and is not added, so Allowed
        // still holds the one server.
        await Assert.ThrowsAsync<LocalMcpException>(() =>
            relay.AllowAsync(new LocalMcpServerConfig("http://example.com/mcp", []), null, CancellationToken.None));
        Assert.Single(relay.Allowed);
        // Ten configs are written straight into the saved servers setting. With ten saved,
        // AllowAsync refuses an eleventh, so the limit is checked against what settings hold.
        settings.Set(LocalMcpRelay.ServersKey, JsonSerializer.Serialize(Enumerable.Range(0, 10).Select(at => new LocalMcpServerConfig($"server-{at}", [])).ToArray()));
        await Assert.ThrowsAsync<LocalMcpException>(() => relay.AllowAsync(new LocalMcpServerConfig("server-10", []), null, CancellationToken.None));
        http.Stop();
    }

    /// <summary>
    /// Compares each line's ending ordinally, under the same lock the relay's callback takes.
    /// </summary>
    private bool Logged(string end)
    {
        lock (log) return log.Any(line => line.EndsWith(end, StringComparison.Ordinal));
    }

    public void Dispose() => relay.Dispose();

    /// <summary>The stand-in coding agent, a shell script: an MCP server (the head's slides server) that runs
    /// <paramref name="session"/> on "-p".</summary>
    [UnsupportedOSPlatform("windows")]
    static string Agent(string session)
    {
        // Writes an executable sh script into its own temp folder. When the first argument is "-p"
        // it runs the session text; the session either exits or execs, so only without "-p" does
        // it reach the final exec of the head's slides server. The session text is pasted in
        // unquoted, so `$0` in it is the script's own path. The file mode is read, write and
        // execute for the user only.
        var claude = Path.Combine(Directory.CreateTempSubdirectory("cortex-agent-").FullName, "claude");
        File.WriteAllText(claude, $"#!/bin/sh\nif [ \"$1\" = \"-p\" ]; then\n{session}\nfi\nexec dotnet \"{HeadProcessTests.HeadDll()}\" --slides-mcp\n");
        File.SetUnixFileMode(claude, UnixFileMode.UserRead | UnixFileMode.UserWrite | UnixFileMode.UserExecute);
        return claude;
    }
}
