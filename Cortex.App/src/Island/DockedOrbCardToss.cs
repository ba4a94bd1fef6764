namespace Cortex.App.Island;

/// <summary>
/// An answer card's fold and return, and the keyframes the exported video
/// records. Pure geometry: the view and a headless export must land on the
/// same pixels.
///
/// The card flies straight out along the dock's own direction, curve-free.
/// Once it has cleared the rest orb it shrinks into it - the live bars
/// beginning to sweep: the same two shapes the other way round.
/// </summary>
public readonly record struct DockedOrbCardToss(IslandPoint Foot, IslandVector Drop)
{
    /// <summary>The capture rate: smooth in the video, light to re-render.</summary>
    public const int FramesPerSecond = 120;

    /// <summary>How much of the trip the card spends in the air before it catches the orb.</summary>
    public const double CatchAt = 0.24;

    /// <summary>Reduced motion: a fade the size of the orb's own, nothing travels.</summary>
    public const double ReducedFade = 0.2;

    /// <summary>
    /// Measurement still needs a frame of the placed card: the float's own
    /// five-tick waits, and the orb's toss wait with the card inside it.
    /// </summary>
    public static readonly TimeSpan MeasureWait = TimeSpan.FromMilliseconds(150);

    /// <summary>The toss in the float's own frame - where its card stands, the orb measured with it.</summary>
    public static DockedOrbCardToss For(DockedOrbLayout layout) =>
        new(new(layout.Foot.X - layout.Panel.X, layout.Foot.Y - layout.Panel.Y), layout.Drop);

    /// <summary>How long each leg runs, in seconds.</summary>
    public static double Duration(DockedOrbCardLeg leg) => leg is DockedOrbCardLeg.Out ? DockedOrbTossPose.OutDuration : DockedOrbTossPose.BackDuration;

    /// <summary>What the card answers at one point of a leg, both clamped first.</summary>
    public static DockedOrbTossPose Pose(DockedOrbCardLeg leg, double progress)
    {
        // Progress outside 0..1 holds the pose at the leg's nearer end.
        double t = Math.Clamp(progress, 0, 1);
        return leg is DockedOrbCardLeg.Out ? DockedOrbTossPose.Out(t) : DockedOrbTossPose.Back(t);
    }

    /// <summary>
    /// The leg's sample points, the first at <paramref name="from"/>: the
    /// clock that allowed it missing its tick would allow it again unmoved,
    /// so a leg carrying over past back-pressure starts where it stood.
    /// </summary>
    public static IReadOnlyList<DockedOrbCardFrame> Frames(DockedOrbCardLeg leg, double from = 0)
    {
        double start = Math.Clamp(from, 0, 1);
        // The count is one frame per tick of the remaining run plus one, so both ends are sampled.
        // Back from 0.5 gives ceil(19.2) + 1 = 21. The minimum of two keeps the divisor below
        // nonzero.
        int count = Math.Max(2, (int)Math.Ceiling((1 - start) * Duration(leg) * FramesPerSecond) + 1);
        var frames = new DockedOrbCardFrame[count];
        for (int i = 0; i < count; i++)
        {
            // Time runs 0..1 over the remaining part only, not over the whole leg.
            double time = (double)i / (count - 1);
            // The pose progress is mapped back into start..1, so the first frame is the pose at
            // start.
            frames[i] = new(time, Pose(leg, start + (1 - start) * time));
        }
        return frames;
    }

    /// <summary>Where to land so the card reads where the orb is.</summary>
    public static double Resume(DockedOrbCardLeg leg, double scale)
    {
        // A scale of 1 gives 0, and 0.12 or less gives 1. A scale of 0.56 gives 0.5, so Out
        // resumes near 0.206 and Back near 0.794.
        double arriving = Math.Clamp((1 - scale) / 0.88, 0, 1);
        return leg is DockedOrbCardLeg.Out ? 1 - Math.Cbrt(arriving) : Math.Cbrt(arriving);
    }

    /// <summary>What is left of the leg's run once back-pressure lifts on the card.</summary>
    public static double Remaining(DockedOrbCardLeg leg, double from) => (1 - Math.Clamp(from, 0, 1)) * Duration(leg);

    /// <summary>How far the card has sunk toward the orb - along the dock's own line.</summary>
    public IslandVector Offset(DockedOrbTossPose pose) => new(pose.Sink * Drop.Dx, pose.Sink * Drop.Dy);
}
