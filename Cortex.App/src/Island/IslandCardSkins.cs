namespace Cortex.App.Island;

/// <summary>What a card's skin names: the slug of its brand's logo.</summary>
public static class IslandCardSkins
{
    /// <summary>The logo slug of a skin: <see cref="IslandCardSkin.Gmail"/> gives "gmail".</summary>
    public static string LogoSlug(IslandCardSkin skin) => skin.ToString().ToLowerInvariant();
}
