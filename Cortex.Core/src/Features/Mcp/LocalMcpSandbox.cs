namespace Cortex.Core.Features.Mcp;

/// <summary>Whether a local MCP server runs fenced in to its allowed paths or as the person.</summary>
public enum LocalMcpSandbox
{
    Sandboxed,
    Unsandboxed,
}
