namespace Cortex.Core.Desktop.Offline.Coding;

/// <summary>
/// What offline coding makes with the model on this PC, in words: the kinds of game it writes,
/// what to ask for first, the changes that follow, and what it does not do.
/// </summary>
public static class CodingCapabilities
{
    /// <summary>The kinds of 2D arcade game it writes.</summary>
    public static readonly IReadOnlyList<string> GameKinds = ["breakout"];

    /// <summary>What it does not make.</summary>
    public static readonly IReadOnlyList<string> Limits = ["3D games", "online play", "changes to other pages"];

    /// <summary>Asks that start a game.</summary>
    public static readonly IReadOnlyList<string> Asks = ["Make breakout with donut bricks."];

    /// <summary>Changes to say once a game is there.</summary>
    public static readonly IReadOnlyList<string> Changes = ["Make the paddle bigger", "Add a second ball", "Make it night", "Undo that"];
}
