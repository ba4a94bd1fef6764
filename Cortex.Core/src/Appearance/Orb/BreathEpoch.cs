namespace Cortex.Core.Appearance.Orb;

/// <summary>
/// The rest breath once it plays from keyframes: the phase it started from and the clock it started
/// on, or, while held, the phase it stopped at. Phases are fractions of one breath.
/// </summary>
public struct BreathEpoch
{
    private double phase;
    private double since;
    private bool held;

    public BreathEpoch(double phase, double clock)
    {
        this.phase = phase;
        since = clock;
    }

    public readonly double Phase(double now) =>
        held ? phase : OrbLattice.Frac(phase + (now - since) / OrbLattice.BreathPeriod);

    /// <summary>Goes on from the held phase at <paramref name="now"/>; a playing epoch is left alone.</summary>
    public void Play(double now)
    {
        if (!held) return;
        held = false;
        since = now;
    }

    /// <summary>Stops at the phase reached at <paramref name="now"/>; a held epoch is left alone.</summary>
    public void Hold(double now)
    {
        if (held) return;
        phase = Phase(now);
        held = true;
    }
}
