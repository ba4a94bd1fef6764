/*
 * Draws the docked orb card's background beneath its content. One layer holds an image painted by
 * IslandSurface, and another holds a torn-paper strip below the card. Gradient overlays sit on top
 * of both. Painted images are cached in static dictionaries shared by every instance, keyed by
 * material kind and pixel size. Each cache entry stores the look it was painted from, so a changed
 * cover or ink triggers a repaint. Decode or bitmap failures are logged and produce null. A null
 * result is dropped from the cache so a later call can try again.
 */
using System.IO;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.WindowsRuntime;
using Cortex.App.Composition;
using Windows.Foundation;
using Windows.Graphics.Imaging;
using Windows.UI;
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Automation;
using Microsoft.UI.Xaml.Automation.Peers;
using Microsoft.UI.Xaml.Controls;
using Microsoft.UI.Xaml.Media;
using Microsoft.UI.Xaml.Media.Imaging;
using Microsoft.UI.Xaml.Shapes;
using Colors = Microsoft.UI.Colors;

namespace Cortex.App.Island;

/// <summary>
/// The background surface of the docked orb card: a bundled paper or vinyl image, a flat fill,
/// or a tinted album cover, painted to a pixel buffer once per size, plus the torn-paper edge
/// beneath the card.
/// </summary>
public sealed partial class DockedOrbCardSurface : Grid
{
    private const string PaperFile = "IslandPaper.jpg";
    private const string VinylFile = "IslandVinyl.png";
    private const string TearFile = "IslandPaperTear.png";

    /// <summary>
    /// This is the largest footprint. The art image is laid out at 440 by the full-call height, and
    /// the flat fill is painted at the same size.
    /// </summary>
    private static readonly IslandSize Most = new(440d, DockedOrbCardSize.FullCall.Height);
    private static readonly CornerRadius Corners = new(24);
    /// <summary>
    /// The task is stored rather than its result, so concurrent requests for the same key share one
    /// paint. The two ints are used as pixel width and height.
    /// </summary>
    private static readonly Dictionary<(IslandMaterialKind, int, int), Task<ImageSource?>> Painted = new();
    /// <summary>The look each cached paint was made from, so a new cover or ink paints again.</summary>
    private static readonly Dictionary<(IslandMaterialKind, int, int), IslandSurface.Look> PaintedLooks = new();
    private static Task<ImageSource?>? _tearSource;
    /// <summary>
    /// This holds the key this instance currently wants. ShowAsync compares against it after
    /// awaiting, so a slow paint for an older size is not shown.
    /// </summary>
    private (IslandMaterialKind, int, int) _laid;

    private readonly Image _art = new()
    {
        Stretch = Microsoft.UI.Xaml.Media.Stretch.Fill,
        Width = Most.Width,
        Height = Most.Height,
        HorizontalAlignment = HorizontalAlignment.Left,
        VerticalAlignment = VerticalAlignment.Top,
    };

    /// <summary>
    /// The strip is wider than the card and has negative margins. It therefore overhangs the card
    /// by 58 on the left and hangs 63 below the bottom edge.
    /// </summary>
    private readonly Image _tear = new()
    {
        Stretch = Microsoft.UI.Xaml.Media.Stretch.Fill,
        Width = 600d,
        Height = 105d,
        HorizontalAlignment = HorizontalAlignment.Left,
        VerticalAlignment = VerticalAlignment.Bottom,
        Margin = new Thickness(-58, 0, 0, -63),
    };

    private readonly Rectangle _shade = new();
    private readonly Border _edge = new() { CornerRadius = Corners };
    private readonly Border _rim = new() { CornerRadius = Corners };

    public DockedOrbCardSurface()
    {
        // The surface takes no input and is kept out of the content view for assistive technology,
        // so it only decorates.
        IsHitTestVisible = false;
        AutomationProperties.SetAccessibilityView(this, AccessibilityView.Raw);
        // Later children draw above earlier ones. The art sits at the back, then the tear, the
        // shade, the edge, and the rim on top.
        foreach (var layer in new FrameworkElement[] { _art, _tear, _shade, _edge, _rim })
        {
            Children.Add(layer);
        }
    }

    /// <summary>
    /// Aligns the art and the tear to the right edge when wide, to the left otherwise.
    /// </summary>
    public bool Wide
    {
        set
        {
            var alignment = value ? HorizontalAlignment.Right : HorizontalAlignment.Left;
            _art.HorizontalAlignment = alignment;
            _tear.HorizontalAlignment = alignment;
        }
    }

    /// <summary>A hairline for the flat look; a shade, an edge and a rim for the others.</summary>
    private void Finish(IslandSurface.Look look)
    {
        if (look.Kind == IslandMaterialKind.Flat)
        {
            _shade.Visibility = Visibility.Collapsed;
            _rim.Visibility = Visibility.Collapsed;
            _edge.BorderThickness = new Thickness(1);
            _edge.BorderBrush = new SolidColorBrush(WithAlpha(look.Ink, 0.12));
            return;
        }

        _shade.Visibility = Visibility.Visible;
        _rim.Visibility = Visibility.Visible;
        // Two stops at the same offset make an invisible seam at 45% of the height. White at 7%
        // fades out above it, and black builds to 25% below it.
        const double topFold = 0.45;
        _shade.Fill = Vertical(
            (0, WithAlpha(Colors.White, 0.07)),
            (topFold, WithAlpha(Colors.White, 0.0)),
            (topFold, WithAlpha(Colors.Black, 0.0)),
            (1, WithAlpha(Colors.Black, 0.25)));
        _edge.BorderThickness = new Thickness(3);
        _edge.BorderBrush = Vertical(
            (0, WithAlpha(Colors.White, 0.05)),
            (1, WithAlpha(Colors.White, 0.05 / 3d)));
        _rim.BorderThickness = new Thickness(1);
        _rim.BorderBrush = Vertical(
            (0, WithAlpha(Colors.White, 0.14)),
            (1, WithAlpha(Colors.White, 0.14 / 3d)));
    }

    private async Task ShowAsync((IslandMaterialKind, int, int) size, double scale, IslandSurface.Look look)
    {
        // A repaint happens when there is no cached task, the task faulted, no look is recorded,
        // or the cover or ink differs. Kind is already part of the key. Static Equals compares the
        // two covers even when either is null.
        if (!Painted.TryGetValue(size, out var painted) || painted.IsFaulted
            || !PaintedLooks.TryGetValue(size, out var was)
            || !Equals(was.Cover, look.Cover) || !was.Ink.Equals(look.Ink))
        {
            // The task is stored before it is awaited, so other callers asking for this key
            // meanwhile reuse it.
            painted = Painted[size] = PaintAsync(size, scale, look);
            PaintedLooks[size] = look;
        }

        var source = await painted;
        if (source is null)
        {
            // A failed paint leaves no cached task, so the next call repaints. The stale
            // PaintedLooks entry is then overwritten.
            Painted.Remove(size);
        }

        if (_laid == size)
        {
            _art.Source = source;
        }
    }

    /// <summary>Decodes, fits, and paints one size's paper or album cover.</summary>
    private static async Task<ImageSource?> PaintAsync((IslandMaterialKind, int, int) size, double scale, IslandSurface.Look look)
    {
        IslandSurface.Pixels? source;
        try
        {
            // The flat look needs no decoding: a solid buffer is filled with the ink converted to
            // BGRA.
            if (look.Kind == IslandMaterialKind.Flat)
            {
                source = IslandSurface.Solid(
                    440,
                    DockedOrbCardSize.FullCall.Height,
                    IslandSurface.ToBgra(look.Ink));
            }
            else if (look.Cover is null)
            {
                // Without a cover, the Paper kind uses the paper file and any other kind uses the
                // vinyl file.
                source = await DecodeAsync(
                    look.Kind == IslandMaterialKind.Paper ? PaperFile : VinylFile,
                    BitmapAlphaMode.Straight);
            }
            else
            {
                // The cover is an absolute URI. Its local path is opened directly, and EXIF
                // orientation is respected here, unlike for bundled files.
                using var stream = File.OpenRead(new Uri(look.Cover, UriKind.Absolute).LocalPath);
                var decoder = await BitmapDecoder.CreateAsync(stream.AsRandomAccessStream());
                var provider = await decoder.GetPixelDataAsync(
                    BitmapPixelFormat.Bgra8,
                    BitmapAlphaMode.Straight,
                    new BitmapTransform(),
                    ExifOrientationMode.RespectExifOrientation,
                    ColorManagementMode.DoNotColorManage);
                source = new IslandSurface.Pixels(
                    provider.DetachPixelData(), (int)decoder.PixelWidth, (int)decoder.PixelHeight);
            }
        }
        catch (Exception exception) when (
            exception is IOException or UnauthorizedAccessException or COMException)
        {
            AppLog.Write($"[island] docked orb card {look.Kind} did not decode: {exception.GetType().Name}: {exception.Message}");
            return null;
        }

        if (source is null)
        {
            return null;
        }

        // Paint fits the source to the key's width and height. Darkening is applied before the
        // bytes are copied into a premultiplied BGRA bitmap of that size.
        var data = IslandSurface.Paint(source, look, size.Item2, size.Item3, double.NegativeInfinity, scale);
        var bitmap = SoftwareBitmap.CreateCopyFromBuffer(
            IslandSurface.Darkening(data).AsBuffer(),
            BitmapPixelFormat.Bgra8,
            size.Item2,
            size.Item3,
            BitmapAlphaMode.Premultiplied);
        var image = new SoftwareBitmapSource();
        try
        {
            await image.SetBitmapAsync(bitmap);
        }
        catch (Exception exception) when (
            exception is ArgumentException or InvalidOperationException or COMException)
        {
            AppLog.Write($"[island] docked orb card {look.Kind} did not paint: {exception.GetType().Name}: {exception.Message}");
            return null;
        }

        return image;
    }

    private async Task ShowTearAsync()
    {
        // The ??= starts decoding only once across all instances. A null result clears the shared
        // task so the next call decodes again.
        var source = await (_tearSource ??= TearAsync());
        if (source is null)
        {
            _tearSource = null;
        }

        _tear.Source = source;
    }

    private static async Task<ImageSource?> TearAsync()
    {
        var source = await DecodeAsync(TearFile, BitmapAlphaMode.Straight);
        if (source is null)
        {
            return null;
        }

        var bitmap = SoftwareBitmap.CreateCopyFromBuffer(
            IslandSurface.Darkening(source.Data).AsBuffer(),
            BitmapPixelFormat.Bgra8,
            source.Width,
            source.Height,
            BitmapAlphaMode.Premultiplied);
        var image = new SoftwareBitmapSource();
        try
        {
            await image.SetBitmapAsync(bitmap);
        }
        catch (Exception exception) when (
            exception is ArgumentException or InvalidOperationException or COMException)
        {
            AppLog.Write($"[island] docked orb card tear did not load: {exception.GetType().Name}: {exception.Message}");
            return null;
        }

        return image;
    }

    /// <summary>BGRA pixels and their dimensions out of a bundled bitmap.</summary>
    private static async Task<IslandSurface.Pixels?> DecodeAsync(string name, BitmapAlphaMode alpha)
    {
        try
        {
            // Bundled files are read from the Theme folder under the application's base directory.
            using var stream = File.OpenRead(System.IO.Path.Combine(AppContext.BaseDirectory, "Theme", name));
            var decoder = await BitmapDecoder.CreateAsync(stream.AsRandomAccessStream());
            var provider = await decoder.GetPixelDataAsync(
                BitmapPixelFormat.Bgra8,
                alpha,
                new BitmapTransform(),
                ExifOrientationMode.IgnoreExifOrientation,
                ColorManagementMode.DoNotColorManage);
            return new IslandSurface.Pixels(
                provider.DetachPixelData(), (int)decoder.PixelWidth, (int)decoder.PixelHeight);
        }
        catch (Exception exception) when (
            exception is IOException or UnauthorizedAccessException or COMException)
        {
            AppLog.Write($"[island] docked orb card {name} did not decode: {exception.GetType().Name}: {exception.Message}");
            return null;
        }
    }

    /// <summary>
    /// Alpha is clamped to 0–1 and then rounded to a byte. For example, 0.25 × 255 = 63.75, which
    /// gives 64.
    /// </summary>
    private static Color WithAlpha(Color color, double alpha) => Color.FromArgb(
        (byte)Math.Round(Math.Clamp(alpha, 0, 1) * 255),
        color.R,
        color.G,
        color.B);

    private static LinearGradientBrush Vertical(params (double offset, Color color)[] stops)
    {
        // The points are relative to the element's bounds, so (0,0) to (0,1) runs top to bottom at
        // any size. Stops are added in the order given.
        var brush = new LinearGradientBrush
        {
            StartPoint = new Point(0, 0),
            EndPoint = new Point(0, 1),
        };
        foreach (var (offset, color) in stops)
        {
            brush.GradientStops.Add(new GradientStop { Offset = offset, Color = color });
        }

        return brush;
    }
}
