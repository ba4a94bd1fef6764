namespace Cortex.Core.Analytics;

/// <summary>What the analytics service keeps about the user between events.</summary>
public sealed record AnalyticsUserProperties
{
    public bool? DesktopControlEnabled { get; init; }
}
