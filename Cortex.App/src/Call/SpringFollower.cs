namespace Cortex.App.Call;

/// <summary>
/// A follower whose value moves toward a target with the same response and damping every time —
/// what the overshoot is built on, because the whole of it is values from the spec.
///
/// The response is the spring's period in seconds (SwiftUI's own), and the dampingFraction is the
/// damping ratio: under 1 it overshoots and settles, 1 lands without it. The force is integrated in
/// substeps no longer than a 240th of a second, and a step is never longer than a quarter second.
/// </summary>
public sealed class SpringFollower(double response, double dampingFraction, double initial = 0)
{
    // Substeps rather than integrating the frame whole: four evaluations a 60hz frame.
    private const double MaxSubstep = 1.0 / 240;

    /// <summary>
    /// The response must be above zero. For example, response 0.5 gives ω = 2π / 0.5 ≈ 12.57 rad/s.
    /// </summary>
    private readonly double _omega = 2 * Math.PI / response;
    private readonly double _zeta = dampingFraction;

    public double Value { get; private set; } = initial;

    public double Velocity { get; private set; }

    /// <summary>The target the next step moves toward; set before each step.</summary>
    public double Target { get; set; } = initial;

    public double Step(double deltaSeconds)
    {
        // A negative delta does nothing. A one-second stall integrates only 0.25 s, so the value
        // lags rather than leaping.
        var remaining = Math.Clamp(deltaSeconds, 0, 0.25);

        while (remaining > 0)
        {
            // A 1/60 s frame runs as four substeps of 1/240 s, and a 0.25 s cap as 60.
            var h = Math.Min(remaining, MaxSubstep);
            var acceleration = (-_omega * _omega * (Value - Target)) - (2 * _zeta * _omega * Velocity);

            // Velocity is updated before position, so the position step uses the new velocity.
            Velocity += acceleration * h;
            Value += Velocity * h;
            remaining -= h;
        }

        return Value;
    }

    /// <summary>
    /// Jumps with no motion: the target matches, so the next Step stays put until the target
    /// changes.
    /// </summary>
    public void Snap(double value)
    {
        Value = value;
        Target = value;
        Velocity = 0;
    }
}
