namespace Cortex.App.Theme;

/// <summary>
/// How the rebrand mark draws: its beads on a quartz disc, the beads alone over a textured surface,
/// or the bare lattice with its halo, ground shadow and bloom.
/// </summary>
public enum RebrandOrbTone
{
    Quartz,
    OnTexture,
    Bare,
}
