namespace Cortex.Core.Desktop.Offline;

/// <summary>
/// Where every offline session goes when it ends: it is stopped, let go of once it has ended
/// (with <c>dispose</c>), and kept until then, so that exit can wait for all of them. A session
/// handed in twice is ended once.
/// </summary>
public sealed class OfflineSessionEndings(bool dispose)
{
    private readonly object gate = new();
    private readonly Dictionary<OfflineCommandSession, Task> ending = [];

    /// <summary>Stops the session and lets go of it once it has ended.</summary>
    public void Ending(OfflineCommandSession session)
    {
        lock (gate)
        {
            if (ending.ContainsKey(session))
            {
                return;
            }
            ending[session] = EndAsync(session);
        }
    }

    /// <summary>Completes once every session handed in so far has ended and been let go of.</summary>
    public Task FinishAsync()
    {
        lock (gate)
        {
            return Task.WhenAll(ending.Values);
        }
    }

    private async Task EndAsync(OfflineCommandSession session)
    {
        var ended = new TaskCompletionSource(TaskCreationOptions.RunContinuationsAsynchronously);
        session.Ended += _ => ended.TrySetResult();
        // The session may have ended before the handler above was added.
        if (session.HasEnded || !session.IsActive)
        {
            ended.TrySetResult();
        }
        session.Stop();
        await ended.Task.ConfigureAwait(false);
        if (dispose)
        {
            // On the thread pool, so that a session is never let go of inside its own Ended.
            await Task.Run(() => session.DisposeAsync().AsTask()).ConfigureAwait(false);
        }
    }
}
