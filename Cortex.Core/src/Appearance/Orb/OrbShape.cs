namespace Cortex.Core.Appearance.Orb;

/// <summary>How a bead of the lattice draws: a round dot or a short rounded bar.</summary>
public enum OrbShape
{
    Dot,
    Pill,
}
