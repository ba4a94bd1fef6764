/*
 * An analytics sink that accepts calls and does nothing with them.
 */
using Cortex.Wire.Analytics;

namespace Cortex.Core.Analytics;

/// <summary>Analytics switched off: every event is dropped.</summary>
public sealed class NullAnalytics : IAnalytics
{
    /// <summary>
    /// The constructor is private, so this is the only instance.
    /// </summary>
    public static readonly NullAnalytics Instance = new();

    private NullAnalytics()
    {
    }

    public void Track(AnalyticsEvent analyticsEvent, params AnalyticsProperty[] properties)
    {
    }

    public void SetUserProperties(AnalyticsUserProperties properties)
    {
    }
}
