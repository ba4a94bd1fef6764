namespace Cortex.Core.Analytics;

/// <summary>One named property sent with an analytics event.</summary>
public sealed record AnalyticsProperty(string Name, string Value)
{
    /// <summary>A property whose value is one of a fixed set of words.</summary>
    public static AnalyticsProperty Enum(string name, string value) => new(name, value);
}
