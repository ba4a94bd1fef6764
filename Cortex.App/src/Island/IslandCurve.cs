namespace Cortex.App.Island;

/// <summary>One step of an island's outline in window coordinates.</summary>
public readonly record struct IslandCurve(IslandPoint Control1, IslandPoint Control2, IslandPoint To, bool IsLine);
