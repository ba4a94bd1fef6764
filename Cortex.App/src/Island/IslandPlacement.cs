namespace Cortex.App.Island;

/// <summary>The island's placement as a desk stores it, free of any device.</summary>
public readonly record struct IslandPlacement;
