namespace Cortex.App.Island;

/// <summary>
/// The island orb's gentle trip to a corner, sampled ahead of time into a timeline of steps
/// with the fades that go with it.
/// The timeline is drawn BESIDE the motion rather than inside it, so <see cref="DockedOrbGlide"/>
/// steps exactly as before, move by move, with nothing read from its internals.
/// <see cref="Longest"/> is only a safety net that bounds the work.
/// </summary>
public sealed class DockedOrbTrack
{
    /// <summary>One timeline entry: from <see cref="Time"/> the orb sits at <see cref="Center"/> and is hidden or shown by <paramref name="Hidden"/>.</summary>
    public readonly record struct Step(double Time, IslandPoint Center, bool Hidden);

    /// <summary>One change of opacity: from <see cref="Time"/> the orb is at <paramref name="Opacity"/> over <paramref name="Duration"/>.</summary>
    public readonly record struct Fade(double Time, double Opacity, double Duration);

    /// <summary>How often the timeline is sampled, in seconds.</summary>
    public const double StepTime = 1.0 / 120.0;

    /// <summary>
    /// The longest timeline that is ever sampled, in seconds, used only to bound work for a
    /// glide that never settles.
    /// </summary>
    public const double Longest = 3.0;

    /// <summary>How long the hop back into view returns to the fade's peak.</summary>
    public const double HopIn = 0.15;

    /// <summary>
    /// One sample per StepTime, first at time 0; always the same length as states, index for index.
    /// </summary>
    private readonly Step[] steps;

    /// <summary>
    /// states[i] is the glide as it stood when steps[i] was taken.
    /// </summary>
    private readonly DockedOrbGlide[] states;

    private DockedOrbTrack(Step[] steps, DockedOrbGlide[] states, Fade[] fades, double duration)
    {
        this.steps = steps;
        this.states = states;
        Fades = fades;
        Duration = duration;
    }

    /// <summary>The timeline, one step per <see cref="StepTime"/>, first at time 0.</summary>
    public IReadOnlyList<Step> Steps => steps;

    /// <summary>The opacity changes over the flight: down as the orb hides, back up as it shows again.</summary>
    public IReadOnlyList<Fade> Fades { get; }

    /// <summary>The movement's full length in seconds, running past the last step by its fade; 0 when there is none.</summary>
    public double Duration { get; }

    /// <summary>True when the orb moves to a new place and earns the window.</summary>
    public bool Moves => Duration > 0;

    /// <summary>The glide's state once the timeline is over.</summary>
    public DockedOrbGlide Final => states[^1];

    /// <summary>True when the timeline ends asleep rather than ending on a flight.</summary>
    public bool Settles => Final.Asleep;

    /// <summary>True when the glide is flying at some point on the timeline.</summary>
    public bool Flies => states.Any(state => state.Flying);

    /// <summary>The time at which the last flight on the timeline is over, or 0 when nothing flies.</summary>
    public double FlightEnds
    {
        get
        {
            // A flight covering step i lasts until the next step begins; on the final step it runs
            // to Duration.
            var last = Array.FindLastIndex(states, state => state.Flying);
            if (last < 0)
            {
                return 0;
            }

            return last + 1 >= steps.Length ? Duration : steps[last + 1].Time;
        }
    }

    /// <summary>
    /// Plans a fresh copy of <paramref name="glide"/> through the orb's move, which already
    /// carries its current place, size, sleep and screen, so the caller's glide is untouched.
    /// </summary>
    public static DockedOrbTrack Build(
        DockedOrbGlide glide, DockedOrbGlide.Frame inputs, double scale, DockedOrbTuning tuning)
    {
        var start = inputs.Now;
        var steps = new List<Step>();
        var states = new List<DockedOrbGlide>();

        inputs.Now = start;
        // A zero Dt applies the inputs at the start time without advancing the motion, giving the
        // entry at time 0.
        inputs.Dt = 0;
        glide.Step(inputs, tuning);
        steps.Add(new Step(0, OnPixels(glide.Center, scale), glide.Hidden));
        states.Add(glide);

        var end = (int)Math.Ceiling(Longest / StepTime);
        // Sampling stops at the first asleep state, which becomes the last step; only a glide that
        // never sleeps reaches the cap.
        for (var index = 1; index <= end && !glide.Asleep; index++)
        {
            // Each time comes from the index rather than a running sum, so rounding does not build
            // up.
            inputs.Now = start + (index * StepTime);
            inputs.Dt = StepTime;
            glide.Step(inputs, tuning);
            steps.Add(new Step(index * StepTime, OnPixels(glide.Center, scale), glide.Hidden));
            states.Add(glide);
        }

        var fades = FadesOf(steps, tuning);
        var ends = steps.Count > 1 ? steps[^1].Time : 0.0;
        // A lone step, or one where the orb neither moves nor fades, has no duration. A fade may
        // outlast the last step: last step at 0.5 and a fade at 0.45 over 0.12 give 0.57.
        var duration = steps.Count > 1 && (steps.Any(step => step.Center != steps[0].Center) || fades.Length > 0)
            ? Math.Max(ends, fades.Select(fade => fade.Time + fade.Duration).DefaultIfEmpty(0.0).Max())
            : 0.0;
        return new(steps.ToArray(), states.ToArray(), fades, duration);
    }

    /// <summary>The glide's exact state at <paramref name="elapsed"/> seconds into the movement, clamped to the timeline.</summary>
    public DockedOrbGlide StateAt(double elapsed) => states[IndexAt(elapsed)];

    /// <summary>Where the orb sits at <paramref name="elapsed"/> seconds, on the timeline's steps; between steps the drawn place holds and only the fades move.</summary>
    public IslandPoint CenterAt(double elapsed) => steps[IndexAt(elapsed)].Center;

    /// <summary>
    /// The smallest rectangle around the whole timeline, padded by <paramref name="reach"/>, so
    /// one window covers every step of the move and nothing needs changing while it plays.
    /// </summary>
    public IslandRect PathBox(double reach)
    {
        var left = steps.Min(step => step.Center.X);
        var top = steps.Min(step => step.Center.Y);
        var right = steps.Max(step => step.Center.X);
        var bottom = steps.Max(step => step.Center.Y);
        // Centres from x 100 to 160 with reach 20 give left 80 and width 100.
        return new(left - reach, top - reach, (right - left) + (2 * reach), (bottom - top) + (2 * reach));
    }

    /// <summary>
    /// The nudge keeps a time landing on a step from flooring to the one before it. Times at or
    /// below 0 give the first step, times past the end the last.
    /// </summary>
    private int IndexAt(double elapsed) =>
        elapsed <= 0 ? 0 : Math.Min((int)Math.Floor((elapsed / StepTime) + 1e-9), steps.Length - 1);

    private static Fade[] FadesOf(List<Step> steps, DockedOrbTuning tuning)
    {
        var fades = new List<Fade>();
        // Starts unhidden, so a timeline that opens hidden gets a fade-out at time 0; fades appear
        // only where Hidden flips.
        var shown = false;
        foreach (var step in steps)
        {
            if (step.Hidden == shown)
            {
                continue;
            }

            shown = step.Hidden;
            fades.Add(shown
                ? new(step.Time, 0, tuning.HopFade)
                : new Fade(step.Time, 1, HopIn));
        }

        return fades.ToArray();
    }

    /// <summary>
    /// The centre on whole device pixels, rounded once here so the timeline draws on a pixel.
    /// Without a positive scale the point is left as it is.
    /// </summary>
    private static IslandPoint OnPixels(IslandPoint point, double scale) =>
        scale > 0 ? new(Math.Round(point.X * scale) / scale, Math.Round(point.Y * scale) / scale) : point;
}
