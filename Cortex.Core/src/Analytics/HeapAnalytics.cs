using Cortex.Wire.Analytics;

namespace Cortex.Core.Analytics;

/// <summary>
/// A stand-in for the analytics service, an outside service this build does not reach: it holds tracked
/// events and the user's properties until a flush, and a flush drops them.
/// </summary>
public sealed class HeapAnalytics : IAnalytics, IDisposable
{
    /// <summary>How long app exit waits for the last flush.</summary>
    public static readonly TimeSpan ExitFlushWait = TimeSpan.FromSeconds(2);

    readonly object gate = new();
    readonly List<(AnalyticsEvent Event, AnalyticsProperty[] Properties)> pending = [];
    AnalyticsUserProperties? pendingUser;
    bool disposed;

    public void Track(AnalyticsEvent analyticsEvent, params AnalyticsProperty[] properties)
    {
        lock (gate)
        {
            if (!disposed)
                pending.Add((analyticsEvent, properties));
        }
    }

    public void SetUserProperties(AnalyticsUserProperties properties)
    {
        lock (gate)
        {
            if (!disposed)
                pendingUser = properties;
        }
    }

    /// <summary>Drops everything held so far: there is no analytics service to hand it to.</summary>
    public Task FlushAsync()
    {
        lock (gate)
        {
            pending.Clear();
            pendingUser = null;
        }
        return Task.CompletedTask;
    }

    public void Dispose()
    {
        lock (gate)
        {
            disposed = true;
            pending.Clear();
            pendingUser = null;
        }
    }
}
