using System.IO;
using System.Linq;
using System.Collections.Generic;
using Cortex.Core.Desktop.Offline.Coding;
using Cortex.Core.Features.Mcp;
using Cortex.Core.Features.Mcp.Coding;
using Cortex.Core.Voice;
using static Cortex.App.Modes.ModesText;

namespace Cortex.App.Call;

/// <summary>
/// The words the call window shows while coding mode is on.
/// </summary>
public static class CodingModeText
{
    public const string On = "Coding mode on";
    public const string Title = "Coding mode";
    public const string SayWhatToBuild = "Say what to build";
    public const string TurnOff = "Turn off";
    public const string TurnOffA11y = "Turn off coding mode";
    public const string TurningOff = "Turning off…";
    public const string TurningOffA11y = "Turning off coding mode";
    public const string TurnOffFailed = "Couldn't turn off coding mode. Say \"coding mode off\".";

    /// <summary>
    /// Groups, because four lines at one weight read as a wall. "Try saying" is
    /// how the mode starts, "Then say" is what carries on, and the third is
    /// what can be said while the mode works.
    /// </summary>
    public const string TrySaying = "Try saying";
    public const string ThenSay = "Then say";
    public const string WhileItWorks = "While it works, say";
    public const string OnThisPcTitle = "What Coding makes on this PC";

    /// <summary>
    /// Which agents run and in which folder, joined by a dot. The session's own
    /// folder wins over the granted one. Null when there is neither.
    /// </summary>
    public static string Where(IReadOnlyList<LocalMcpServerState> servers, CodingSession session)
    {
        // Project is null unless exactly one granted folder runs an agent.
        var (agents, project) = Here(servers);
        // A session with no folder name falls back to the granted folder.
        var folder = session?.FolderName ?? project;
        var place = new[]
        {
            agents is { Count: > 0 } ? string.Join(" and ", agents.Select(LocalMcpProjectAgents.Name)) : null,
            folder,
        }.Where(part => !string.IsNullOrWhiteSpace(part)).ToArray();
        // Blank parts are dropped, so an agent alone or a folder alone shows without a dot. Two
        // agents and folder "app" read "<first> and <second> · app".
        return place.Length == 0 ? null : string.Join(" · ", place);
    }

    /// <summary>
    /// Which agents run in this machine's granted folders, and the folder's own
    /// name when there is exactly one such folder.
    /// </summary>
    public static (IReadOnlyList<LocalMcpProjectAgent> Agents, string Project) Here(
        IReadOnlyList<LocalMcpServerState> servers)
    {
        // Only running servers that were granted at least one folder count.
        var configs = servers.Where(s => s.Status == LocalMcpStatus.Running && s.Config.Folders.Length > 0)
            .Select(s => s.Config).ToArray();
        var agents = LocalMcpProjectAgents.All.Where(agent => configs.Any(config => LocalMcpProjectAgents.Runs(agent, config))).ToArray();
        // Folders come only from configs that run some agent. Duplicates are compared ordinally,
        // so two spellings of one path count as two folders, and then no project is named.
        var folders = configs.Where(c => LocalMcpProjectAgents.All.Any(agent => LocalMcpProjectAgents.Runs(agent, c))).SelectMany(c => c.Folders)
            .Distinct(System.StringComparer.Ordinal).ToArray();
        // Trailing separators are trimmed because Path.GetFileName returns "" for a path ending in
        // one. "C:\src\app\" gives "app".
        return (agents, folders.Length == 1 ? Path.GetFileName(folders[0].TrimEnd('/', '\\')) : null);
    }

    /// <summary>The title with where coding runs after its dot.</summary>
    public static string TitleFor(string where) => Title + PlaceSuffix(where);

    /// <summary>
    /// Where coding runs, after the title's dot. Null when there is nowhere to name.
    /// </summary>
    public static string PlaceSuffix(string where) => where is { Length: > 0 } ? " · " + where : null;

    /// <summary>
    /// What one session is doing: its summary, or the prompt to say what to
    /// build when there is none yet.
    /// </summary>
    public static string Detail(CodingSession session)
    {
        var summary = session?.Summary;
        // An empty summary is treated like no summary.
        return summary is { Length: > 0 } ? summary : SayWhatToBuild;
    }

    /// <summary>Set when the off request fails, so a dead toggle says why instead of doing nothing.</summary>
    public static string Notice(CallNotice notice)
        => notice?.Kind == CallNoticeKind.CodingFailed ? TurnOffFailed : null;

    /// <summary>
    /// Built once when the type is first used, from the capability lists as they are at that
    /// moment.
    /// </summary>
    public static readonly string OnThisPcGames = "2D arcade games: " + Listed(CodingCapabilities.GameKinds, "and");
    public static readonly string OnThisPcPage = "Changes to the dashboard page";
    /// <summary>
    /// With Limits ["x", "y", "z"] this reads "No x, y or z."
    /// </summary>
    public static readonly string OnThisPcLimit = "No " + Listed(CodingCapabilities.Limits, "or") + ".";

    /// <summary>One agent's word for itself.</summary>
    public static string AgentTitle(LocalMcpProjectAgent agent) => "What " + LocalMcpProjectAgents.Name(agent) + " does here";

    /// <summary>
    /// The part of the caption that differs per project: the named project, or
    /// the project folders in general when none is known.
    /// </summary>
    public static string InProject(string project) => string.IsNullOrEmpty(project) ? "your project folders" : "the " + project + " project";
    /// <summary>
    /// A null or empty project gives "…in your project folders".
    /// </summary>
    public static string ClaudeCodeEdits(string project) => "Reads and edits the code in " + InProject(project);
    public static string CodexTakes(string project) => "Takes tasks in the code in " + InProject(project);

    /// <summary>
    /// What ClaudeCode runs commands with, and what it will not: git and gh and
    /// nothing else, so it commits and opens a pull request but cannot run the
    /// tests or the build.
    /// </summary>
    public const string ClaudeCodeCommits = "Commits with git and can open a pull request";
    public const string ClaudeCodeLimit = "It runs git and gh but no other commands, so it can't run your tests or builds.";

    /// <summary>
    /// The two agents' starting asks, kept apart: they are not the same work.
    /// </summary>
    public static readonly IReadOnlyList<string> ClaudeCodeAsks = new[]
    {
        "Add a dark mode toggle to the settings page.",
        "Fix the typo in the README.",
        "Commit this and open a pull request.",
    };

    /// <summary>
    /// What can be said to ClaudeCode while it is working.
    /// </summary>
    public static readonly IReadOnlyList<string> ClaudeCodeWhileItWorks = new[]
    {
        "What's it doing?",
        "Show me the plan",
        "Show me the changes",
        "Stop it",
    };

    /// <summary>
    /// Codex's starting asks: task requests in the project's code.
    /// </summary>
    public static readonly IReadOnlyList<string> CodexAsks = new[]
    {
        "Fix the typo in the README.",
        "Add a test for the settings page.",
    };

    /// <summary>
    /// A list in words: the items joined by commas, with <paramref name="last"/>
    /// before the final one.
    /// </summary>
    public static string Listed(IReadOnlyList<string> items, string last)
    {
        // There is no comma before the last word: ["a", "b", "c"] with "and" gives "a, b and c".
        // One item gives that item, and an empty list gives "".
        if (items.Count >= 2)
            return $"{string.Join(", ", items.Take(items.Count - 1))} {last} {items[items.Count - 1]}";
        return string.Concat(items);
    }

    /// <summary>
    /// The phrases quoted and separated by dots. Spaces inside a phrase are
    /// made non-breaking, so a phrase is never wrapped across lines.
    /// </summary>
    public static string Spoken(IReadOnlyList<string> phrases)
        => string.Join("  ·  ", phrases.Select(phrase => Quoted(phrase.Replace(' ', '\u00A0'))));
}
