namespace Cortex.Core.Desktop.Kill;

/// <summary>
/// The call's stop: once a route answering on this PC is decided it is bound here, and a stop
/// reaches it.
/// </summary>
public sealed class CallHands
{
    private readonly object _gate = new();
    private LocalCallRoute? _bound;

    /// <summary>The route a stop reaches now; null before one is bound.</summary>
    public LocalCallRoute? Bound
    {
        get { lock (_gate) return _bound; }
    }

    /// <summary>From now a stop reaches <paramref name="route"/>.</summary>
    public void Bind(LocalCallRoute route)
    {
        lock (_gate) _bound = route;
    }

    /// <summary>Stops the bound route and lets it go; false when none was bound.</summary>
    public bool Stop()
    {
        LocalCallRoute? route;
        lock (_gate)
        {
            route = _bound;
            _bound = null;
        }
        route?.Stop();
        return route is not null;
    }
}
