namespace Cortex.App.Island;

/// <summary>A window region in device pixels — left, top, right, bottom.</summary>
public readonly record struct IslandSpan(int Left, int Top, int Right, int Bottom);
