namespace Cortex.App.Island;

/// <summary>The island's looks that depend on the moment: how present a live level is, and the
/// breath of the agent's speech.</summary>
public static class IslandLook
{
    /// <summary>Below this level the live shape does not show at all.</summary>
    public const float Quiet = 0.02f;

    /// <summary>How long one breath of the speaking envelope takes, in seconds.</summary>
    public const double SpeakingPeriod = 1.6;

    /// <summary>
    /// How far a live level pulls the bars from their rest shape toward the live one, 0..1:
    /// nothing below <see cref="Quiet"/>, all of it at full level, eased so it does not jump.
    /// </summary>
    public static double Presence(float level)
    {
        if (!float.IsFinite(level))
        {
            return 0;
        }

        var t = Math.Clamp((level - Quiet) / (1 - Quiet), 0, 1);
        return t * t * (3 - 2 * t);
    }

    /// <summary>The speaking wave's height at <paramref name="seconds"/>: a slow breath between
    /// 0.7 and 1.</summary>
    public static double SpeakingEnvelope(double seconds) =>
        0.85 + 0.15 * Math.Sin(2 * Math.PI * seconds / SpeakingPeriod);
}
