namespace Cortex.App.Island;

/// <summary>
/// A card's bar: whose it is, the name and title it shows, a subtitle, and the close at its end
/// with that close's label.
/// </summary>
public sealed record IslandCardBar(
    IslandCardSkin Skin,
    string Name,
    string Title,
    string? Subtitle,
    Action? Close,
    string CloseLabel)
{
    public IslandCardMark Mark { get; init; }

    /// <summary>Whether the close is named by its label rather than drawn as a cross.</summary>
    public bool NamesClose { get; init; }
}
