namespace Cortex.Core.Appearance.Orb;

/// <summary>Where a lattice is laid out: its centre and the size its ring radii and beads are fractions of.</summary>
public readonly record struct OrbFrame(double Cx, double Cy, double Size);
