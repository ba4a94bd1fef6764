namespace Cortex.Core.Features.Mcp;

/// <summary>One MCP server in the assistant's catalog, whether the user connected it, and a request to try.</summary>
public sealed record McpCatalogServer(string Id, string Name, bool IsConnected = false, string Example = "");
