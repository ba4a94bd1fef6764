using Cortex.Core.Voice;

namespace Cortex.Core.Features.Mcp;

/// <summary>
/// Watches the local coding servers' outbox for one call: each action that comes to wait on the
/// person is told to the agent once, so it can ask, and the person's answer through the agent
/// releases what the server waited on. Detached (and <see cref="CallEnded"/> cancelled) when the
/// call ends.
/// </summary>
public sealed class LocalMcpJobAnnouncer : IDisposable
{
    private readonly LocalMcpStore _store;
    private readonly CallEngine _engine;
    private readonly TimeProvider _time;
    private readonly object _gate = new();
    private readonly HashSet<string> _announced = new(StringComparer.Ordinal);
    private readonly CancellationTokenSource _call = new();

    private LocalMcpJobAnnouncer(LocalMcpStore store, CallEngine engine, TimeProvider time)
    {
        _store = store;
        _engine = engine;
        _time = time;
    }

    /// <summary>Starts watching <paramref name="store"/> for <paramref name="engine"/>'s call.</summary>
    public static LocalMcpJobAnnouncer Attach(LocalMcpStore store, CallEngine engine, TimeProvider? time = null)
    {
        var announcer = new LocalMcpJobAnnouncer(store, engine, time ?? TimeProvider.System);
        store.Changed += announcer.Announce;
        engine.StateChanged += announcer.Follow;
        announcer.Announce();
        return announcer;
    }

    /// <summary>Cancelled once the call has ended.</summary>
    public CancellationToken CallEnded => _call.Token;

    /// <summary>The actions still waiting on the person that were told to this call.</summary>
    public IReadOnlyList<LocalMcpJob> Waiting()
    {
        var now = _time.GetUtcNow();
        lock (_gate)
            return [.. _store.Jobs.Where(job => job.Status == "pending" && job.ExpiresAt > now && _announced.Contains(job.Id))];
    }

    /// <summary>
    /// The person's answer to an action told to this call; false when the call has ended or no such
    /// action waits any more.
    /// </summary>
    public bool Decide(string id, bool approve)
    {
        if (_call.IsCancellationRequested || Waiting().All(job => job.Id != id)) return false;
        _store.Decide(id, approve);
        return true;
    }

    private void Announce()
    {
        if (_call.IsCancellationRequested || _engine.State.Phase != CallPhase.Live) return;
        var now = _time.GetUtcNow();
        List<LocalMcpJob> fresh;
        lock (_gate)
        {
            fresh = [.. _store.Jobs.Where(job => job.Status == "pending" && job.ExpiresAt > now && _announced.Add(job.Id))];
        }
        foreach (var job in fresh) _engine.SendLocalJob(job);
    }

    private void Follow(CallState state)
    {
        if (state.Phase == CallPhase.Ended) Dispose();
        else if (state.Phase == CallPhase.Live) Announce();
    }

    public void Dispose()
    {
        lock (_gate)
        {
            if (_call.IsCancellationRequested) return;
            _call.Cancel();
        }
        _store.Changed -= Announce;
        _engine.StateChanged -= Follow;
    }
}
