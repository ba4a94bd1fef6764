namespace Cortex.Core.Features.Mcp;

/// <summary>Starts a local MCP server the way its launch says; a server that can't start throws <see cref="LocalMcpException"/>.</summary>
public interface ILocalMcpLauncher
{
    /// <summary>Starts the server; what it writes to standard error goes to <paramref name="log"/>.</summary>
    LocalMcpChild Start(LocalMcpLaunch launch, Action<string> log);
}
