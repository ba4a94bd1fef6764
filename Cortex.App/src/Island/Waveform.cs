namespace Cortex.App.Island;

/// Pure geometry of the five-bar orb waveform. The shared surface draws these as a native
/// Path4DGeometry, and the Swift client drew the same numbers in SwiftUI. They
/// live in this file, free of any UI framework, so they compile unchanged into every
/// platform head and tests can check them off-screen.
///
/// The bars never animate by SyncFx: a 30 Hz generation bump would re-evaluate the view
/// every tick. Resting bars are a pure function of the frame clock.
public static class IslandWaveformShape
{
    public const int BarCount = 5;

    /// <summary>
    /// Width works out as (5 − 1) × (2.0 + 2.5) + 2.0 = 20, and Height as 2 × 7 = 14, the box the
    /// layout budgets.
    /// </summary>
    public const double BarWidth = 2.0;
    public const double Gap = 2.5;

    /// The tallest bar's half height; every other bar scales off it.
    public const double MaxHalfHeight = 7.0;

    /// The resting opacity of every bar: 90 percent (islandWaveformBarML).
    public const double RestAlpha = 0.9;

    // Agent-speaking motion: traveling sine (islandWaveformBarML, case .speaking).
    public const double SpeakSpeed = 2.4;
    public const double SpeakSpatial = 4.2;

    // Listening motion: two sines at slightly different speeds produce the layered,
    // breathing look (islandWaveformBarML, listening branch).
    public const double ListenSlowSpeed = 1.8;
    public const double ListenSlowSpatial = 3.0;
    public const double ListenFastSpeed = 3.2;
    public const double ListenFastSpatial = 2.5;

    /// The whole waveform layer fits in a 20-wide, 14-high box so the shared surface
    /// lays out the Swift island against a fixed budget.
    public static readonly double Width =
        (BarCount - 1) * (BarWidth + Gap) + BarWidth;

    public static readonly double Height = 2 * MaxHalfHeight;

    /// <summary>
    /// One entry per bar, so it must stay BarCount long; the 1.00 entry makes the second bar reach
    /// the full MaxHalfHeight at rest.
    /// </summary>
    private static readonly double[] RestShape = [0.42, 1.00, 0.64, 0.86, 0.36];

    /// One bar's x offset within the waveform box.
    public static double BarX(int index)
    {
        return index * (BarWidth + Gap);
    }

    /// Every frame's bar shapes.
    public static IslandBar[] Bars(
        double seconds, float level, bool live, bool agentSpeaking, bool drifting)
    {
        var bars = new IslandBar[BarCount];
        // Presence stays 0 when not live, so nothing blends the rest shape away.
        var presence = live ? IslandLook.Presence(level) : 0.0;
        var speaking = IslandLook.SpeakingEnvelope(seconds);
        for (var index = 0; index < BarCount; index++)
        {
            // Runs 0 to 1 across the bars (0, 0.25, 0.5, 0.75, 1), which shifts each sine's phase
            // along the row.
            var inset = index / (double)(BarCount - 1);
            var height = RestShape[index];
            var alpha = RestAlpha;
            if (drifting)
            {
                // Drift sways each bar by at most 8 percent of its rest height.
                height *= 1.0 + 0.08 * Math.Sin(seconds * 0.8 + index * 1.3);
            }

            if (live && agentSpeaking)
            {
                var wave = (Math.Sin(
                    seconds * SpeakSpeed - inset * Math.PI * SpeakSpatial) + 1.0) / 2.0;
                // The wave replaces both the rest shape and the drift; it spans 0.12 to 0.94
                // before the speaking envelope scales it.
                height = (wave * 0.82 + 0.12) * speaking;
                alpha = 0.55 + wave * 0.4;
            }
            else if (live)
            {
                var slow = (Math.Sin(
                    seconds * ListenSlowSpeed - inset * Math.PI * ListenSlowSpatial) + 1.0) / 2.0;
                var fast = (Math.Sin(
                    seconds * ListenFastSpeed + inset * Math.PI * ListenFastSpatial) + 1.0) / 2.0;
                // Lands between 0.06 and 0.98, so listening bars never fully collapse or touch the
                // top.
                var shape = (slow * 0.55 + fast * 0.45) * 0.92 + 0.06;
                // At presence 0 the rest height stays; at 1 the bar reaches the listening shape.
                height += (shape - height) * presence;
            }

            // The 1.0 floor keeps every bar drawn: a 0.12 height gives 0.84, shown as 1.0.
            bars[index] = new IslandBar(Math.Max(height * MaxHalfHeight, 1.0), alpha);
        }

        return bars;
    }

    /// Whether any bar animates. The main loop ticks 60 times per second while live;
    /// otherwise the shared surface's own 20 Hz idle heartbeat repaints the waveform
    /// (WaveformUpdateInterval).
    public static bool Animates(bool live, bool drifting, bool reduceMotion)
    {
        return !reduceMotion && (live || drifting);
    }

    public static double FrameInterval(bool live)
    {
        return live ? 1.0 / 60.0 : 1.0 / 20.0;
    }
}

/// One orb bar, already resolved to an absolute half height and an opacity.
public readonly record struct IslandBar(double HalfHeight, double Alpha);
