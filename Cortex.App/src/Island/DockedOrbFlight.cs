namespace Cortex.App.Island;

/// <summary>
/// The geometry of the docked orb travelling between two of its stations, in island coordinates.
///
/// <para>
/// The path is a quadratic curve whose control point is the straight line's midpoint pushed
/// sideways by a fraction of the trip's length, capped, and kept inside the room. The motion is
/// eased, and the end is exact: the flight completes at the target.
/// </para>
/// </summary>
public readonly record struct DockedOrbFlight
{
    /// <summary>Seconds: the trip between two stations near enough to read as one step.</summary>
    public const double Shortest = 0.45;

    /// <summary>Seconds: the longest the trip takes.</summary>
    public const double Longest = 0.65;

    /// <summary>The distance, in island points, at which the trip is at its longest.</summary>
    public const double FarDistance = 1600;

    /// <summary>How much the trip curves as a fraction of its own length.</summary>
    public const double Bow = 0.15;

    /// <summary>The most the trip curves, in island points, however far it goes.</summary>
    public const double MaxBow = 80;

    /// <summary>
    /// How long a trip between two stations takes, for a distance between them.
    ///
    /// <para>
    /// Grows with the square root of the distance, from <see cref="Shortest"/> at no distance to
    /// <see cref="Longest"/> at <see cref="FarDistance"/> and beyond.
    /// </para>
    /// </summary>
    public static double DurationFor(double distance)
    {
        // Negative distances count as zero and anything past FarDistance as FarDistance. For 400
        // points, sqrt(400 / 1600) = 0.5, giving 0.45 + 0.2 × 0.5 = 0.55 seconds.
        var span = Math.Sqrt(Math.Min(1, Math.Max(0, distance) / FarDistance));
        return Shortest + (Longest - Shortest) * span;
    }

    /// <summary>
    /// A flight from <paramref name="from"/> to <paramref name="to"/>, within <paramref name="room"/>,
    /// beginning at monotonic time <paramref name="start"/>.
    /// </summary>
    public DockedOrbFlight(IslandPoint from, IslandPoint to, double start, IslandRect room)
    {
        From = from;
        To = to;
        Start = start;

        var dx = to.X - from.X;
        var dy = to.Y - from.Y;
        var distance = double.Hypot(dx, dy);
        Duration = DurationFor(distance);

        // The straight line's own midpoint, pushed sideways. Endpoints that coincide have no
        // direction to bow off; the control rests on the midpoint.
        var mid = new IslandPoint((from.X + to.X) / 2, (from.Y + to.Y) / 2);
        if (distance < 1) { Control = mid; return; }

        // The cap takes over from about 533 points on, so a 1000-point trip would bow 150 but bows
        // 80.
        var sag = Math.Min(MaxBow, distance * Bow);
        // The side is fixed by the chord's direction, so a trip and its return bow the same way.
        var side = dx < 0 || (dx == 0 && dy < 0) ? -1 : 1;
        // (dy, -dx) / distance is a unit normal to the chord, so before clamping the control sits
        // exactly sag points off the midpoint.
        var mx = mid.X + side * (dy / distance) * sag;
        var my = mid.Y - side * (dx / distance) * sag;
        // A quadratic curve stays inside the triangle of its three points, so with both ends in
        // the room the clamped control keeps the whole path in it.
        Control = new IslandPoint(Clamp(mx, room.MinX, room.MaxX), Clamp(my, room.MinY, room.MaxY));
    }

    /// <summary>Where the circle is travelling from.</summary>
    public IslandPoint From { get; }

    /// <summary>Where the circle is travelling to.</summary>
    public IslandPoint To { get; }

    /// <summary>The control point of the curve.</summary>
    public IslandPoint Control { get; }

    /// <summary>The monotonic second the flight begins.</summary>
    public double Start { get; }

    /// <summary>How long the flight takes.</summary>
    public double Duration { get; }

    /// <summary>The monotonic second the flight completes.</summary>
    public double End => Start + Duration;

    /// <summary>The circle's centre at monotonic time <paramref name="now"/>.</summary>
    public IslandPoint PositionAt(double now)
    {
        if (now >= End) return To;

        // Duration is never below Shortest, so this never divides by zero; times before Start give
        // t = 0 and hold at From.
        var t = Math.Clamp((now - Start) / Duration, 0, 1);
        var u = Ease(t);
        var v = 1 - u;
        return new IslandPoint(
            v * v * From.X + 2 * v * u * Control.X + u * u * To.X,
            v * v * From.Y + 2 * v * u * Control.Y + u * u * To.Y);
    }

    /// <summary>True once the circle has completed the whole flight.</summary>
    public bool IsDoneAt(double now) => now >= End;

    private static double Ease(double t)
    {
        t = Math.Min(1, Math.Max(0, t));
        // Cubic ease-in-out: slow at both ends, with 0, 0.5 and 1 mapping to themselves.
        return t < 0.5 ? 4 * t * t * t : 1 - Math.Pow(-2 * t + 2, 3) / 2;
    }

    private static double Clamp(double value, double low, double high)
    {
        // An infinite or NaN edge leaves the value unclamped.
        if (!double.IsFinite(low) || !double.IsFinite(high)) return value;
        // An inverted range, with high below low, collapses to low.
        return Math.Min(Math.Max(value, low), Math.Max(low, high));
    }
}
