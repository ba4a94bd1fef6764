namespace Cortex.App.Island;

/// <summary>A point on screen, in DIPs or physical pixels as its user says.</summary>
public readonly record struct IslandPoint(double X, double Y);
