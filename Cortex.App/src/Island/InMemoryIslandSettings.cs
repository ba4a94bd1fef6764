namespace Cortex.App.Island;

/// <summary>Island settings held in memory for previews and tests, never persisted.</summary>
public sealed class InMemoryIslandSettings : IIslandSettings
{
    /// <summary>The desk's anchor to the primary display's working-area top.</summary>
    public bool AtTopEdge { get; init; }

    /// <summary>Which display the user pinned the island to.</summary>
    public string? PinnedDisplayId { get; set; }

    /// <summary>The desk's device-free placement.</summary>
    public IslandPlacement Placement { get; private set; }

    /// <summary>Stores the placement exactly, rounding nothing.</summary>
    public void SetPlacement(IslandPlacement placement) => Placement = placement;
}
