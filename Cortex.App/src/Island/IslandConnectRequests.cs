namespace Cortex.App.Island;

/// <summary>
/// Device connects the gateway asked for, waiting on the person: one asked at a time, routed to
/// the apps settings when a connector of that name is known and to the browser otherwise, and
/// settled once the connector reads as connected.
/// </summary>
public sealed class IslandConnectRequests(
    Func<string, bool> known,
    Func<string, bool> connected,
    Action refresh,
    TimeProvider? clock)
{
    /// <summary>How long an unanswered request stays up.</summary>
    public static readonly TimeSpan AskedFor = TimeSpan.FromMinutes(2);

    private readonly TimeProvider _clock = clock ?? TimeProvider.System;
    private DateTimeOffset _askedAt;
    private IslandConnectRequest? _opened;

    /// <summary>Opens a request's route, set by the window that can.</summary>
    public Action<IslandConnectRequest, IslandConnectRoute>? Open { get; set; }

    /// <summary>The request waiting on the person, if any.</summary>
    public IslandConnectRequest? Asking { get; private set; }

    /// <summary>Raised when the request asked changes.</summary>
    public event Action? Changed;

    /// <summary>Raised with a request once its app is connected.</summary>
    public event Action<IslandConnectRequest>? Settled;

    /// <summary>Asks the person about a connect; false when the address is not one to open.</summary>
    public bool Ask(string url, string label)
    {
        if (!Uri.TryCreate(url, UriKind.Absolute, out _)) return false;
        Asking = new IslandConnectRequest(url, label);
        _askedAt = _clock.GetUtcNow();
        _opened = null;
        Changed?.Invoke();
        return true;
    }

    /// <summary>Asks the person about a connect at an address already parsed.</summary>
    public bool Ask(Uri url, string label) => Ask(url.AbsoluteUri, label);

    /// <summary>The call the request came with ended or changed: a request still asking goes with it.</summary>
    public void CallChanged() => StopAsking();

    /// <summary>The apps settings for a known connector, the browser for anything else.</summary>
    public IslandConnectRoute Route(IslandConnectRequest request) =>
        known(request.Label) ? new IslandConnectRoute.App(request.Label) : new IslandConnectRoute.Browser(new Uri(request.Url));

    /// <summary>The person said yes: opens the route and waits for the connector to read as connected.</summary>
    public void Connect(IslandConnectRequest request)
    {
        _opened = request;
        Open?.Invoke(request, Route(request));
        refresh();
    }

    /// <summary>The person said no, or the request ran out.</summary>
    public void StopAsking()
    {
        if (Asking is null) return;
        Asking = null;
        _opened = null;
        Changed?.Invoke();
    }

    /// <summary>
    /// Settles the request once its connector reads as connected, and returns it; null when
    /// nothing settled.
    /// </summary>
    public IslandConnectRequest? Settle()
    {
        if (Asking is not { } request || !connected(request.Label)) return null;
        Asking = null;
        _opened = null;
        Changed?.Invoke();
        Settled?.Invoke(request);
        return request;
    }

    /// <summary>Looks again when the island comes back: a request opened is refreshed, an old one dropped.</summary>
    public void CheckAgain()
    {
        if (Asking is null) return;
        if (_clock.GetUtcNow() - _askedAt > AskedFor && _opened is null)
        {
            StopAsking();
            return;
        }
        if (_opened is not null) refresh();
    }
}
