namespace Cortex.App.Island;

using System;
using Cortex.App.Modes;
using Cortex.Core.Appearance.Orb;

/// <summary>What the orb shows at a moment of a dropdown's life.</summary>
/// <param name="Scale">The orb's radius as a fraction of its resting one.</param>
/// <param name="Sink">How far down into the screen the orb has slid, as a fraction of its height.</param>
/// <param name="Opacity">The orb's own opacity.</param>
/// <param name="Content">The dropdown's opacity.</param>
public readonly record struct DockedOrbTossPose(double Scale, double Sink, double Opacity, double Content)
{
    /// <summary>
    /// Full size, not sunk, fully shown. Out(1) and Back(0) both equal this pose.
    /// </summary>
    public static readonly DockedOrbTossPose Rest = new(1, 0, 1, 1);

    /// <summary>How long the out-toss takes.</summary>
    public const double OutDuration = 0.45;

    /// <summary>How long the back-toss takes.</summary>
    public const double BackDuration = 0.32;

    /// <summary>
    /// The out-toss at its <paramref name="progress"/> of completion: the orb grows and
    /// rises out of the edge, fading in over the first quarter, while the dropdown fades
    /// in between a third and most of the way. It ends on <see cref="Rest"/>.
    /// </summary>
    public static DockedOrbTossPose Out(double progress)
    {
        // Cubic ease-out. At progress 0.5 the ease is 0.875, giving scale 0.89 and sink 0.125.
        var shrink = EaseOut(progress);
        return new(
            Scale: 0.12 + 0.88 * shrink,
            Sink: 1 - shrink,
            Opacity: EaseOut(Span(progress, 0, 0.25)),
            Content: EaseOut(Span(progress, 0.35, 0.85)));
    }

    /// <summary>
    /// The back-toss at its <paramref name="progress"/> of completion: starting from
    /// <see cref="Rest"/>, the orb shrinks and sinks into the edge, fading out over the
    /// last quarter, while the dropdown fades out early.
    /// </summary>
    public static DockedOrbTossPose Back(double progress)
    {
        // Cubic ease-in, the mirror of Out's curve. At progress 0.5 the value is 0.125, giving
        // scale 0.89 and sink 0.125.
        var expand = Math.Pow(progress, 3);
        return new(
            Scale: 1 - 0.88 * expand,
            Sink: expand,
            Opacity: 1 - EaseOut(Span(progress, 0.75, 1)),
            Content: 1 - EaseOut(Span(progress, 0, OutDuration)));
    }

    /// <summary>
    /// Maps t from [from, to] onto 0–1, clamped. For example, 0.6 across 0.35–0.85 gives 0.5.
    /// Bounds must differ; every call here passes distinct ones.
    /// </summary>
    static double Span(double t, double from, double to) =>
        Math.Min(Math.Max((t - from) / (to - from), 0), 1);

    /// <summary>
    /// Runs 0 to 1 over 0 to 1 and is steepest at the start.
    /// </summary>
    static double EaseOut(double p) => 1 - Math.Pow(1 - p, 3);
}

/// <summary>
/// A response that chases its target with critical damping, advanced in closed form,
/// so any frame step lands exactly on the same curve.
/// </summary>
/// <param name="Position">Where it is now.</param>
/// <param name="Velocity">How it is moving now, per second.</param>
public record struct DockedOrbAxis(double Position, double Velocity = 0)
{
    /// <summary>
    /// Advance by <paramref name="dt"/> seconds toward <paramref name="target"/> with
    /// critical damping — fastest without crossing it.
    /// </summary>
    public void Settle(double target, double rate, double dt)
    {
        // Closed form x(t) = (x0 + (v0 + r·x0)·t)·e^(−r·t), with v the derivative of that. A dt of
        // 0 leaves the state unchanged. A positive rate is needed for it to decay.
        var offset = Position - target;
        var twist = Velocity + rate * offset;
        var decay = Math.Exp(-rate * dt);
        Position = target + (offset + twist * dt) * decay;
        Velocity = (Velocity - rate * twist * dt) * decay;
    }
}

/// <summary>The screen's allowance along one axis: the orb may be put anywhere between
/// the two.</summary>
readonly record struct DockedOrbSpan(double Low, double High);

/// <summary>Pure helpers of the orb's hold behavior.</summary>
static class DockedOrbFit
{
    public const double Settled = 0.5;

    public static double Distance(IslandPoint a, IslandPoint b) =>
        double.Hypot(a.X - b.X, a.Y - b.Y);

    /// <summary><paramref name="value"/> held inside <paramref name="span"/>; null when
    /// the span is not a usable range.</summary>
    public static double? Clamp(double value, DockedOrbSpan span) =>
        double.IsFinite(span.Low) && double.IsFinite(span.High)
            ? Math.Min(Math.Max(value, span.Low), span.High)
            : null;

    /// <summary><paramref name="rect"/> shifted, if need be, to sit at least
    /// <paramref name="inset"/> points inside <paramref name="bounds"/>; held to the top
    /// and left edges when it is taller or wider than the bounds.</summary>
    public static IslandRect Keep(IslandRect rect, IslandRect bounds, double inset)
    {
        var kept = rect;
        // Max is applied last, so an oversized rect holds to the left or top inset. With bounds
        // 0–100, inset 10 and width 30, X 90 becomes 60.
        kept.X = Math.Max(bounds.MinX + inset, Math.Min(rect.MinX, bounds.MaxX - inset - rect.Width));
        kept.Y = Math.Max(bounds.MinY + inset, Math.Min(rect.MinY, bounds.MaxY - inset - rect.Height));
        return kept;
    }
}

/// <summary>The glow the orb carries around its rim while a dropdown holds it, taken
/// from <see cref="OrbGlows.Glow"/> for the mode.</summary>
public static class DockedOrbArcGlow
{
    /// <summary>How far it reaches past the rim.</summary>
    public const double Reach = 12;

    /// <summary>How fully it shows.</summary>
    public const double Peak = 0.6;

    /// <summary>The mode's glow when the dropdown is lit and pickable; otherwise none,
    /// leaving the orb resting.</summary>
    public static OrbGlow? For(CortexMode mode, bool lit, bool pickable) =>
        lit && pickable ? OrbGlows.Glow(mode) : null;
}
