namespace Cortex.Core.Appearance.Orb;

/// <summary>
/// The bare mark's light: how strong its halo is, how much the voice adds to it, how lit its beads
/// are and how far its ink leans to a light surface, each easing toward what the activity asks;
/// and the halo's hue, cross-faded when the glow changes. Lit while the activity is not idle, or at
/// rest when asked to stay lit.
/// </summary>
public sealed class BareLight
{
    private const double Ease = 0.2;

    /// <summary>The seconds a change of glow takes to cross-fade.</summary>
    private const double FadeFor = 0.3;

    private BareLightMix target;
    private double lastNow = double.NaN;

    public BareLight(OrbActivity activity, bool onLight, bool litAtRest, OrbGlow glow)
    {
        Aim(activity, onLight, litAtRest);
        Mix = target;
        Fade = new GlowFade(glow);
    }

    public BareLightMix Mix { get; private set; }

    public GlowFade Fade { get; }

    public bool IsSettled => Mix == target && Fade.IsSettled;

    /// <summary>Fades the halo over to another hue.</summary>
    public void Aim(OrbGlow glow) => Fade.Aim(glow);

    /// <summary>Eases toward the light for these inputs by the time since the last advance (1/60 s after a pause).</summary>
    public void Advance(double now, OrbActivity activity, bool onLight, bool litAtRest)
    {
        Aim(activity, onLight, litAtRest);
        var dt = double.IsNaN(lastNow) ? 1.0 / 60 : Math.Clamp(now - lastNow, 0, 0.25);
        lastNow = now;
        Mix = new BareLightMix(
            OrbLattice.Follow(Mix.Halo, target.Halo, Ease, dt),
            OrbLattice.Follow(Mix.Voice, target.Voice, Ease, dt),
            OrbLattice.Follow(Mix.Beads, target.Beads, Ease, dt),
            OrbLattice.Follow(Mix.Light, target.Light, Ease, dt));
        Fade.Step(dt / FadeFor);
    }

    /// <summary>
    /// Off the frame loop: takes the inputs and forgets the last advance. A hidden mark lands on the
    /// light at once; a shown one keeps its light until the frames ease it, so it never jumps in view.
    /// </summary>
    public void Settle(OrbActivity activity, bool onLight, bool litAtRest, bool hidden)
    {
        Aim(activity, onLight, litAtRest);
        lastNow = double.NaN;
        if (!hidden) return;
        Mix = target;
        Fade.Finish();
    }

    private void Aim(OrbActivity activity, bool onLight, bool litAtRest)
    {
        var lit = activity != OrbActivity.Idle || litAtRest;
        var halo = !lit ? 0 : activity switch
        {
            OrbActivity.Listening or OrbActivity.Dictating => 0.45,
            OrbActivity.Speaking => 0.35,
            OrbActivity.Thinking or OrbActivity.Working => 0.5,
            OrbActivity.Ready => 0.4,
            OrbActivity.LiftOff => 0.6,
            OrbActivity.Saturated => 0.8,
            _ => 0.3,
        };
        var voice = activity is OrbActivity.Listening or OrbActivity.Dictating or OrbActivity.Speaking ? 0.5 : 0;
        target = new BareLightMix(halo, voice, lit ? 1 : 0, onLight ? 1 : 0);
    }
}

/// <summary>
/// The bare light's weights, 0..1: the halo, what the voice adds to it, how lit the beads are, and
/// how far ink and shadow lean to a light surface.
/// </summary>
public readonly record struct BareLightMix(double Halo, double Voice, double Beads, double Light);

/// <summary>One hue of the halo and its weight in the cross-fade.</summary>
public readonly record struct GlowLayer(OrbGlow Glow, double Weight);

/// <summary>The halo's hues, oldest first: the last is the one aimed at, fading in as the others fade out.</summary>
public sealed class GlowFade
{
    private readonly List<GlowLayer> layers = [];

    public GlowFade(OrbGlow glow) => layers.Add(new GlowLayer(glow, 1));

    public IReadOnlyList<GlowLayer> Layers => layers;

    public bool IsSettled => layers.Count == 1 && layers[0].Weight == 1;

    /// <summary>Puts the glow on top, keeping the weight it already has if it is still fading.</summary>
    public void Aim(OrbGlow glow)
    {
        var at = layers.FindIndex(layer => layer.Glow == glow);
        if (at == layers.Count - 1) return;
        var weight = at < 0 ? 0 : layers[at].Weight;
        if (at >= 0) layers.RemoveAt(at);
        layers.Add(new GlowLayer(glow, weight));
    }

    /// <summary>Moves every weight by <paramref name="amount"/>: the top one up to 1, the others down, gone at 0.</summary>
    public void Step(double amount)
    {
        var top = layers.Count - 1;
        layers[top] = layers[top] with { Weight = Math.Min(1, layers[top].Weight + amount) };
        for (int i = top - 1; i >= 0; i--)
        {
            var weight = layers[i].Weight - amount;
            if (weight <= 0) layers.RemoveAt(i);
            else layers[i] = layers[i] with { Weight = weight };
        }
    }

    /// <summary>Lands the fade: the top hue alone, in full.</summary>
    public void Finish()
    {
        var top = layers[^1] with { Weight = 1 };
        layers.Clear();
        layers.Add(top);
    }
}
