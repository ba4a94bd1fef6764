namespace Cortex.App.Island;

/// <summary>A click on the island's orb: whether a call was docked in it, and whether the panel should open.</summary>
public sealed class IslandClickedEventArgs : EventArgs
{
    /// <summary>Whether the island was carrying a call when clicked.</summary>
    public bool CallDocked { get; init; }

    /// <summary>True unless a handler brings a call elsewhere forward instead.</summary>
    public bool OpenPanel { get; set; } = true;
}
