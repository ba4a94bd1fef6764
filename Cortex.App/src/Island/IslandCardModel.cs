namespace Cortex.App.Island;

/// <summary>
/// One card the orb's dropdown draws: its key (a new key is a new card), its bar, its rows, a
/// notice, and its buttons.
/// </summary>
public sealed record IslandCardModel(
    string Key,
    IslandCardBar Bar,
    IReadOnlyList<IslandCardRow> Rows,
    IslandCardNotice? Notice,
    IslandCardAction? Primary)
{
    public IslandCardAction? Secondary { get; init; }

    /// <summary>What a screen reader says as the card arrives.</summary>
    public string? Announcement { get; init; }

    /// <summary>Whether the secondary button comes first.</summary>
    public bool SecondaryLeads { get; set; }
}
