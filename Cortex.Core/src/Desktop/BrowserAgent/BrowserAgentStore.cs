namespace Cortex.Core.Desktop.BrowserAgent;

/// <summary>
/// Keeps the browser agent: prepares it (it is available once preparation succeeds), and stops it
/// when desktop control goes off or the agent is told to stop. A task handed to it runs through
/// <c>run</c> and is cancelled when the agent stops.
/// </summary>
public sealed class BrowserAgentStore(
    Func<CancellationToken, Task<bool>> prepare,
    Action<string>? log = null,
    Func<string, CancellationToken, Task<string>>? run = null) : IAsyncDisposable
{
    private readonly object _gate = new();
    private CancellationTokenSource _work = new();
    private Task _preparing = Task.CompletedTask;
    private bool _available;

    /// <summary>Whether the agent is prepared and not stopped since.</summary>
    public bool IsAvailable
    {
        get { lock (_gate) return _available; }
    }

    /// <summary>Prepares the agent; a preparation already running is the one returned.</summary>
    public Task PrepareAsync()
    {
        lock (_gate)
        {
            if (!_preparing.IsCompleted) return _preparing;
            var ct = _work.Token;
            return _preparing = Task.Run(() => RunPrepareAsync(ct));
        }
    }

    /// <summary>
    /// Runs one task in the browser and hands back what the agent reports; null when the agent is
    /// not prepared (or has nothing to run tasks with). Stopping the agent cancels the task.
    /// </summary>
    public async Task<string?> RunAsync(string task, CancellationToken ct)
    {
        CancellationToken work;
        lock (_gate)
        {
            if (!_available || run is null) return null;
            work = _work.Token;
        }
        using var both = CancellationTokenSource.CreateLinkedTokenSource(work, ct);
        log?.Invoke("[browser-agent] task started");
        return await run(task, both.Token).ConfigureAwait(false);
    }

    /// <summary>Stops the agent at once without waiting for its work to wind down.</summary>
    public void Stop(BrowserAgentStopReason reason) => Cancel(reason.ToString().ToLowerInvariant());

    /// <summary>Stops the agent and waits up to <paramref name="timeout"/> for its work to end.</summary>
    public async Task StopAsync(TimeSpan timeout, string reason)
    {
        var running = Cancel(reason);
        await Task.WhenAny(running, Task.Delay(timeout)).ConfigureAwait(false);
    }

    public async ValueTask DisposeAsync() => await StopAsync(TimeSpan.FromSeconds(2), "disposed").ConfigureAwait(false);

    private Task Cancel(string reason)
    {
        CancellationTokenSource stopped;
        Task running;
        lock (_gate)
        {
            stopped = _work;
            running = _preparing;
            _work = new CancellationTokenSource();
            _available = false;
        }
        stopped.Cancel();
        log?.Invoke("[browser-agent] stopped: " + reason);
        return running;
    }

    private async Task RunPrepareAsync(CancellationToken ct)
    {
        bool ready;
        try
        {
            ready = await prepare(ct).ConfigureAwait(false);
        }
        catch (OperationCanceledException) when (ct.IsCancellationRequested)
        {
            return;
        }
        catch (Exception ex)
        {
            log?.Invoke("[browser-agent] prepare failed: " + ex.Message);
            ready = false;
        }
        lock (_gate)
        {
            if (!ct.IsCancellationRequested) _available = ready;
        }
    }
}
