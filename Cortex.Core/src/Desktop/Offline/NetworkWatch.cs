namespace Cortex.Core.Desktop.Offline;

/// <summary>
/// Whether this PC has a network, and word when that changes. The platform calls
/// <see cref="Check"/> when its network may have changed; <see cref="Changed"/> is raised only when
/// the answer differs from the last one.
/// </summary>
public sealed class NetworkWatch(Func<bool> isUp) : IDisposable
{
    private readonly object gate = new();
    private bool? last;

    /// <summary>The new answer, raised on the thread that checked.</summary>
    public event Action<bool>? Changed;

    /// <summary>What the platform's feed is; disposed with the watch.</summary>
    public IDisposable? Source { get; set; }

    /// <summary>Whether there is a network now.</summary>
    public bool IsUp
    {
        get
        {
            var up = isUp();
            lock (gate) last ??= up;
            return up;
        }
    }

    /// <summary>Reads the network again and raises <see cref="Changed"/> when it moved.</summary>
    public void Check()
    {
        var up = isUp();
        lock (gate)
        {
            if (last == up) return;
            last = up;
        }
        Changed?.Invoke(up);
    }

    public void Dispose() => Source?.Dispose();
}
