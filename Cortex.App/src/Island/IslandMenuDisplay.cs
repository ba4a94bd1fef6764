namespace Cortex.App.Island;

/// <summary>A display as the island's menu lists it.</summary>
public sealed record IslandMenuDisplay(string Id, string Name);
