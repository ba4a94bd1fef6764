namespace Cortex.App.Island;

/// <summary>A rectangle on screen, in DIPs or physical pixels as its user says.</summary>
public readonly record struct IslandRect(double X, double Y, double Width, double Height);
