namespace Cortex.App.Island;

/// <summary>What the docked orb's card is made of: a flat fill, paper, or vinyl.</summary>
public enum IslandMaterialKind
{
    Flat,
    Paper,
    Vinyl,
}

/// <summary>The card's material for the app's theme.</summary>
public static class IslandMaterial
{
    /// <summary>Vinyl on a dark theme, paper on a light one.</summary>
    public static IslandMaterialKind For(bool dark) => dark ? IslandMaterialKind.Vinyl : IslandMaterialKind.Paper;
}
