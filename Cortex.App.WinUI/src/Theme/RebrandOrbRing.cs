/*
 * Builds a composition shape visual holding two trimmed ellipse arcs, a dark shadow arc beneath an
 * off-white one, and drives its opacity and rotation. Show is the single entry point. It resizes
 * the geometry when the radius changes, then starts a fade or a spin only when the shown or
 * turning state differs from the last call. Repeated calls with the same arguments therefore leave
 * running animations alone.
 */
using System.Numerics;
using Microsoft.UI.Composition;
using Windows.UI;

namespace Cortex.App.Theme;

/// <summary>
/// A ring around the orb: an off-white arc over a dropped, half-opaque dark
/// shadow, fading in and out and orbiting once per 1.4 seconds.
/// </summary>
public sealed class RebrandOrbRing
{
    /// <summary>
    /// Seven tenths of the circle, so the orbit can be seen turning.
    /// </summary>
    private const float Sweep = 0.7f;
    private const float Stroke = 2f;
    private const float ShadowStroke = 3.5f;
    private const float ShadowOpacity = 0.5f;
    private const float ShadowDrop = 0.5f;
    /// <summary>
    /// Room around the circle inside the visual's box for the strokes and the dropped shadow.
    /// </summary>
    private const float Pad = 4f;

    private static readonly TimeSpan Turn = TimeSpan.FromSeconds(1.4);
    private static readonly TimeSpan FadeFor = TimeSpan.FromSeconds(0.2);

    private readonly Compositor compositor;
    private readonly ShapeVisual shape;
    private readonly CompositionEllipseGeometry circle;
    private readonly CompositionEllipseGeometry shadowCircle;
    /// <summary>
    /// The last requested states and radius, compared on each Show so that work is done only on a
    /// change.
    /// </summary>
    private bool shown;
    private bool turning;
    private float radius;

    public RebrandOrbRing(Compositor compositor)
    {
        this.compositor = compositor;
        shadowCircle = Arc();
        circle = Arc();

        CompositionSpriteShape shadow = compositor.CreateSpriteShape(shadowCircle);
        shadow.StrokeBrush =
            compositor.CreateColorBrush(Color.FromArgb((byte)(255 * ShadowOpacity), RebrandBrand.OffBlack.R, RebrandBrand.OffBlack.G, RebrandBrand.OffBlack.B));
        shadow.StrokeThickness = ShadowStroke;
        Round(shadow);

        CompositionSpriteShape stroke = compositor.CreateSpriteShape(circle);
        stroke.StrokeBrush = compositor.CreateColorBrush(RebrandBrand.OffWhite);
        stroke.StrokeThickness = Stroke;
        Round(stroke);

        shape = compositor.CreateShapeVisual();
        // The shadow is added first so it is drawn under the off-white stroke.
        shape.Shapes.Add(shadow);
        shape.Shapes.Add(stroke);
        // Starts hidden; the first Show with shown true fades it in.
        shape.Opacity = 0;
    }

    public Visual Visual => shape;

    /// <summary>
    /// Fades the ring in or out over 200 milliseconds, and turns it once per
    /// 1.4 seconds while it is shown and turning.
    /// </summary>
    public void Show(bool shown, bool turning, double radius)
    {
        Size((float)radius);

        if (shown != this.shown)
        {
            this.shown = shown;
            ScalarKeyFrameAnimation fade = compositor.CreateScalarKeyFrameAnimation();
            // Only the end frame is given, so the fade starts from the current opacity and a
            // reversed fade picks up mid-way. The control points (0,0) and (0.58,1) give an
            // ease-out.
            fade.InsertKeyFrame(1, shown ? 1 : 0, compositor.CreateCubicBezierEasingFunction(new Vector2(), new Vector2(0.58f, 1)));
            fade.Duration = FadeFor;
            shape.StartAnimation("Opacity", fade);
        }

        // A hidden ring never spins; hiding it also stops the spin and resets the angle to 0.
        turning &= shown;
        if (turning == this.turning)
        {
            return;
        }

        this.turning = turning;
        if (!turning)
        {
            shape.StopAnimation("RotationAngleInDegrees");
            shape.RotationAngleInDegrees = 0;
            return;
        }

        ScalarKeyFrameAnimation spin = compositor.CreateScalarKeyFrameAnimation();
        spin.InsertKeyFrame(0, 0);
        spin.InsertKeyFrame(1, 360, compositor.CreateLinearEasingFunction());
        spin.Duration = Turn;
        spin.IterationBehavior = AnimationIterationBehavior.Forever;
        shape.StartAnimation("RotationAngleInDegrees", spin);
    }

    private CompositionEllipseGeometry Arc()
    {
        CompositionEllipseGeometry geometry = compositor.CreateEllipseGeometry();
        geometry.TrimStart = 0;
        geometry.TrimEnd = Sweep;
        // Trimming keeps the first seven tenths of the outline, with its start moved three
        // quarters of the way around the ellipse.
        geometry.TrimOffset = 0.75f;
        return geometry;
    }

    private static void Round(CompositionSpriteShape stroke)
    {
        stroke.StrokeStartCap = stroke.StrokeEndCap = CompositionStrokeCap.Round;
    }

    private void Size(float next)
    {
        if (next == radius)
        {
            return;
        }

        radius = next;
        float side = 2 * (next + Pad);
        circle.Center = new Vector2(side / 2);
        circle.Radius = new Vector2(next);
        shadowCircle.Center = new Vector2(side / 2, side / 2 + ShadowDrop);
        shadowCircle.Radius = new Vector2(next);
        shape.Size = new Vector2(side);
        shape.CenterPoint = new Vector3(side / 2, side / 2, 0);
        // Radius 20 gives a side of 2 × (20 + 4) = 48, so both arcs are centred at 24, with the
        // shadow's centre at 24.5. The visual is moved by -24 so its centre sits on the parent's
        // origin, and rotation pivots on that centre.
        shape.Offset = new Vector3(-side / 2, -side / 2, 0);
    }
}
