namespace Cortex.App.Island;

/// <summary>A width and a height, in the units of the rectangles they size.</summary>
public record struct IslandSize(double Width, double Height);
