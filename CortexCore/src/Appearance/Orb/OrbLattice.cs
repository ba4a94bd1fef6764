namespace Cortex.Core.Appearance.Orb;

/// <summary>The orb's measures that are shared by every surface drawing it.</summary>
public static class OrbLattice
{
    /// <summary>The quietest amplitude the orb shows, in decibels; anything below reads as silence.</summary>
    public const double FloorDb = -50;

    /// <summary>
    /// A microphone amplitude (0..1, linear) as the orb's level (0..1): the amplitude's
    /// loudness in decibels spread from <see cref="FloorDb"/> to full scale, so quiet speech
    /// still moves the orb. Silence, or an amplitude that is not a number, reads as 0.
    /// </summary>
    public static double MicrophoneLevel(float amplitude)
    {
        if (!float.IsFinite(amplitude) || amplitude <= 0)
        {
            return 0;
        }

        var db = 20 * Math.Log10(Math.Min(amplitude, 1f));
        return Math.Clamp((db - FloorDb) / -FloorDb, 0, 1);
    }
}
