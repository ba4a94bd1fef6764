using Cortex.Wire.Analytics;

namespace Cortex.Core.Analytics;

/// <summary>Where the app counts what people do; the analytics service itself is outside.</summary>
public interface IAnalytics
{
    void Track(AnalyticsEvent analyticsEvent, params AnalyticsProperty[] properties);

    void SetUserProperties(AnalyticsUserProperties properties);
}
