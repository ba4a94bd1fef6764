namespace Cortex.App.Theme;

/// <summary>
/// A damped spring whose response and damping follow the pointer: quicker
/// while it is over the orb and quickest while it is pressed.
/// </summary>
internal struct OrbSpring
{
    private const double SubStep = 1.0 / 240;

    /// <summary>
    /// Where the spring is right now.
    /// </summary>
    public double Value { get; private set; }

    /// <summary>
    /// How fast the spring is moving.
    /// </summary>
    public double Velocity { get; private set; }

    /// <summary>
    /// Whether the spring rests on the target now.
    /// </summary>
    public readonly bool IsAt(double target) => Value == target && Velocity == 0;

    /// <summary>
    /// Advances the spring toward the target in fixed sub-steps, snapping to
    /// it once it is close and slow.
    /// </summary>
    public void Step(double target, OrbPointer pointer, double dt)
    {
        // A spring resting on the target skips the pointer lookup and the integration.
        if (IsAt(target))
        {
            return;
        }

        (double response, double damping) = pointer switch
        {
            OrbPointer.Over => (0.35, 0.7),
            OrbPointer.Down => (0.16, 0.8),
            _ => (0.4, 1.0),
        };
        // Pressed gives 2π/0.16 ≈ 39.3 rad/s and over gives 2π/0.35 ≈ 18.0. Otherwise it is 2π/0.4
        // ≈ 15.7 with damping 1, which settles without overshoot.
        double bandwidth = 2 * Math.PI / response;
        // A negative dt moves nothing.
        double steps = Math.Max(0, dt);
        while (steps > 0)
        {
            double step = Math.Min(SubStep, steps);
            steps -= step;
            Velocity += (-bandwidth * bandwidth * (Value - target) - 2 * damping * bandwidth * Velocity) * step;
            Value += Velocity * step;
        }

        // These snap thresholds are ten times tighter than the box ease's.
        if (Math.Abs(Value - target) < 0.001 && Math.Abs(Velocity) < 0.01)
        {
            Value = target;
            Velocity = 0;
        }
    }
}
