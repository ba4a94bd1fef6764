namespace Cortex.Core.Features.Mcp;

/// <summary>
/// A started local MCP server: the stream its requests go into (its standard input), the one its
/// answers come out of (its standard output), and how to stop it.
/// </summary>
public sealed class LocalMcpChild(Stream input, Stream output, Action stop) : IDisposable
{
    public Stream Input { get; } = input;

    public Stream Output { get; } = output;

    public void Dispose() => stop();
}
