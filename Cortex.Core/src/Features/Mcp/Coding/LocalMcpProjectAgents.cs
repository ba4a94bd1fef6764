using System.IO;

namespace Cortex.Core.Features.Mcp.Coding;

/// <summary>The coding agents, their names, and which local server runs which.</summary>
public static class LocalMcpProjectAgents
{
    /// <summary>Every agent, Claude Code first.</summary>
    public static readonly IReadOnlyList<LocalMcpProjectAgent> All = [LocalMcpProjectAgent.ClaudeCode, LocalMcpProjectAgent.Codex];

    /// <summary>The agent's own name.</summary>
    public static string Name(LocalMcpProjectAgent agent) => agent switch
    {
        LocalMcpProjectAgent.ClaudeCode => "Claude Code",
        _ => "Codex",
    };

    /// <summary>
    /// Whether the server runs the agent: its command line's program is the agent's ("claude" or
    /// "codex"), by file name, with or without an extension, in any case.
    /// </summary>
    public static bool Runs(LocalMcpProjectAgent agent, LocalMcpServerConfig config) =>
        LocalMcpServerConfig.Words(config.Command) is [var program, ..]
        && string.Equals(Path.GetFileNameWithoutExtension(program), Program(agent), StringComparison.OrdinalIgnoreCase);

    private static string Program(LocalMcpProjectAgent agent) =>
        agent == LocalMcpProjectAgent.ClaudeCode ? "claude" : "codex";
}
