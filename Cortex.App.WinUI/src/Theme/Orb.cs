using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using Windows.Graphics;
using Windows.UI.ViewManagement;

namespace Cortex.App.Theme;

/// <summary>
/// Eases the orb's box toward a target: a damped spring with a response of
/// 0.35 seconds and a damping of 0.8, or a short cubic ease when motion is
/// reduced.
/// </summary>
internal struct OrbBoxEase
{
    private const double Response = 0.35;
    private const double Damping = 0.8;

    /// <summary>
    /// How long the reduced-motion ease runs, in seconds, and the spring's
    /// fixed integration step.
    /// </summary>
    private const double ReducedFor = 0.2;
    private const double SubStep = 1.0 / 240;

    private double target;
    private double from;
    private bool easing;
    private double eased;

    /// <summary>
    /// Where the box is right now.
    /// </summary>
    public double Value { get; private set; }

    /// <summary>
    /// How fast the box is moving.
    /// </summary>
    public double Velocity { get; private set; }

    /// <summary>
    /// Whether the box rests on its target.
    /// </summary>
    public readonly bool IsSettled => Value == target && Velocity == 0;

    /// <summary>
    /// Sets a new target, restarting the ease where the box stands rather
    /// than where it last settled; the first target is taken at once.
    /// </summary>
    public void Aim(double next, bool reduced)
    {
        // A box of zero or less counts as not yet placed, so the target is taken at once with no
        // motion. Any real size is expected to be positive.
        if (Value <= 0)
        {
            Value = target = next;
            Velocity = 0;
            return;
        }
        // Aiming again at the same target leaves the running ease or spring alone instead of
        // restarting it.
        if (next == target)
        {
            return;
        }

        target = next;
        from = Value;
        easing = reduced;
        eased = 0;
        if (reduced)
        {
            // The ease ignores velocity. Clearing it lets IsSettled hold once the ease lands, and
            // stops the spring from taking over with leftover speed.
            Velocity = 0;
        }
    }

    /// <summary>
    /// Advances the box by dt seconds, along the reduced-motion ease while it
    /// runs and along the spring otherwise.
    /// </summary>
    public void Step(double dt)
    {
        if (IsSettled || dt <= 0)
        {
            return;
        }
        if (easing)
        {
            // Clamped so progress never passes 1, however large dt is.
            eased = Math.Min(ReducedFor, eased + dt);
            double progress = eased / ReducedFor;
            // A cubic ease in and out, symmetric about the middle: progress 0.25 gives 0.0625 and
            // progress 0.75 gives 0.9375.
            double curved = progress < 0.5 ? 4 * progress * progress * progress : 1 - Math.Pow(-2 * progress + 2, 3) / 2;
            // The last frame lands exactly on the target so that IsSettled can become true.
            Value = progress >= 1 ? target : from + (target - from) * curved;
            if (progress >= 1)
            {
                easing = false;
            }
            return;
        }

        // The spring's angular frequency, integrated in fixed sub-steps.
        double bandwidth = 2 * Math.PI / Response;
        // This is 2π/0.35 ≈ 17.95 rad/s. A 1/60 s frame runs as four sub-steps of 1/240 s, which
        // keeps the spring stable on long frames. Velocity is updated before position in each
        // sub-step.
        double steps = dt;
        while (steps > 0)
        {
            double step = Math.Min(SubStep, steps);
            steps -= step;
            Velocity += (-bandwidth * bandwidth * (Value - target) - 2 * Damping * bandwidth * Velocity) * step;
            Value += Velocity * step;
        }

        // Once the box is close and slow it snaps to rest. Without this the spring would keep
        // stepping on tiny residues and never report settled.
        if (Math.Abs(Value - target) < 0.01 && Math.Abs(Velocity) < 0.1)
        {
            Value = target;
            Velocity = 0;
        }
    }
}

/// <summary>
/// The rebrand palette, and the colour each orb glow is drawn in.
/// </summary>
public static class RebrandBrand
{
    public static readonly global::Windows.UI.Color Quartz = global::Windows.UI.Color.FromArgb(255, 0xE0, 0x42, 0xFF);
    public static readonly global::Windows.UI.Color Azure = global::Windows.UI.Color.FromArgb(255, 0x14, 0x9A, 0xFB);
    public static readonly global::Windows.UI.Color SpringGreen = global::Windows.UI.Color.FromArgb(255, 0x13, 0xEF, 0x93);
    public static readonly global::Windows.UI.Color Orange = global::Windows.UI.Color.FromArgb(255, 0xEF, 0x85, 0x26);
    public static readonly global::Windows.UI.Color OffWhite = global::Windows.UI.Color.FromArgb(255, 0xFC, 0xFA, 0xF8);
    public static readonly global::Windows.UI.Color OffBlack = global::Windows.UI.Color.FromArgb(255, 0x1D, 0x1D, 0x1D);

    /// <summary>
    /// Any glow not listed, Quartz included, is drawn in Quartz.
    /// </summary>
    public static global::Windows.UI.Color Of(Cortex.Core.Appearance.Orb.OrbGlow glow) => glow switch
    {
        Cortex.Core.Appearance.Orb.OrbGlow.Azure => Azure,
        Cortex.Core.Appearance.Orb.OrbGlow.SpringGreen => SpringGreen,
        Cortex.Core.Appearance.Orb.OrbGlow.Orange => Orange,
        Cortex.Core.Appearance.Orb.OrbGlow.OffWhite => OffWhite,
        _ => Quartz,
    };
}

/// <summary>
/// Whether the orb should keep its motion down: when the screens are held
/// still, or when the system has animations turned off.
/// </summary>
public static class OrbMotionSetting
{
    /// <summary>
    /// Held for the life of the type so that its change handler stays attached.
    /// </summary>
    private static readonly UISettings? Settings = Create();
    /// <summary>
    /// Static initialisers run in order, so Settings exists before this reads it. The field is
    /// volatile because the change handler may write it on a different thread from the readers.
    /// </summary>
    private static volatile bool s_animations = Read(Settings);

    public static event Action? Changed;

    /// <summary>
    /// Either screens held still or animations turned off is enough to reduce motion.
    /// </summary>
    public static bool ReduceMotion => Cortex.Core.Screens.ScreensStill.On || !s_animations;

    private static UISettings? Create()
    {
        try
        {
            UISettings settings = new();
            settings.AnimationsEnabledChanged += (sender, _) =>
            {
                s_animations = Read(sender);
                Changed?.Invoke();
            };
            return settings;
        }
        catch (Exception)
        {
            // Without UISettings, animations are taken as on and Changed never fires.
            return null;
        }
    }

    private static bool Read(UISettings? settings)
    {
        try
        {
            // A missing settings object or a failing read counts as animations on.
            return settings?.AnimationsEnabled ?? true;
        }
        catch (Exception)
        {
            return true;
        }
    }
}
