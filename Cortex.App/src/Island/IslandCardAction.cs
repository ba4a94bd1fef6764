namespace Cortex.App.Island;

/// <summary>A card's button: its label, whether it can be pressed, what it runs, whether it is quiet, and whether it was already sent.</summary>
public sealed record IslandCardAction(string Label, bool Enabled, Action Run, bool Quiet = false, bool Sent = false);
