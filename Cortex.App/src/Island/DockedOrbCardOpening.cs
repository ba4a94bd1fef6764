namespace Cortex.App.Island;

/// <summary>How a card opens beside the docked orb: its panel and the foot it grows from, the face it
/// opens on, the way back to the orb, and the timing of its face, growth and drop.</summary>
public sealed record DockedOrbCardOpening(
    IslandRect Panel,
    IslandPoint Foot,
    DockedOrbFacing Faces,
    IslandVector Drop,
    double FaceDelay,
    double ExpandSeconds,
    double DropSeconds,
    bool Quiet)
{
    /// <summary>How long the card waits before it opens: until the orb's flight has landed.</summary>
    public double Delay => FaceDelay;
}
