namespace Cortex.App.Island;

/// <summary>The mode segments' dimming: a held (not live) segment reads fainter.</summary>
public static class IslandModeSegments
{
    public const double HeldDim = 0.4;

    public static double HeldOpacity(bool live) => live ? 1.0 : HeldDim;
}
