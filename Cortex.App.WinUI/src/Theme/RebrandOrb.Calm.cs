namespace Cortex.App.Theme;

public sealed partial class RebrandOrb
{
    /// <summary>The rest breath plays from keyframes: the frame loop is off and the lattice holds its time.</summary>
    private bool Calm => breathEpoch != null;
}
