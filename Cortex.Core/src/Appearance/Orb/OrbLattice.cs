namespace Cortex.Core.Appearance.Orb;

/// <summary>
/// The orb's lattice: beads in rings around a central point, dots and pills by turns. Its static
/// members are the measures shared by every surface drawing the orb. An instance is one drawn
/// mark's field, stepped frame by frame: it opens (blooms) with its activity and the voice level,
/// fills as it gets ready, runs a lamp round the rings while it works, breathes at rest when asked,
/// and on an entrance assembles ring by ring from the centre.
/// </summary>
public sealed class OrbLattice
{
    /// <summary>The quietest amplitude the orb shows, in decibels; anything below reads as silence.</summary>
    public const double FloorDb = -50;

    /// <summary>How open the lattice is at rest: rings at their laid-out radii.</summary>
    public const double RestBloom = 0.62;

    /// <summary>The seconds one rest breath takes.</summary>
    public const double BreathPeriod = 4.8;

    /// <summary>How much a full breath grows a ring, about the centre.</summary>
    private const double BreathSwell = 0.09;

    /// <summary>How far each ring's breath trails the ring inside it, as a fraction of a breath.</summary>
    private const double RingLag = 0.08;

    /// <summary>The seconds the working lamp takes to go once round.</summary>
    private const double SweepPeriod = 1.6;

    private const double EntranceFor = 1.2;

    /// <summary>How much later each ring starts its entrance than the one inside it, as a fraction of the entrance.</summary>
    private const double RingDelay = 0.12;

    private const double BloomEase = 0.18;
    private const double ReadyEase = 0.12;
    private const double SweepEase = 0.3;
    private const double BreathEase = 0.4;
    private const double LevelRise = 0.05;
    private const double LevelFall = 0.2;

    /// <summary>The rings, centre outward. Radius and bead size are fractions of the frame's size.</summary>
    public static IReadOnlyList<OrbRing> Rings { get; } =
    [
        new(1, 0, 0.07, OrbShape.Dot),
        new(6, 0.11, 0.05, OrbShape.Pill),
        new(12, 0.2, 0.04, OrbShape.Dot),
        new(18, 0.29, 0.035, OrbShape.Pill),
        new(24, 0.37, 0.028, OrbShape.Dot),
    ];

    private static readonly int BeadCount = Rings.Sum(ring => ring.Count);

    private double bloom;
    private double readiness;
    private double envelope;
    private double sweep;
    private double breath;
    private double breathPhase;
    private double assembly;
    private double heard;
    private double reading = double.NaN;
    private double readAt;
    private double lastClock = double.NaN;

    /// <summary>
    /// A field for the activity. With an entrance (and motion allowed) it starts collapsed on the
    /// centre and assembles; otherwise it starts where the activity holds it.
    /// </summary>
    public OrbLattice(OrbActivity activity, bool reduced, bool entrance)
    {
        Activity = activity;
        Reduced = reduced;
        bloom = BloomTarget;
        readiness = ReadyTarget;
        assembly = entrance && !reduced ? 0 : 1;
    }

    public OrbActivity Activity { get; set; }

    /// <summary>Reduced motion: every step lands on its target at once, and there is no breath.</summary>
    public bool Reduced { get; set; }

    /// <summary>Pointer over or pressing the mark: the field gets ready.</summary>
    public bool Armed { get; set; }

    /// <summary>Whether the field breathes once it is otherwise at rest.</summary>
    public bool Breathes { get; set; }

    /// <summary>
    /// Seconds a level reading counts for: a reading unchanged for longer is stale and the voice
    /// falls away. Zero or less keeps a reading until the next.
    /// </summary>
    public double ReadingGap { get; set; }

    /// <summary>The field's own seconds, advanced by each step.</summary>
    public double Time { get; private set; }

    /// <summary>How ready the field is, 0..1: full while armed or ready.</summary>
    public double Readiness => readiness;

    /// <summary>The voice level as followed by the field, 0..1: quick to rise, slower to fall.</summary>
    public double Envelope => envelope;

    /// <summary>
    /// Nothing moves: every value is on its target, no breath plays, and the activity is not a live
    /// one (those keep reading the level and running the lamp). Under reduced motion, once on target.
    /// </summary>
    public bool IsSettled => Steady && (Reduced || (!Live && breath == 0 && BreathTarget == 0));

    /// <summary>Everything is on its target except the rest breath, which plays in full.</summary>
    public bool IsOnlyBreathing => !Reduced && !Live && Steady && breath == 1 && BreathTarget == 1;

    private bool Live => Activity is OrbActivity.Listening or OrbActivity.Dictating or OrbActivity.Speaking
        or OrbActivity.Thinking or OrbActivity.Working;

    private bool Steady =>
        bloom == BloomTarget && readiness == ReadyTarget && envelope == heard && sweep == SweepTarget
        && breath == BreathTarget && assembly >= 1;

    private bool AtRest => Activity is OrbActivity.Idle or OrbActivity.Resting && !Armed && heard == 0;

    private double BloomTarget => Activity switch
    {
        OrbActivity.Ready => 0.7,
        OrbActivity.LiftOff => 0.85,
        OrbActivity.Saturated => 1,
        OrbActivity.Thinking or OrbActivity.Working => 0.7,
        OrbActivity.Listening or OrbActivity.Dictating or OrbActivity.Speaking => RestBloom + (1 - RestBloom) * heard,
        _ => RestBloom,
    };

    private double ReadyTarget =>
        Armed || Activity is OrbActivity.Ready or OrbActivity.LiftOff or OrbActivity.Saturated ? 1 : 0;

    private double SweepTarget => Activity is OrbActivity.Thinking or OrbActivity.Working ? 1 : 0;

    private double BreathTarget => Breathes && !Reduced && AtRest ? 1 : 0;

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

    /// <summary>A bead's alpha when the lattice is open by <paramref name="bloom"/> (0..1).</summary>
    public static double AlphaAtBloom(double bloom) => 0.4 + 0.6 * Math.Clamp(bloom, 0, 1);

    /// <summary>The lattice at rest in the frame: rest bloom, assembled, no breath, lamps full.</summary>
    public static OrbPose[] RestingPoses(OrbFrame frame) => Lay(frame, RestBloom, 1, 0, 0, 0, 0);

    /// <summary>The ring's breath (0..1) at <paramref name="count"/> even steps through one breath.</summary>
    public static double[] RestBreathKeyframes(int ring, int count)
    {
        var keyframes = new double[count];
        for (int k = 0; k < count; k++) keyframes[k] = Wave(ring, (double)k / count);
        return keyframes;
    }

    /// <summary>A keyframe table read at a phase (any number; one breath is 1), straight between keyframes.</summary>
    public static double RestBreath(double[] keyframes, double phase)
    {
        var at = Frac(phase) * keyframes.Length;
        var k = Math.Min((int)at, keyframes.Length - 1);
        var next = keyframes[(k + 1) % keyframes.Length];
        return keyframes[k] + (next - keyframes[k]) * (at - k);
    }

    /// <summary>
    /// Takes the level reading (null for none) at the clock's seconds, steps the field by the time
    /// since the last advance (1/60 s after a hold, never more than 0.25 s) and lays it out.
    /// </summary>
    public OrbPose[] Advance(double clock, double? level, OrbFrame frame)
    {
        var dt = double.IsNaN(lastClock) ? 1.0 / 60 : Math.Clamp(clock - lastClock, 0, 0.25);
        lastClock = clock;
        if (level is { } now)
        {
            // A reading that differs from the last is a new one.
            if (now != reading)
            {
                reading = now;
                readAt = clock;
            }
            heard = ReadingGap > 0 && clock - readAt > ReadingGap ? 0 : Math.Clamp(now, 0, 1);
        }
        else
        {
            reading = double.NaN;
            heard = 0;
        }
        return Step(dt, frame);
    }

    /// <summary>Steps the field by <paramref name="dt"/> seconds (0 only lays it out) and lays it out in the frame.</summary>
    public OrbPose[] Step(double dt, OrbFrame frame)
    {
        if (dt > 0)
        {
            Time += dt;
            if (Reduced)
            {
                ComeToRest();
            }
            else
            {
                envelope = Follow(envelope, heard, heard > envelope ? LevelRise : LevelFall, dt);
                bloom = Follow(bloom, BloomTarget, BloomEase, dt);
                readiness = Follow(readiness, ReadyTarget, ReadyEase, dt);
                sweep = Follow(sweep, SweepTarget, SweepEase, dt);
                breath = Follow(breath, BreathTarget, BreathEase, dt);
                assembly = Math.Min(1, assembly + dt / EntranceFor);
                if (breath > 0) breathPhase = Frac(breathPhase + dt / BreathPeriod);
            }
        }
        return Lay(frame, bloom, assembly, breath, breathPhase, sweep, Time);
    }

    /// <summary>Lands every value on its target at once.</summary>
    public void ComeToRest()
    {
        envelope = heard;
        bloom = BloomTarget;
        readiness = ReadyTarget;
        sweep = SweepTarget;
        breath = BreathTarget;
        assembly = 1;
    }

    /// <summary>Forgets the last advance's clock, so a pause is not stepped through.</summary>
    public void HoldClock() => lastClock = double.NaN;

    /// <summary>The rest breath's phase at the clock's seconds, counting the time since the last advance.</summary>
    public double RestBreathPhase(double clock) =>
        Frac(breathPhase + (double.IsNaN(lastClock) ? 0 : Math.Max(0, clock - lastClock)) / BreathPeriod);

    /// <summary>Takes the rest breath back at a phase, as at the clock's seconds <paramref name="now"/>.</summary>
    public void ResumeRestBreath(double phase, double now)
    {
        breathPhase = Frac(phase);
        lastClock = now;
    }

    internal static double Frac(double value) => value - Math.Floor(value);

    /// <summary>Eases a value toward its target with the time constant; close enough lands on it.</summary>
    internal static double Follow(double value, double target, double ease, double dt)
    {
        var next = target + (value - target) * Math.Exp(-dt / ease);
        return Math.Abs(next - target) < 0.001 ? target : next;
    }

    /// <summary>A ring's breath at a phase: 0 at rest, 1 at the full breath, each ring trailing the one inside.</summary>
    private static double Wave(int ring, double phase) => 0.5 - 0.5 * Math.Cos(2 * Math.PI * (phase - ring * RingLag));

    private static OrbPose[] Lay(OrbFrame frame, double bloom, double assembly, double breath, double breathPhase, double sweep, double time)
    {
        var poses = new OrbPose[BeadCount];
        // The rings spread a quarter of the way further, or closer, per unit of bloom off rest.
        var spread = 1 + 0.25 * (bloom - RestBloom);
        var alpha = AlphaAtBloom(bloom);
        var turn = 2 * Math.PI * time / SweepPeriod;
        int n = 0;
        for (int ri = 0; ri < Rings.Count; ri++)
        {
            var ring = Rings[ri];
            var entered = Entered(ri, assembly);
            var breathing = breath * Wave(ri, breathPhase);
            var swell = 1 + BreathSwell * breathing;
            var radius = ring.Radius * frame.Size * spread * entered * swell;
            for (int i = 0; i < ring.Count; i++)
            {
                // Odd rings sit half a step round, so their beads fall between the even rings' beads.
                var angle = 2 * Math.PI * (i + (ri % 2 == 0 ? 0 : 0.5)) / ring.Count - Math.PI / 2;
                var lamp = 1 - sweep * (0.5 - 0.5 * Math.Cos(angle - turn));
                poses[n++] = new OrbPose(
                    frame.Cx + radius * Math.Cos(angle),
                    frame.Cy + radius * Math.Sin(angle),
                    ring.Size * frame.Size * swell,
                    ring.Shape,
                    Frac(i * 0.6180339887 + ri * 0.3819660113),
                    ri,
                    breathing,
                    alpha * entered,
                    lamp);
            }
        }
        return poses;
    }

    /// <summary>How far a ring has come out in the entrance, 0..1, easing out; each ring starts a little after the one inside.</summary>
    private static double Entered(int ring, double assembly)
    {
        if (assembly >= 1) return 1;
        var span = 1 - (Rings.Count - 1) * RingDelay;
        var t = Math.Clamp((assembly - ring * RingDelay) / span, 0, 1);
        return 1 - Math.Pow(1 - t, 3);
    }
}
