namespace Cortex.App.Island;

/// <summary>Whether a wake phrase is still fresh enough to start a call.</summary>
public static class IslandWake
{
    /// <summary>How old a wake may be and still start a call.</summary>
    public static readonly TimeSpan Freshness = TimeSpan.FromSeconds(10);

    /// <summary>True when the phrase spoken at <paramref name="spokenAt"/> is at most <see cref="Freshness"/> old.</summary>
    public static bool IsFresh(DateTimeOffset spokenAt, DateTimeOffset now) => now - spokenAt <= Freshness;
}
