namespace Cortex.Core.Features.Mcp;

/// <summary>A local MCP server could not be started, stopped answering, or answered with an error.</summary>
public sealed class LocalMcpException(string message, Exception? inner = null) : Exception(message, inner);
