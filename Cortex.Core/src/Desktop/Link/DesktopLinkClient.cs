namespace Cortex.Core.Desktop.Link;

/// <summary>
/// The link between this computer and the account. Started, it connects and retries with a
/// growing wait while the connection fails; results that outlive their call wait for the link
/// and go out once it is up.
/// </summary>
public sealed class DesktopLinkClient(
    Func<CancellationToken, Task> connect,
    Func<string, string, CancellationToken, Task> sendOutlived,
    Action<string>? log = null) : IAsyncDisposable
{
    private const int MaxRetrySeconds = 60;
    private readonly object _gate = new();
    private readonly Queue<(string CallId, string Result)> _outlived = new();
    private CancellationTokenSource? _run;
    private CancellationTokenSource? _wait;
    private Task _loop = Task.CompletedTask;

    public LinkState State { get; private set; } = LinkState.Off;

    public event Action<LinkState>? StateChanged;

    /// <summary>Starts connecting; a link already started is left as it is.</summary>
    public void Start()
    {
        lock (_gate)
        {
            if (_run is not null) return;
            var run = _run = new CancellationTokenSource();
            _loop = Task.Run(() => RunAsync(run.Token));
        }
    }

    /// <summary>After the computer wakes: a link waiting to retry tries again now.</summary>
    public void Resume()
    {
        lock (_gate) _wait?.Cancel();
    }

    /// <summary>Stops the link and any retry; the state goes back to off.</summary>
    public async Task StopAsync()
    {
        CancellationTokenSource? run;
        Task loop;
        lock (_gate)
        {
            run = _run;
            loop = _loop;
            _run = null;
        }
        if (run is null) return;
        run.Cancel();
        await loop.ConfigureAwait(false);
        run.Dispose();
        Set(LinkState.Off);
    }

    /// <summary>Sends a tool result whose call has ended; it waits for the link when it is not up.</summary>
    public async Task SendOutlivedResultAsync(string? callId, string result)
    {
        CancellationToken ct;
        lock (_gate)
        {
            if (State.Phase != LinkPhase.Linked || _run is null)
            {
                _outlived.Enqueue((callId ?? "", result));
                return;
            }
            ct = _run.Token;
        }
        await sendOutlived(callId ?? "", result, ct).ConfigureAwait(false);
    }

    public async ValueTask DisposeAsync() => await StopAsync().ConfigureAwait(false);

    private async Task RunAsync(CancellationToken ct)
    {
        var retry = 1;
        while (!ct.IsCancellationRequested)
        {
            Set(new LinkState(LinkPhase.Connecting));
            try
            {
                await connect(ct).ConfigureAwait(false);
                Set(new LinkState(LinkPhase.Linked));
                await FlushAsync(ct).ConfigureAwait(false);
                return;
            }
            catch (OperationCanceledException) when (ct.IsCancellationRequested)
            {
                return;
            }
            catch (Exception ex)
            {
                log?.Invoke("[link] connect failed: " + ex.Message);
            }

            Set(new LinkState(LinkPhase.Waiting, retry));
            using var wait = CancellationTokenSource.CreateLinkedTokenSource(ct);
            lock (_gate) _wait = wait;
            try
            {
                await Task.Delay(TimeSpan.FromSeconds(retry), wait.Token).ConfigureAwait(false);
            }
            catch (OperationCanceledException) when (!ct.IsCancellationRequested)
            {
                // Resumed: try again now.
            }
            catch (OperationCanceledException)
            {
                return;
            }
            finally
            {
                lock (_gate) _wait = null;
            }
            retry = Math.Min(retry * 2, MaxRetrySeconds);
        }
    }

    private async Task FlushAsync(CancellationToken ct)
    {
        while (true)
        {
            (string CallId, string Result) next;
            lock (_gate)
            {
                if (!_outlived.TryDequeue(out next)) return;
            }
            await sendOutlived(next.CallId, next.Result, ct).ConfigureAwait(false);
        }
    }

    private void Set(LinkState state)
    {
        State = state;
        StateChanged?.Invoke(state);
    }
}
