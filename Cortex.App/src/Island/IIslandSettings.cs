namespace Cortex.App.Island;

/// <summary>Where the island rests: at the top edge or not, and the display it is pinned to.</summary>
public interface IIslandSettings
{
    /// <summary>Whether the island sits at the top edge of the primary display.</summary>
    bool AtTopEdge { get; }

    /// <summary>The display the user pinned the island to; null follows the window in front.</summary>
    string? PinnedDisplayId { get; set; }
}
