using Cortex.App.Modes;
using Cortex.Core.Desktop.Offline.Coding;
using Cortex.Core.Features.Mcp;
using Cortex.Core.Features.Mcp.Coding;

namespace Cortex.App.Call.Coding;

/// <summary>What the guide dialog says: the engines, and what each does.</summary>
public sealed record CodingGuide(
    string Title,
    IReadOnlyList<string> Does,
    IReadOnlyList<string> Asks,
    string NextLabel,
    string Next,
    string Limit)
{
    public string AsksLabel => "Try saying";

    /// <summary>The guide for what is actually configured. Null when no
    /// supported engine is — the desktop offers "Set up a coding agent" then.</summary>
    public static CodingGuide? With(
        IReadOnlyList<LocalMcpProjectAgent> agents,
        string? project)
    {
        // Null unless Claude Code or Codex is listed. Their order in the list does not matter.
        if (!agents.Contains(LocalMcpProjectAgent.ClaudeCode) && !agents.Contains(LocalMcpProjectAgent.Codex))
            return null;

        // When both engines are listed, the Claude Code guide wins. Codex is described only when
        // Claude Code is absent.
        if (agents.Contains(LocalMcpProjectAgent.ClaudeCode))
            return new CodingGuide(
                CodingModeText.AgentTitle(LocalMcpProjectAgent.ClaudeCode),
                [CodingModeText.ClaudeCodeEdits(project),
                    "Commits with git and can open a pull request"],
                Quoted(CodingModeText.ClaudeCodeAsks),
                "While it works, say", CodingModeText.Spoken(CodingModeText.ClaudeCodeWhileItWorks),
                "It runs git and gh but no other commands, so it can't run your tests or builds.");

        // The Codex guide has empty strings, not null, for its next label, next line and limit.
        return new CodingGuide(
            CodingModeText.AgentTitle(LocalMcpProjectAgent.Codex),
            [CodingModeText.CodexTakes(project)],
            Quoted(CodingModeText.CodexAsks),
            "", "", "");
    }

    /// <summary>
    /// Each ask is quoted and copied into a new array, so the guide keeps no reference to the
    /// caller's list.
    /// </summary>
    private static string[] Quoted(IReadOnlyList<string> asks) => [.. asks.Select(ModesText.Quoted)];

    /// <summary>Two guides are equal when they say the same things, list
    /// by list.</summary>
    public bool Equals(CodingGuide? other) =>
        other is not null
        && Title == other.Title
        && Does.SequenceEqual(other.Does)
        && Asks.SequenceEqual(other.Asks)
        && NextLabel == other.NextLabel
        && Next == other.Next
        && Limit == other.Limit;

    /// <summary>
    /// The hash uses list counts rather than contents. Guides that are equal list by list always
    /// have equal counts, so this stays consistent with Equals.
    /// </summary>
    public override int GetHashCode() => HashCode.Combine(Title, Does.Count, Asks.Count, Next, Limit);

    /// <summary>The guide for the engine that runs on this PC.</summary>
    public static readonly CodingGuide OnThisPc = new(
        "What Coding makes on this PC",
        [CodingModeText.OnThisPcGames, CodingModeText.OnThisPcPage],
        Quoted(CodingCapabilities.Asks),
        "Then say", CodingModeText.Spoken(CodingCapabilities.Changes),
        CodingModeText.OnThisPcLimit);
}
