namespace Cortex.App.Island;

/// <summary>Where the island hangs: its horizontal centre and the bottom edge it rests on.</summary>
/// <param name="X">Horizontal centre of the island.</param>
/// <param name="Bottom">Bottom edge the island rests on.</param>
public readonly record struct IslandAnchor(double X, double Bottom);
