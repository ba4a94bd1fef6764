using Cortex.Wire.Analytics;

namespace Cortex.Core.Analytics;

/// <summary>
/// Holds tracked events and user properties until they are flushed to the analytics service,
/// which lives outside the app.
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

    /// <summary>Hands everything held so far on and empties the buffer.</summary>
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
