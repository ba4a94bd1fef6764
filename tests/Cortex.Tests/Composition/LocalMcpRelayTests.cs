using System.Text.Json.Nodes;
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

        var refused = relay.CallAsync("read_deck", new JsonObject(), stop.Token);
        store.Decide(Assert.Single(store.Jobs).Id, approve: false);
        var allowed = relay.CallAsync("read_deck", new JsonObject(), stop.Token);
        await Task.Delay(200);
        Assert.False(allowed.IsCompleted);
        store.Decide(store.Jobs.Single(job => job.Status == "pending").Id, approve: true);

        Assert.Equal("The person did not allow this action.", (await refused)["content"]![0]!["text"]!.GetValue<string>());
        var result = await allowed;
        Assert.NotEqual("The person did not allow this action.", result["content"]?[0]?["text"]?.GetValue<string>());
        Assert.Equal("read_deck", store.Jobs[1].Tool);
        Assert.Equal("approved", store.Jobs[1].Status);
    }

    private bool Logged(string end)
    {
        lock (log) return log.Any(line => line.EndsWith(end, StringComparison.Ordinal));
    }

    public void Dispose() => relay.Dispose();
}
