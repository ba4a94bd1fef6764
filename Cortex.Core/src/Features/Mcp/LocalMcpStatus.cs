namespace Cortex.Core.Features.Mcp;

/// <summary>Whether a local MCP server is running.</summary>
public enum LocalMcpStatus
{
    Stopped,
    Running,
}
