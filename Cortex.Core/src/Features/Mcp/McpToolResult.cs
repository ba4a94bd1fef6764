namespace Cortex.Core.Features.Mcp;

/// <summary>
/// How this client answers the account's MCP reaches that arrive as tool calls: which names a
/// desktop task may serve, the reach the context engine serves from memory, and the generic answer.
/// </summary>
public static class McpToolResult
{
    /// <summary>The prefix of the reaches a desktop task on this PC serves (over HTTP or the socket).</summary>
    public const string ReachPrefix = "mcp_reach_";

    /// <summary>The reach that fetches context kept on this PC.</summary>
    public const string LocalFetch = "mcp_local_fetch";

    /// <summary>Whether a desktop task may serve a tool of this name.</summary>
    public static bool MightServe(string name) => name.StartsWith(ReachPrefix, StringComparison.Ordinal);

    /// <summary>The answer for a tool nothing on this PC ran.</summary>
    public static string Outcome(string name) => $"not_served: {name} is not run on this device";
}
