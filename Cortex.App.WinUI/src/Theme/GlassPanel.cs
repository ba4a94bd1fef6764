using System;
using System.Numerics;
using System.Runtime.CompilerServices;
using Microsoft.Graphics.Canvas;
using Microsoft.Graphics.Canvas.Effects;
using Microsoft.Graphics.Canvas.Geometry;
using Microsoft.UI;
using Microsoft.UI.Composition;
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Automation;
using Microsoft.UI.Xaml.Automation.Peers;
using Microsoft.UI.Xaml.Controls;
using Microsoft.UI.Xaml.Hosting;
using Microsoft.UI.Xaml.Media;
using Microsoft.UI.Xaml.Media.Imaging;
using Windows.UI;

namespace Cortex.App.Theme;

/// <summary>
/// A panel drawn as extruded frosted glass. The surface is a Gaussian blur of what is behind the
/// window, or of the art's background picture where it has one, under a faint white fill. Bands of
/// shade and highlight run in over the last <see cref="Depth"/> of the edges, and a rim traces the
/// rounded outline, lit up-left and shaded down-right, with a glint at the top-left and
/// bottom-right corners so the rim turns with the corner.
///
/// Everything is composition hosted under the control's own canvas.
/// </summary>
public sealed class GlassPanel : Grid
{
    public const double Radius = 16d;

    private const float BlurSigma = 20f; //        the blur's standard deviation
    private const float Depth = 16f; //            where the arc begins, measured from the face's edge
    private const float RimWidth = 0.6f; //        the rim's stroke
    private const double LitRim = 0.55; //         the white along an edge that faces up-left, so is lit
    private const double ShadedRim = 0.36; //      barely, so the edge reads as moulded
    private const double LitGlint = 0.95; //       one corner's glint, so the rim turns with the corner
    private const double ShadedGlint = 0.64; //    and the other's
    private const float Turn = 0.45f; //           the knee of an arc, along its travel
    private const double Fill = 0.05; //           the glass's own white against what is behind it
    private const double LitFill = 0.1; //         the same, while the panel is lit
    private static readonly global::Windows.UI.Color Black = Color.FromArgb(255, 0, 0, 0);
    private static readonly global::Windows.UI.Color White = Color.FromArgb(255, 255, 255, 255);

    private static readonly double[] Darker = { 0.3, 0.22, 0.15, 0.1, 0.065, 0.04, 0.02 };
    private static readonly double[] Lighter = { 0.042, 0.031, 0.022, 0.015, 0.009, 0.005, 0.002 };

    /// <summary>
    /// Keyed weakly on the compositor, so entries go when the compositor does.
    /// </summary>
    private static readonly ConditionalWeakTable<Compositor, CompositionEffectFactory> Blurs = new();
    private static readonly ConditionalWeakTable<Compositor, PictureCache<LoadedImageSurface>> Pictures = new();

    public static readonly TimeSpan LightFade = TimeSpan.FromMilliseconds(150);

    public GlassPanel()
    {
        // Input passes through to whatever lies beneath the panel.
        IsHitTestVisible = false;
        // Raw keeps the panel out of the control and content views of UI Automation.
        AutomationProperties.SetAccessibilityView(this, AccessibilityView.Raw);
        Children.Add(host);
        SizeChanged += (_, _) => Frost();
        Loaded += (_, _) =>
        {
            // The placement rides the layout, because the panel's position can move without its
            // size changing.
            LayoutUpdated += OnLayoutUpdated;
            PlacePicture();
        };
        // Each Loaded is paired with this removal, so reloading never subscribes twice.
        Unloaded += (_, _) => LayoutUpdated -= OnLayoutUpdated;
    }

    private readonly Canvas host = new();

    private Parts? parts;
    private bool lit;
    private FrameworkElement? art;

    // The art's background picture, blurred in place of the live backdrop when there is one.
    private LoadedImageSurface? picture;
    private Uri? pictureSource;
    private CompositionEffectBrush? blur;
    private CompositionSurfaceBrush? pictureBrush;
    private ArtWindow? placed;

    /// <summary>The element whose background picture the glass blurs, placed to line up with it.</summary>
    public FrameworkElement? Art
    {
        get => art;
        set
        {
            // The subscription moves with the art, so an element that has been replaced stops
            // placing the picture.
            if (art != null)
            {
                art.SizeChanged -= OnArtSized;
            }
            art = value;
            if (art != null)
            {
                art.SizeChanged += OnArtSized;
            }
        }
    }

    private void OnArtSized(object sender, SizeChangedEventArgs e) => PlacePicture();

    private void OnLayoutUpdated(object? sender, object e) => PlacePicture();

    private void OnPictureLoaded(LoadedImageSurface sender, LoadedImageSourceLoadCompletedEventArgs e)
    {
        // The handler is one-shot: it unhooks itself whichever way the load ended.
        sender.LoadCompleted -= OnPictureLoaded;
        // A load that completes before the blur exists, or after the source has been cleared, is
        // ignored.
        if (blur is not CompositionEffectBrush glass || pictureSource is not { } source)
        {
            return;
        }

        var loaded = e.Status == LoadedImageSourceLoadStatus.Success;
        Pictures.GetValue(glass.Compositor, _ => new()).Loaded(source, sender, loaded);
        if (loaded)
        {
            PlacePicture();
        }
        else
        {
            // A picture that failed to load falls back to the live backdrop.
            glass.SetSourceParameter("Backdrop", glass.Compositor.CreateBackdropBrush());
            // With these cleared, later calls to PlacePicture return at once and the backdrop
            // stays.
            picture = null;
            pictureBrush = null;
        }
    }

    /// <summary>
    /// A surface brush over whatever bitmap the art's background carries, or null for any background
    /// that is not one -- a null brush means the live backdrop is blurred instead.
    /// </summary>
    private CompositionSurfaceBrush? PictureBrush(Compositor compositor)
    {
        if (art is Panel { Background: ImageBrush { ImageSource: BitmapImage { UriSource: Uri source } } })
        {
            var surface = Pictures.GetValue(compositor, _ => new()).Get(source, LoadedImageSurface.StartLoadFromUri);
            picture = surface;
            pictureSource = source;
            // A width of zero means the surface is still decoding. A surface already decoded, for
            // example one from the cache, never subscribes.
            if (surface.DecodedSize.Width <= 0)
            {
                // Still decoding: place it when it lands.
                surface.LoadCompleted += OnPictureLoaded;
            }

            pictureBrush = compositor.CreateSurfaceBrush(surface);
            // With no stretch and zero alignment, the brush's origin is the picture's top-left
            // corner, which the transform matrix assumes.
            pictureBrush.Stretch = CompositionStretch.None; // the matrix does the scaling and the cutting
            pictureBrush.HorizontalAlignmentRatio = 0f;
            pictureBrush.VerticalAlignmentRatio = 0f;
            return pictureBrush;
        }

        return null;
    }

    /// <summary>Puts the picture where the art shows it, so the glass blurs the part of the picture
    /// that lies behind it. Waits until both the panel and the art are loaded.</summary>
    private void PlacePicture()
    {
        if (pictureBrush == null || picture == null || art == null || !IsLoaded || !art.IsLoaded)
        {
            return;
        }

        var decoded = picture.DecodedSize;
        // The panel's top-left corner, in the art's coordinates.
        var origin = TransformToVisual(art).TransformPoint(default);
        var fit = ArtWindow.Fill(
            new((float)decoded.Width, (float)decoded.Height),
            art.ActualSize,
            new((float)origin.X, (float)origin.Y));
        // This runs on every layout pass, so an unchanged fit returns before touching the brush. A
        // null fit is still recorded but leaves the last matrix in place.
        if (fit == placed)
        {
            return;
        }

        placed = fit;
        if (fit is ArtWindow window)
        {
            // Matrix3x2 applies left to right, so the picture is scaled first and then shifted by
            // the offset.
            pictureBrush.TransformMatrix = Matrix3x2.CreateScale(window.Scale) * Matrix3x2.CreateTranslation(window.Offset);
        }
    }

    /// <summary>Brightens or dims the glass's fill, faded over <see cref="LightFade"/> when animated.</summary>
    public void Light(bool on, bool animate)
    {
        // The state is kept even before the parts exist, so Build picks the right fill when it
        // runs later.
        if (lit == on) { return; }
        lit = on;

        var fill = parts?.Fill;
        if (fill == null) { return; }

        // Alpha is rounded from 0..1 to a byte: Fill 0.05 gives 13 and LitFill 0.1 gives 26.
        var to = WithAlpha(White, on ? LitFill : Fill);
        if (!animate)
        {
            // This stops any running fade, which would otherwise overwrite the colour set here.
            fill.StopAnimation("Color");
            fill.Color = to;
            return;
        }

        // With only a final key frame, the fade starts from the current colour, so a reversal
        // mid-fade does not jump.
        var colour = fill.Compositor.CreateColorKeyFrameAnimation();
        colour.InsertKeyFrame(1f, to);
        colour.Duration = LightFade;
        fill.StartAnimation("Color", colour);
    }

    private static Color WithAlpha(Color ink, double alpha) => Color.FromArgb(
        (byte)Math.Round(alpha * 255), ink.R, ink.G, ink.B);

    /// <summary>
    /// The glass's size is computed, not bound: composition visuals do not follow the control's
    /// layout, so every part is resized and placed here.
    /// </summary>
    private void Frost()
    {
        var size = new Vector2((float)ActualWidth, (float)ActualHeight);
        // A zero-size panel builds nothing. Build waits for the first real size.
        if (size.X <= 0 || size.Y <= 0)
        {
            return;
        }

        var built = parts ??= Build(ElementCompositionPreview.GetElementVisual(host).Compositor);
        var (glass, shape, _, bottomBand, rightBand, edges, edgeLines, corners) = built;
        shape.Size = edges.Size = glass.Size = size;

        // The bottom and right bands run inward from the far edges, so they move with the size.
        // The top and left bands are fixed at 0 in Build.
        bottomBand.StartPoint = new(0, size.Y);
        bottomBand.EndPoint = new(0, size.Y - Depth);
        rightBand.StartPoint = new(size.X, 0);
        rightBand.EndPoint = new(size.X - Depth, 0);

        // The straight sides run between the corners, inset by half the rim's width so the
        // stroke lands inside the outline.
        var (x, y, depth) = (size.X, size.Y, Depth);
        // This is half of RimWidth.
        const float hairline = 0.3f;

        // Top, left, bottom, right.
        Place(edgeLines[0], new(depth, hairline), new(x - depth, hairline));
        Place(edgeLines[1], new(hairline, depth), new(hairline, y - depth));
        Place(edgeLines[2], new(depth, y - hairline), new(x - depth, y - hairline));
        Place(edgeLines[3], new(x - hairline, depth), new(x - hairline, y - depth));
        // Corners are, in order, top-left (left at the origin), top-right, bottom-right and
        // bottom-left, each a 2·Depth square.
        corners[1].Offset = new(x - 2 * depth, 0, 0);
        corners[2].Offset = new(x - 2 * depth, y - 2 * depth, 0);
        corners[3].Offset = new(0, y - 2 * depth, 0);
    }

    private static void Place(CompositionLineGeometry line, Vector2 from, Vector2 to)
    {
        line.Start = from;
        line.End = to;
    }

    /// <summary>
    /// Builds the glass once per panel: the clipped stack of blur, fill and edge bands, then the rim's
    /// straight edges and its four corners on top.
    /// </summary>
    private Parts Build(Compositor compositor)
    {
        var shape = compositor.CreateRoundedRectangleGeometry();
        // The clip's corner radius is Depth, the same centre the rim arcs use inside each 2·Depth
        // square. Changing one without the other misaligns the rim and the clipped face.
        shape.CornerRadius = new Vector2(Depth);
        var glass = compositor.CreateContainerVisual();
        glass.Clip = compositor.CreateGeometricClip(shape);

        // There is one effect factory per compositor, and it is dropped along with the compositor.
        blur = Blurs.GetValue(compositor, BlurFactory).CreateBrush();
        // The cast gives ?? a common type, so either the picture or the live backdrop feeds the
        // one "Backdrop" source.
        blur.SetSourceParameter("Backdrop", (CompositionBrush?)PictureBrush(compositor) ?? compositor.CreateBackdropBrush());
        Layer(glass, blur);
        var fill = compositor.CreateColorBrush(WithAlpha(White, lit ? LitFill : Fill));
        Layer(glass, fill);

        var topShade = Band(compositor, Black, Darker, Vector2.Zero, new(0, Depth));
        var leftShade = Band(compositor, Black, Darker, Vector2.Zero, new(Depth, 0));
        // These are placeholders: Frost sets their points once the size is known.
        var bottomBand = Band(compositor, White, Lighter, Vector2.Zero, Vector2.Zero);
        var rightBand = Band(compositor, White, Lighter, Vector2.Zero, Vector2.Zero);
        foreach (var shade in new[] { topShade, leftShade })
        {
            // Shades are full up to 0.3 of the panel's diagonal and gone by 0.55, so they sit at
            // the top-left. Highlights rise from Turn to 0.7, toward the bottom-right.
            Layer(glass, Faded(compositor, shade, (0.3f, 1f), (0.55f, 0f)));
        }
        foreach (var highlight in new[] { bottomBand, rightBand })
        {
            Layer(glass, Faded(compositor, highlight, (Turn, 0f), (0.7f, 1f)));
        }

        var edges = compositor.CreateShapeVisual();
        var edgeLines = new[] { Edge(edges, LitRim), Edge(edges, LitRim), Edge(edges, ShadedRim), Edge(edges, ShadedRim) };
        // The top-right and bottom-left corners fade to nothing at their middles. Only the
        // top-left and bottom-right corners carry a glint.
        var corners = new[]
        {
            Corner(compositor, 180f, LitRim, LitGlint, 270f, LitRim),
            Corner(compositor, 270f, LitRim, 0, 360f, ShadedRim),
            Corner(compositor, 0f, ShadedRim, ShadedGlint, 90f, ShadedRim),
            Corner(compositor, 90f, ShadedRim, 0, 180f, LitRim),
        };

        // Insertion order is the drawing order: glass at the bottom, then the straight edges, then
        // the corners.
        var root = compositor.CreateContainerVisual();
        root.Children.InsertAtTop(glass);
        root.Children.InsertAtTop(edges);
        foreach (var corner in corners)
        {
            root.Children.InsertAtTop(corner);
        }

        ElementCompositionPreview.SetElementChildVisual(host, root);
        return new Parts(glass, shape, fill, bottomBand, rightBand, edges, edgeLines, corners);
    }

    private static CompositionLineGeometry Edge(ShapeVisual edges, double white)
    {
        var line = edges.Compositor.CreateLineGeometry();
        Stroke(edges, line, edges.Compositor.CreateColorBrush(WithAlpha(White, white)));
        return line;
    }

    /// <summary>A corner's rim: two arcs meeting at its middle, each running from its edge's white to the glint.</summary>
    private static ShapeVisual Corner(Compositor compositor, float fromDegrees, double fromWhite, double middleWhite, float toDegrees, double toWhite)
    {
        var corner = compositor.CreateShapeVisual();
        corner.Size = new Vector2(2 * Depth);
        // Both arcs run from their edge angle 45° inward, so they meet at the corner's middle, for
        // example 225° for the top-left corner.
        Arc(corner, fromDegrees, fromDegrees + 45f, fromWhite, middleWhite);
        Arc(corner, toDegrees, toDegrees - 45f, toWhite, middleWhite);
        return corner;
    }

    private static void Arc(ShapeVisual corner, float edgeDegrees, float middleDegrees, double edgeWhite, double middleWhite)
    {
        var compositor = corner.Compositor;
        var centre = new Vector2(Depth);
        // This must equal Depth minus half of RimWidth (16 - 0.3 = 15.7), so the arcs meet the
        // straight edges, which are inset by the same 0.3. Change it whenever either constant
        // changes.
        const float radius = 15.7f; // inset by half the rim's width

        Vector2 At(float degrees) => centre + radius * new Vector2(
            MathF.Cos(degrees * MathF.PI / 180f),
            MathF.Sin(degrees * MathF.PI / 180f));

        var start = At(edgeDegrees);
        var end = At(middleDegrees);
        using var builder = new CanvasPathBuilder(CanvasDevice.GetSharedDevice());
        builder.BeginFigure(start);
        builder.AddArc(
            end,
            radius,
            radius,
            0f,
            middleDegrees > edgeDegrees ? CanvasSweepDirection.Clockwise : CanvasSweepDirection.CounterClockwise,
            CanvasArcSize.Small);
        builder.EndFigure(CanvasFigureLoop.Open);
        var path = compositor.CreatePathGeometry(new CompositionPath(CanvasGeometry.CreatePath(builder)));

        var gradient = compositor.CreateLinearGradientBrush();
        gradient.MappingMode = CompositionMappingMode.Absolute;
        gradient.StartPoint = start;
        gradient.EndPoint = end;
        gradient.ColorStops.Add(compositor.CreateColorGradientStop(0f, WithAlpha(White, edgeWhite)));
        // The white reaches the middle's value 45% of the way along the chord, then holds.
        gradient.ColorStops.Add(compositor.CreateColorGradientStop(Turn, WithAlpha(White, middleWhite)));
        gradient.ColorStops.Add(compositor.CreateColorGradientStop(1f, WithAlpha(White, middleWhite)));
        Stroke(corner, path, gradient);
    }

    private static void Stroke(ShapeVisual visual, CompositionGeometry geometry, CompositionBrush brush)
    {
        var sprite = visual.Compositor.CreateSpriteShape(geometry);
        sprite.StrokeBrush = brush;
        sprite.StrokeThickness = RimWidth;
        visual.Shapes.Add(sprite);
    }

    private static CompositionEffectFactory BlurFactory(Compositor compositor)
    {
        using var effect = new GaussianBlurEffect
        {
            BlurAmount = BlurSigma,
            BorderMode = EffectBorderMode.Hard,
            Source = new CompositionEffectSourceParameter("Backdrop"),
        };
        return compositor.CreateEffectFactory(effect);
    }

    private static SpriteVisual Layer(ContainerVisual glass, CompositionBrush brush)
    {
        var layer = glass.Compositor.CreateSpriteVisual();
        layer.Brush = brush;
        // Layers track glass.Size, which Frost sets.
        layer.RelativeSizeAdjustment = Vector2.One;
        glass.Children.InsertAtTop(layer);
        return layer;
    }

    /// <summary>A band running in from an edge, one stop every two pixels, fading out to nothing.</summary>
    private static CompositionLinearGradientBrush Band(Compositor compositor, Color ink, double[] alpha, Vector2 start, Vector2 end)
    {
        var band = compositor.CreateLinearGradientBrush();
        band.MappingMode = CompositionMappingMode.Absolute;
        band.StartPoint = start;
        band.EndPoint = end;
        for (var i = 0; i < alpha.Length; i++)
        {
            // Stops fall every two pixels across the Depth-long band. With Depth 16, the seven
            // entries sit at offsets 0, 0.125 … 0.75 (12 px), and the final stop reaches zero at
            // 16 px. Offsets stay below 1 only while an array has eight or fewer entries.
            band.ColorStops.Add(compositor.CreateColorGradientStop(2f * i / Depth, WithAlpha(ink, alpha[i])));
        }

        band.ColorStops.Add(compositor.CreateColorGradientStop(1f, WithAlpha(ink, 0)));
        return band;
    }

    /// <summary>Masks a band with a diagonal fade, so it shows along one part of its edge only.</summary>
    private static CompositionMaskBrush Faded(Compositor compositor, CompositionBrush band, (float Offset, float Alpha) from, (float Offset, float Alpha) to)
    {
        var faded = compositor.CreateMaskBrush();
        var mask = compositor.CreateLinearGradientBrush();
        mask.StartPoint = Vector2.Zero;
        mask.EndPoint = Vector2.One;
        mask.ColorStops.Add(compositor.CreateColorGradientStop(from.Offset, WithAlpha(White, from.Alpha)));
        mask.ColorStops.Add(compositor.CreateColorGradientStop(to.Offset, WithAlpha(White, to.Alpha)));
        faded.Source = band;
        faded.Mask = mask;
        return faded;
    }

    private sealed record Parts(
        ContainerVisual Glass,
        CompositionRoundedRectangleGeometry Shape,
        CompositionColorBrush Fill,
        CompositionLinearGradientBrush BottomBand,
        CompositionLinearGradientBrush RightBand,
        ShapeVisual Edges,
        CompositionLineGeometry[] EdgeLines,
        ShapeVisual[] Corners);
}
