namespace Cortex.App.LocalStack.Adapters;

/// <summary>
/// The pipe the browser agent uses to reach the local stack. The services own one for their whole
/// life and close it on shutdown; closing it twice does nothing.
/// </summary>
public sealed class LocalStackGatewayPipe : IDisposable
{
    private readonly CancellationTokenSource closing = new();
    private int closed;

    /// <summary>Closes the pipe; anything waiting on it sees the close.</summary>
    public void Dispose()
    {
        if (Interlocked.Exchange(ref closed, 1) == 1)
            return;
        closing.Cancel();
        closing.Dispose();
    }
}
