namespace Cortex.Core.Features.Mcp;

/// <summary>A local MCP server as the person set it up: the program it starts, and the folders it may read and change.</summary>
public sealed record LocalMcpServerConfig(string Command, string[] Folders);
