using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices.WindowsRuntime;
using System.Threading.Tasks;

using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Controls;
using Microsoft.UI.Xaml.Media;
using Microsoft.UI.Xaml.Media.Imaging;

using Windows.Graphics.Imaging;
using Windows.Storage.Streams;

using Cortex.App.Theme;

namespace Cortex.App.Screens;

public sealed partial class ScreensRunner
{
    /// <summary>Renders the window's content root, with its open popups, to a PNG.</summary>
    private Task<string?> RenderAsync(string path)
        => this.RenderAsync(this.Root, path, null, popups: true);

    /// <summary>
    /// Renders <paramref name="root"/> itself to a PNG, drawing every open popup onto the bitmap at its
    /// window position when <paramref name="popups"/> is set.
    /// </summary>
    /// <remarks>
    /// RenderTargetBitmap records the tree as it stands and never touches the display — no foreground,
    /// no screenshot tool. <paramref name="heightDips"/> clips to the first N dips instead of the whole
    /// root. With popups and <paramref name="growToPopups"/> set, the bitmap widens and deepens to the
    /// popups' own extent. A <paramref name="backdrop"/> is painted under every pixel, so the PNG is opaque.
    /// </remarks>
    private async Task<string?> RenderAsync(
        FrameworkElement root, string path, (byte Red, byte Green, byte Blue)? backdrop,
        double? heightDips = null, bool popups = false, bool growToPopups = false)
    {
        // A root that is not laid out writes no file and reports an error.
        if (root.ActualWidth <= 0 || root.ActualHeight <= 0) return "the window has not been laid out";
        this.log($"[screens] rendering {root.ActualWidth:0.##}x{root.ActualHeight:0.##} at "
                 + $"{root.XamlRoot.RasterizationScale:0.##}");

        var source = new RenderTargetBitmap();
        await source.RenderAsync(root);
        var content = (await source.GetPixelsAsync()).ToArray();
        // RenderTargetBitmap is DIPs x rasterization scale; PixelWidth/PixelHeight are the truth for the buffer.
        var scale = root.XamlRoot.RasterizationScale;
        // Clamped to the buffer. For example, 1280 dips at 1.25 asks for 1600 px, but never more
        // than PixelWidth.
        var contentWidth = Math.Min(source.PixelWidth, (int)Math.Round(root.ActualWidth * scale));
        var fullHeight = source.PixelHeight;
        var target = heightDips ?? root.ActualHeight;
        // With heightDips set, only the top rows are kept. Without it, the whole root is kept,
        // clamped to the buffer.
        var contentHeight = Math.Min(fullHeight, (int)Math.Round(target * scale));

        // The popup extent is used only when both flags are set. Its left and top may be negative.
        var (originX, originY, fullWidth, cropHeight) = popups && growToPopups
            ? PopupBounds(root, contentWidth, contentHeight, scale)
            : (0, 0, contentWidth, contentHeight);
        // For example, with a popup reaching 40 px left of the root, originX is -40 and 1600 px of
        // content give a width of 1640.
        var width = fullWidth - originX;
        var pixels = new byte[width * (cropHeight - originY) * 4];
        for (var y = 0; y < contentHeight; y++)
            Array.Copy(content, y * source.PixelWidth * 4, pixels, ((y - originY) * width - originX) * 4, contentWidth * 4);
        var height = cropHeight - originY;
        // RenderTargetBitmap leaves popups out; draw any open popup's own bitmap at its position.
        if (popups) await OverlayPopupsAsync(root, pixels, width, height, scale, -originX, -originY);
        if (backdrop is { } color)
        {
            // Painted under every pixel, premultiplied source-over.
            for (var at = 0; at < pixels.Length; at += 4)
            {
                // Pixels are premultiplied, so out = src + bg × (255 − a) / 255, with +127
                // rounding to nearest. A transparent pixel becomes the backdrop; an opaque one is
                // unchanged. Because a channel never exceeds its alpha, the sum stays within 255.
                var alpha = 255 - pixels[at + 3];
                pixels[at + 0] = (byte)(pixels[at + 0] + (color.Blue * alpha + 127) / 255);
                pixels[at + 1] = (byte)(pixels[at + 1] + (color.Green * alpha + 127) / 255);
                pixels[at + 2] = (byte)(pixels[at + 2] + (color.Red * alpha + 127) / 255);
                pixels[at + 3] = 255;
            }
        }

        using var png = new InMemoryRandomAccessStream();
        var encoder = await BitmapEncoder.CreateAsync(BitmapEncoder.PngEncoderId, png);
        // DPI metadata follows the scale: 144 at 1.5.
        var dpi = 96d * root.XamlRoot.RasterizationScale;
        encoder.SetPixelData(BitmapPixelFormat.Bgra8, BitmapAlphaMode.Premultiplied,
            (uint)width, (uint)height, dpi, dpi, pixels);
        await encoder.FlushAsync();

        var encoded = new byte[png.Size];
        _ = await png.GetInputStreamAt(0).ReadAsync(encoded.AsBuffer(), (uint)png.Size, InputStreamOptions.None);
        await File.WriteAllBytesAsync(path, encoded);

        // Any non-empty value turns the layout dump on.
        if (!string.IsNullOrEmpty(Environment.GetEnvironmentVariable(LayoutVariable)))
            DumpLayout(root, Path.ChangeExtension(path, ".layout.json"));
        // Only renders without a backdrop get an audit, so cards, menus, tooltips and island shots
        // never do.
        if (AuditDump.On && backdrop == null)
        {
            AuditDump.Write(root, Path.ChangeExtension(path, ".audit.json"));
            // At 100% the full render is already 1x: a second pass would render nothing new.
            if (scale > 1)
            {
                var single = Path.Combine(Path.GetDirectoryName(path)!,
                    Path.GetFileNameWithoutExtension(path) + "@1x.png");
                await ScreensRunner.RenderAtAsync(root, single, (int)Math.Round(root.ActualWidth),
                    (int)Math.Round(target), scale);
            }
        }

        return null;
    }

    /// <summary>Renders the root a second time at 1.0x.</summary>
    private static async Task RenderAtAsync(
        FrameworkElement root, string path, int width, int height, double scale)
    {
        var source = new RenderTargetBitmap();
        // Width pins the render at the content area's width scaled down to 1.0x.
        await source.RenderAsync(root, (int)Math.Round(width / scale), 0);
        var content = (await source.GetPixelsAsync()).ToArray();

        // Both the rows and the row width are clamped to the bitmap and to the requested size.
        var writeHeight = Math.Min(source.PixelHeight, height);
        var width1x = Math.Min(source.PixelWidth, width);
        var pixels1x = new byte[width1x * writeHeight * 4];
        for (var row = 0; row < writeHeight; row += 1)
            Array.Copy(content, row * source.PixelWidth * 4, pixels1x, row * width1x * 4, width1x * 4);

        using var stream = new InMemoryRandomAccessStream();
        var encoder = await BitmapEncoder.CreateAsync(BitmapEncoder.PngEncoderId, stream);
        encoder.SetPixelData(BitmapPixelFormat.Bgra8, BitmapAlphaMode.Premultiplied,
            (uint)width1x, (uint)writeHeight, 96d, 96d, pixels1x);
        await encoder.FlushAsync();

        var encoded = new byte[stream.Size];
        _ = await stream.GetInputStreamAt(0).ReadAsync(encoded.AsBuffer(), (uint)stream.Size, InputStreamOptions.None);
        await File.WriteAllBytesAsync(path, encoded);
    }

    /// <summary>Every open popup's own bitmap, drawn at its window position over the root's pixels.</summary>
    /// <remarks>
    /// Each open popup renders its own root into alpha-premultiplied pixels, composited source-over —
    /// popup above the page — at the offset the popup occupies within the root. Tooltips are left out.
    /// </remarks>
    private static async Task OverlayPopupsAsync(
        FrameworkElement root, byte[] pixels, int width, int height, double scale, int shiftX = 0, int shiftY = 0)
    {
        foreach (var popup in VisualTreeHelper.GetOpenPopupsForXamlRoot(root.XamlRoot))
        {
            // Popups that are not laid out, and tooltips, are skipped here and in PopupBounds
            // alike.
            if (popup.Child is not FrameworkElement { ActualWidth: > 0 } element) continue;
            if (element is ToolTip) continue;
            // The popup's offset from the root, in dips, turned into pixels and shifted into the
            // widened bitmap.
            var position = element.TransformToVisual(root).TransformPoint(new global::Windows.Foundation.Point());
            var bitmap = new RenderTargetBitmap();
            await bitmap.RenderAsync(element);
            var top = (int)Math.Round(position.Y * scale) + shiftY;
            var left = (int)Math.Round(position.X * scale) + shiftX;
            var rendered = (await bitmap.GetPixelsAsync()).ToArray();
            for (var y = 0; y < bitmap.PixelHeight; y++)
            {
                var targetY = top + y;
                // Rows and columns falling outside the bitmap are dropped, not wrapped.
                if (targetY < 0 || targetY >= height) continue;
                for (var x = 0; x < bitmap.PixelWidth; x++)
                {
                    var targetX = left + x;
                    if (targetX < 0 || targetX >= width) continue;
                    var from = (y * bitmap.PixelWidth + x) * 4;
                    var toward = (targetY * width + targetX) * 4;
                    // Source-over on premultiplied pixels for all four channels. Alpha becomes
                    // a_src + a_dst × (255 − a_src) / 255.
                    var alpha = 255 - rendered[from + 3];
                    for (var channel = 0; channel < 4; channel++)
                        pixels[toward + channel] = (byte)(rendered[from + channel]
                            + (pixels[toward + channel] * alpha + 127) / 255);
                }
            }
        }
    }

    /// <summary>
    /// Every open popup's extent unioned with the viewport, so the shot widens rather than clipping a
    /// popup to the window it floats from.
    /// </summary>
    private static (int Left, int Top, int Right, int Bottom) PopupBounds(
        FrameworkElement root, int width, int height, double scale)
    {
        // Starts from the viewport, so the bounds only ever grow past the content, never shrink
        // inside it.
        var left = 0;
        var top = 0;
        var right = width;
        var bottom = height;
        foreach (var popup in VisualTreeHelper.GetOpenPopupsForXamlRoot(root.XamlRoot))
        {
            if (popup.Child is not FrameworkElement { ActualWidth: > 0 } element || element is ToolTip) continue;
            var position = element.TransformToVisual(root).TransformPoint(new global::Windows.Foundation.Point());
            // Floor and ceiling cover partly covered pixels. A popup at -10.3 dips and scale 1.5
            // gives floor(-15.45) = -16.
            left = Math.Min(left, (int)Math.Floor(position.X * scale));
            top = Math.Min(top, (int)Math.Floor(position.Y * scale));
            right = Math.Max(right, (int)Math.Ceiling((position.X + element.ActualWidth) * scale));
            bottom = Math.Max(bottom, (int)Math.Ceiling((position.Y + element.ActualHeight) * scale));
        }
        return (left, top, right, bottom);
    }

    /// <summary>Writes every text element's laid-out rectangle in DIP, read off the live visual tree.</summary>
    /// <remarks>
    /// A collapsed subtree draws nothing and is skipped. A <see cref="KernedTextBlock"/> and its
    /// children are left out.
    /// </remarks>
    private static void DumpLayout(FrameworkElement root, string path)
    {
        var rows = new List<object>();
        void Walk(DependencyObject node)
        {
            // The whole subtree under a KernedTextBlock is skipped, not only the element itself.
            if (node is KernedTextBlock) return;
            if (node is TextBlock text
                && text.Visibility == Visibility.Visible
                && text.Text.Length > 0
                && Shown(text, root))
            {
                // Bounds are in the root's coordinates, in dips, rounded to three decimals.
                var bounds = text.TransformToVisual(root).TransformBounds(
                    new global::Windows.Foundation.Rect(0, 0, text.ActualWidth, text.ActualHeight));
                rows.Add(new { text = text.Text, x = Math.Round(bounds.X, 3), y = Math.Round(bounds.Y, 3),
                    width = Math.Round(bounds.Width, 3), height = Math.Round(bounds.Height, 3),
                    fontSize = text.FontSize });
            }
            var children = VisualTreeHelper.GetChildrenCount(node);
            for (var index = 0; index < children; index += 1)
                Walk(VisualTreeHelper.GetChild(node, index));
        }
        Walk(root);
        File.WriteAllText(path, System.Text.Json.JsonSerializer.Serialize(rows));
    }

    /// <summary>
    /// False inside any collapsed subtree. A collapsed element does not draw — but it keeps its last
    /// laid-out <c>ActualWidth</c>.
    /// </summary>
    private static bool Shown(UIElement element, UIElement root)
    {
        // Walks up to the root but does not test the root itself. It stops at null for an element
        // outside the root.
        for (DependencyObject? node = element; node != null && !ReferenceEquals(node, root);
             node = VisualTreeHelper.GetParent(node))
            if (node is UIElement { Visibility: Visibility.Collapsed }) return false;
        return true;
    }
}
