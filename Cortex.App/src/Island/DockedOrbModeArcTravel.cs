namespace Cortex.App.Island;

using System;
using System.Collections.Generic;

/// <summary>How the fan's travel is timed, as data the control states and a test reads back.</summary>
public static class DockedOrbModeArcTravel
{
    /// <summary>How often the opening is sampled.</summary>
    public const int FramesPerSecond = 120;

    /// <summary>The spring the fan opens with.</summary>
    public static readonly SpringMotion Open = new(DockedOrbModeArcMotion.OpenResponse, DockedOrbModeArcMotion.OpenDamping);

    /// <summary>
    /// The fan's opening, one entry per frame: its travel and the spring's position at it.
    /// </summary>
    public static IReadOnlyList<(double Travel, double Position)> OpenFrames()
    {
        // ceil(0.42 × 120) samples cover the response time. The extra frame includes both ends,
        // giving about 52 entries.
        var frames = (int)Math.Ceiling(DockedOrbModeArcMotion.OpenResponse * FramesPerSecond) + 1;
        var samples = new (double Travel, double Position)[frames];
        for (var frame = 0; frame < frames; frame++)
        {
            // Travel runs from 0 on the first frame to exactly 1 on the last.
            var travel = (double)frame / (frames - 1);
            samples[frame] = (travel, Open.Sample(travel, DockedOrbModeArcMotion.OpenResponse));
        }

        return samples;
    }

    /// <summary>How large one of the set is drawn, between where it leaves from and at rest.</summary>
    public static double Scale(double travel, DockedOrbModeArcMotion motion)
        => motion.StartScale + (1 - motion.StartScale) * travel;
}
