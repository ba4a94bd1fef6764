using Cortex.App.Pages.Personalize.Mcp;
using Cortex.Core.Desktop.Relay;
using Cortex.Core.Features.Mcp;
using Cortex.Core.Features.Privacy;
using Cortex.Tests.Head;

namespace Cortex.Tests.Composition;

/// <summary>Local MCP servers through the relay, with the built head's `--slides-mcp` as the server.</summary>
public sealed class LocalMcpRelayTests : IDisposable
{
    private readonly LocalMcpStore store = new();
    private readonly List<string> log = [];
    private readonly LocalMcpRelay relay;

    public LocalMcpRelayTests() =>
        relay = new LocalMcpRelay(store, new InMemoryUserSettings(), Directory.CreateTempSubdirectory("cortex-mcp-").FullName,
            line => { lock (log) log.Add(line); });

    [Fact]
    public async Task A_server_allowed_through_the_form_starts_lists_its_tools_shows_running_and_stops()
    {
        var local = new LocalMcpViewModel(store, relay);
        local.AddCommandCommand.Execute(null);
        local.Presets.Single(row => row.Preset.Id == "custom").ChooseCommand.Execute(null);
        local.Command = "dotnet";
        local.Arguments = HeadProcessTests.HeadDll() + "\n--slides-mcp";
        local.FullAccess = true;
        local.ReviewCommand.Execute(null);
        Assert.True(local.IsConsenting);
        Assert.EndsWith("Cortex.dll --slides-mcp", local.ConsentLine);

        await local.AllowAsync();

        Assert.Null(local.Problem);
        Assert.False(local.IsAdding);
        Assert.True(Assert.Single(local.Servers).IsRunning);
        Assert.Contains("add_slide", relay.ToolNames);
        Assert.Equal(local.ConsentLine, Assert.Single(relay.Allowed).Command);

        Assert.Single(local.Servers).StartOrStopCommand.Execute(null);

        Assert.False(Assert.Single(local.Servers).IsRunning);
        Assert.Empty(relay.ToolNames);
        for (var waited = 0; waited < 100 && !Logged("ended"); waited++) await Task.Delay(100);
        Assert.True(Logged("ended"));
    }

    [Fact]
    public async Task A_local_tool_call_waits_for_the_persons_answer_and_runs_once_allowed()
    {
        using var stop = new CancellationTokenSource(TimeSpan.FromSeconds(90));
        await relay.AllowAsync(new LocalMcpServerConfig(
            LocalMcpServerConfig.Line("dotnet", [HeadProcessTests.HeadDll(), "--slides-mcp"]), [], LocalMcpSandbox.Unsandboxed), null, stop.Token);

        var readDeck = new LocalMcpServerTool("read_deck", relay);

        var refused = readDeck.ExecuteAsync("{}", stop.Token);
        store.Decide(Assert.Single(store.Jobs).Id, approve: false);
        var allowed = readDeck.ExecuteAsync("{}", stop.Token);
        await Task.Delay(200);
        Assert.False(allowed.IsCompleted);
        store.Decide(store.Jobs.Single(job => job.Status == "pending").Id, approve: true);

        Assert.Contains("The person did not allow this action.", await refused);
        Assert.DoesNotContain("did not allow", await allowed);
        Assert.Contains("\"content\"", await allowed);
        Assert.Equal(["denied", "approved"], store.Jobs.Select(job => job.Status));
        Assert.Equal("read_deck", store.Jobs[1].Tool);
    }

    [Fact]
    public async Task A_coding_session_reports_its_agents_plan_and_stopping_it_ends_the_agent()
    {
        // The stand-in agent is a shell script: an MCP server (the head's slides server) that runs a session on "-p".
        if (OperatingSystem.IsWindows()) return;
        var claude = Path.Combine(Directory.CreateTempSubdirectory("cortex-agent-").FullName, "claude");
        File.WriteAllText(claude, $$$"""
            #!/bin/sh
            if [ "$1" = "-p" ]; then
              echo $$ > "$0.pid"
              echo '{"type":"assistant","message":{"content":[{"type":"tool_use","id":"p1","name":"TodoWrite","input":{"todos":[{"content":"Add the toggle","status":"in_progress"}]}}]}}'
              exec sleep 60
            fi
            exec dotnet "{{{HeadProcessTests.HeadDll()}}}" --slides-mcp
            """);
        File.SetUnixFileMode(claude, UnixFileMode.UserRead | UnixFileMode.UserWrite | UnixFileMode.UserExecute);
        var project = Directory.CreateTempSubdirectory("web-").FullName;
        await relay.AllowAsync(new LocalMcpServerConfig(claude + " mcp serve", [project], LocalMcpSandbox.Unsandboxed), null, CancellationToken.None);

        var session = relay.StartCoding("Add a dark mode toggle", Path.GetFileName(project))!;
        for (var waited = 0; waited < 100 && session.Trace.Todos.Count == 0; waited++) await Task.Delay(100);

        Assert.Equal(["claude_code"], store.CodingAgentMarkers);
        Assert.Same(session, store.LatestSession(session.StartedAt));
        Assert.Equal(project, session.Folder);
        Assert.Equal("Add the toggle", Assert.Single(session.Trace.Todos).Content);
        var agent = $"/proc/{File.ReadAllText(claude + ".pid").Trim()}";
        Assert.True(Directory.Exists(agent));

        store.StopSession(session.Id);

        for (var waited = 0; waited < 100 && Directory.Exists(agent); waited++) await Task.Delay(100);
        Assert.False(Directory.Exists(agent));
        Assert.Empty(store.Sessions);
    }

    private bool Logged(string end)
    {
        lock (log) return log.Any(line => line.EndsWith(end, StringComparison.Ordinal));
    }

    public void Dispose() => relay.Dispose();
}
