namespace Cortex.Core.Appearance.Orb;

/// <summary>
/// When a drawn mark spends frames. It runs while shown and animating; the frame loop drives it
/// until it has settled or gone calm (its rest breath handed to keyframes), and a calm mark that
/// runs plays those keyframes.
/// </summary>
public readonly record struct OrbClock(bool Hidden, bool Animates, bool Settled, bool Calm)
{
    public bool Runs => !Hidden && Animates;

    public bool DrivesTimeline => Runs && !Settled && !Calm;

    public bool PlaysBreath => Runs && Calm;

    /// <summary>The seconds between frames for a mark of the given size: 30 a second up to 64 DIP, 60 above.</summary>
    public static double TimelineInterval(double size) => size > 64 ? 1.0 / 60 : 1.0 / 30;
}
