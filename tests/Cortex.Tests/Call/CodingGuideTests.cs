/*
 * Tests the coding-mode text and guide built from local MCP server states, and the offline call
 * screen. CodingModeText.Here reads the agents and project from the servers, and CodingGuide.With
 * turns those into the guide's title, abilities and example asks. Where and TitleFor build the
 * caption from the same servers. OfflineCallScreen.For decides what the screen does in each mode
 * when offline.
 */
using Cortex.App.Call;
using Cortex.App.Call.Coding;
using Cortex.App.Modes;
using Cortex.Core.Features.Mcp;
using Cortex.Core.Features.Mcp.Coding;

namespace Cortex.Tests.Call;

public class CodingGuideTests
{
    /// <summary>
    /// Builds a server state from a command, a status and the folders it is granted.
    /// </summary>
    static LocalMcpServerState Server(string command, LocalMcpStatus status, params string[] folders) =>
        new(new LocalMcpServerConfig(command, folders), status);

    [Fact]
    public void The_guide_names_the_agent_running_in_the_one_granted_folder()
    {
        // Only the claude server counts as a running agent. The codex server is stopped, and the
        // running npx server names no agent, so the project comes from /src/web/, and the trailing
        // slash still yields web.
        LocalMcpServerState[] servers =
        [
            Server("/usr/local/bin/claude", LocalMcpStatus.Running, "/src/web/"),
            Server("codex", LocalMcpStatus.Stopped, "/src/api"),
            Server("npx", LocalMcpStatus.Running, "/src/docs"),
        ];

        var (agents, project) = CodingModeText.Here(servers);
        var guide = CodingGuide.With(agents, project);

        Assert.Equal([LocalMcpProjectAgent.ClaudeCode], agents);
        Assert.Equal("web", project);
        Assert.Equal("What Claude Code does here", guide.Title);
        Assert.Equal("Reads and edits the code in the web project", guide.Does[0]);
        Assert.Equal("“Commit this and open a pull request.”", guide.Asks[2]);
        // Where joins the agent and the project with " · ", and TitleFor puts "Coding mode · " in
        // front.
        Assert.Equal("Claude Code · web", CodingModeText.Where(servers, null));
        Assert.Equal("Coding mode · Claude Code · web", CodingModeText.TitleFor(CodingModeText.Where(servers, null)));
    }

    [Fact]
    public void Without_a_running_agent_there_is_no_guide_and_two_folders_name_no_project()
    {
        // With only a stopped agent there are no agents, so With returns no guide.
        Assert.Null(CodingGuide.With(CodingModeText.Here([Server("codex", LocalMcpStatus.Stopped, "/src/api")]).Agents, null));

        // Two running servers granted different folders leave the project null, even though the
        // two commands differ only in case and extension.
        var (agents, project) = CodingModeText.Here(
        [
            Server("codex.exe", LocalMcpStatus.Running, "/src/api"),
            Server("Codex", LocalMcpStatus.Running, "/src/web"),
        ]);
        var guide = CodingGuide.With(agents, project);
        Assert.Null(project);
        // With no project, the guide speaks of your project folders, and Limit is empty.
        Assert.Equal("Takes tasks in the code in your project folders", guide.Does[0]);
        Assert.Equal("", guide.Limit);
    }

    [Fact]
    public void Offline_coding_listens_only_once_its_model_is_ready()
    {
        var ready = OfflineCallScreen.For(CortexMode.Coding, OfflineCodingState.Ready);
        var needsModel = OfflineCallScreen.For(CortexMode.Coding, OfflineCodingState.NeedsModel);
        // Called without a coding state, the screen shows CodingLine.
        var offline = OfflineCallScreen.For(CortexMode.Coding);

        Assert.True(ready.Listens);
        Assert.False(needsModel.Listens);
        Assert.True(needsModel.OffersModelDownload);
        Assert.Equal(OfflineCallScreen.CodingLine, offline.Line);
        // Offline, Translate gives a screen in Talk mode.
        Assert.Equal(CortexMode.Talk, OfflineCallScreen.For(CortexMode.Translate).Mode);

        var guide = CodingGuide.OnThisPc;
        Assert.Equal("2D arcade games: breakout", guide.Does[0]);
        Assert.StartsWith("“Make", guide.Asks[0]);
        // Comparing against a copy with a fresh Does list still passes, so guide equality goes by
        // the list's items and not by the list reference.
        Assert.Equal(guide, CodingGuide.OnThisPc with { Does = [.. guide.Does] });
    }
}
