namespace Cortex.App.Island;

/// <summary>The island's logo sizes, in DIPs.</summary>
public static class IslandLogo
{
    /// <summary>The badge worn on the orb's corner.</summary>
    public const double CornerBadgeSize = 16;

    /// <summary>The dot inside the corner badge.</summary>
    public const double CornerBadgeDotSize = 8;
}
