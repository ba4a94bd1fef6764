namespace Cortex.App.Island;

/// <summary>A displacement on screen: how far across and how far down.</summary>
public readonly record struct IslandVector(double Dx, double Dy);
