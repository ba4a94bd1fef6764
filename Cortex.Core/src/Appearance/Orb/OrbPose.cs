namespace Cortex.Core.Appearance.Orb;

/// <summary>
/// One bead as drawn this frame: its centre and size, its shape, its seed (0..1, which spreads the
/// pills' tilt), its ring, how far it is into its breath (0..1), its alpha and its lamp (0..1).
/// </summary>
public readonly record struct OrbPose(
    double X,
    double Y,
    double Size,
    OrbShape Shape,
    double Seed,
    int Ring,
    double Breath,
    double Alpha,
    double Lamp);
