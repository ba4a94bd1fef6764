namespace Cortex.Core.Features.Mcp;

/// <summary>One local MCP server: how it is set up, and whether it runs.</summary>
public sealed record LocalMcpServerState(LocalMcpServerConfig Config, LocalMcpStatus Status);
