namespace Cortex.App.Island;

/// <summary>
/// The docked orb's motion toward the place it is meant to be, advanced one frame at a time.
/// Home moves fly on a <see cref="DockedOrbFlight"/> (or, with motion reduced, hop: the orb
/// hides for <see cref="DockedOrbTuning.HopFade"/> and shows again where it is going); any
/// other move eases on two critically damped <see cref="DockedOrbAxis"/> springs. A value
/// type, so each copy is a snapshot of the motion, which <see cref="DockedOrbTrack"/> keeps
/// step by step.
/// </summary>
public struct DockedOrbGlide
{
    /// <summary>One step's inputs: the place wanted, the clock and its step, the room the orb
    /// lives in, its size, what it holds together with a card (relative to its centre; empty
    /// with no card), reduced motion, a roamed home that replaces the corner, and the taskbar.</summary>
    public record struct Frame(
        DockedOrbPlace Place,
        double Now,
        double Dt,
        IslandRect Room,
        double OrbSize,
        IslandRect Pair,
        bool ReduceMotion,
        IslandPoint? RestingHome,
        TaskbarEdge Taskbar);

    private DockedOrbAxis x;
    private DockedOrbAxis y;
    private DockedOrbFlight? flight;
    private double hopStart;
    private double rate;
    private DockedOrbPlace? place;

    /// <summary>An orb resting at <paramref name="at"/>.</summary>
    public DockedOrbGlide(IslandPoint at)
    {
        x = new DockedOrbAxis(at.X);
        y = new DockedOrbAxis(at.Y);
        flight = null;
        hopStart = double.NaN;
        rate = 0;
        place = null;
        Target = at;
        Hidden = false;
        Asleep = true;
    }

    /// <summary>Where the orb is headed.</summary>
    public IslandPoint Target { get; private set; }

    /// <summary>Where the orb is now.</summary>
    public readonly IslandPoint Center => new(x.Position, y.Position);

    /// <summary>True while a hop has the orb out of sight.</summary>
    public bool Hidden { get; private set; }

    /// <summary>True once the orb rests on its target and nothing moves.</summary>
    public bool Asleep { get; private set; }

    /// <summary>True while a flight carries the orb between two stations.</summary>
    public readonly bool Flying => flight is not null;

    /// <summary>
    /// Takes this frame's inputs and advances the motion by <see cref="Frame.Dt"/>. A target that
    /// moved starts the move: a flight (or hop) for a new home station, else an ease, at
    /// <see cref="DockedOrbTuning.PlaceRate"/> when the place itself changed and
    /// <see cref="DockedOrbTuning.FollowRate"/> otherwise.
    /// </summary>
    public void Step(Frame frame, DockedOrbTuning tuning)
    {
        var placed = place is { } was && was != frame.Place;
        place = frame.Place;
        var wanted = Want(frame, tuning);
        if (DockedOrbFit.Distance(wanted, Target) >= DockedOrbFit.Settled || (Asleep && DockedOrbFit.Distance(wanted, Center) >= DockedOrbFit.Settled))
        {
            Target = wanted;
            Asleep = false;
            Start(frame, tuning, placed);
        }

        Advance(frame, tuning);
    }

    private void Start(Frame frame, DockedOrbTuning tuning, bool placed)
    {
        if (Hidden)
        {
            // A hop under way lands on the new target when it shows again.
            return;
        }

        if (frame.Place == DockedOrbPlace.Home && DockedOrbFit.Distance(Center, Target) >= DockedOrbFit.Settled)
        {
            if (frame.ReduceMotion)
            {
                flight = null;
                Hidden = true;
                hopStart = frame.Now;
                return;
            }

            var half = frame.OrbSize / 2;
            flight = new DockedOrbFlight(Center, Target, frame.Now, frame.Room.Inset(tuning.EdgeInset + half, tuning.EdgeInset + half));
            return;
        }

        // Anything but a home station eases from where the orb is, a flight included.
        flight = null;
        rate = placed ? tuning.PlaceRate : tuning.FollowRate;
    }

    private void Advance(Frame frame, DockedOrbTuning tuning)
    {
        if (Hidden)
        {
            if (frame.Now - hopStart >= tuning.HopFade)
            {
                Land(Target);
            }

            return;
        }

        if (flight is { } trip)
        {
            if (trip.IsDoneAt(frame.Now))
            {
                Land(trip.To);
            }
            else
            {
                var at = trip.PositionAt(frame.Now);
                x = new DockedOrbAxis(at.X);
                y = new DockedOrbAxis(at.Y);
            }

            return;
        }

        if (Asleep)
        {
            return;
        }

        if (frame.ReduceMotion)
        {
            Land(Target);
            return;
        }

        x.Settle(Target.X, rate, frame.Dt);
        y.Settle(Target.Y, rate, frame.Dt);
        if (DockedOrbFit.Distance(Center, Target) < DockedOrbFit.Settled)
        {
            Land(Target);
        }
    }

    /// <summary>Puts the orb on <paramref name="point"/>, still, and ends any flight or hop.</summary>
    private void Land(IslandPoint point)
    {
        x = new DockedOrbAxis(point.X);
        y = new DockedOrbAxis(point.Y);
        flight = null;
        hopStart = double.NaN;
        Hidden = false;
        Asleep = DockedOrbFit.Distance(point, Target) < DockedOrbFit.Settled;
    }

    /// <summary>
    /// Home is the roamed home or the corner by the taskbar. Any other place keeps the orb where
    /// it is headed, held so that it (and its card, when one is paired) stays
    /// <see cref="DockedOrbTuning.EdgeInset"/> inside the room; an extent wider than the room
    /// holds to its left or top.
    /// </summary>
    private readonly IslandPoint Want(Frame frame, DockedOrbTuning tuning)
    {
        if (frame.Place == DockedOrbPlace.Home)
        {
            return frame.RestingHome ?? tuning.Home(frame.Room, frame.OrbSize, frame.Taskbar);
        }

        var extent = frame.Pair.Width > 0 && frame.Pair.Height > 0
            ? frame.Pair
            : DockedOrbRects.Around(default, new IslandSize(frame.OrbSize, frame.OrbSize));
        var inset = tuning.EdgeInset;
        var lowX = frame.Room.MinX + inset - extent.MinX;
        var lowY = frame.Room.MinY + inset - extent.MinY;
        var across = new DockedOrbSpan(lowX, Math.Max(lowX, frame.Room.MaxX - inset - extent.MaxX));
        var down = new DockedOrbSpan(lowY, Math.Max(lowY, frame.Room.MaxY - inset - extent.MaxY));
        return new IslandPoint(
            DockedOrbFit.Clamp(Target.X, across) ?? Target.X,
            DockedOrbFit.Clamp(Target.Y, down) ?? Target.Y);
    }
}
