namespace Cortex.Core.Features.Mcp.Coding;

/// <summary>A coding agent that works in a project folder as a local MCP server.</summary>
public enum LocalMcpProjectAgent
{
    ClaudeCode,
    Codex,
}
