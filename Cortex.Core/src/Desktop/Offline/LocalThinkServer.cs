namespace Cortex.Core.Desktop.Offline;

/// <summary>
/// The model a call thinks with when talk runs on this PC: a llama.cpp server of its own, loaded when a call
/// holds it and kept loaded until the last hold is let go (then the server's keep-warm time applies).
/// </summary>
public sealed class LocalThinkServer : IAsyncDisposable
{
    private readonly LlamaServer server;

    /// <param name="server">The server it owns and disposes.</param>
    public LocalThinkServer(LlamaServer server) => this.server = server;

    /// <summary>
    /// Keeps the thinking model loaded until the hold is disposed, starting its load now; a hold on nothing
    /// when no model is installed.
    /// </summary>
    public IDisposable Hold()
    {
        if (!server.IsAvailable)
            return LocalModelHold.None;
        var hold = server.Hold();
        server.Prepare();
        return hold;
    }

    /// <summary>Ends the server.</summary>
    public ValueTask DisposeAsync() => server.DisposeAsync();
}
