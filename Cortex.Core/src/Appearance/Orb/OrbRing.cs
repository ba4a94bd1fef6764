namespace Cortex.Core.Appearance.Orb;

/// <summary>One ring of the lattice: how many beads, its radius and bead size as fractions of the frame, and the beads' shape.</summary>
public readonly record struct OrbRing(int Count, double Radius, double Size, OrbShape Shape);
