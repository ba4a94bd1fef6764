namespace Cortex.Core.Desktop.Relay;

/// <summary>
/// The relay between the account's MCP reaches and this computer's local MCP server. It lives as
/// long as the services do; disposing it closes it for good.
/// </summary>
public sealed class LocalMcpRelay : IDisposable
{
    private readonly CancellationTokenSource _open = new();

    /// <summary>Ends the relay's lifetime; anything tied to it is cancelled.</summary>
    public void Dispose()
    {
        if (_open.IsCancellationRequested) return;
        _open.Cancel();
        _open.Dispose();
    }
}
