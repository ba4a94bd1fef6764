namespace Cortex.App.Island;

/// <summary>The island's shared timings.</summary>
public static class IslandTimings
{
    /// <summary>How long new content takes to fade in once the panel has its size.</summary>
    public static readonly TimeSpan ContentFade = TimeSpan.FromSeconds(0.2);
}
