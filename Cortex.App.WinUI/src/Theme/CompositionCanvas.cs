using Microsoft.Graphics.Canvas;
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Controls;
using Microsoft.UI.Xaml.Media;
using Microsoft.UI.Xaml.Media.Imaging;
using System.Runtime.InteropServices.WindowsRuntime;
using Windows.Foundation;

namespace Cortex.App.Theme;

/// <summary>
/// A surface drawn in code: each Invalidate asks for one paint on the next turn of the dispatcher,
/// which renders a Win2D session (in DIPs, at the display's scale) into a bitmap that fills the
/// element. Requests made before the paint merge into it.
/// </summary>
public sealed partial class CompositionCanvas : Grid
{
    private readonly Image image = new() { Stretch = Stretch.Fill, IsHitTestVisible = false };
    private WriteableBitmap? bitmap;
    private bool pending;

    public CompositionCanvas()
    {
        IsHitTestVisible = false;
        Children.Add(image);
        SizeChanged += (_, _) => Invalidate();
    }

    /// <summary>Raised for each paint with a session cleared to transparent.</summary>
    public event TypedEventHandler<CompositionCanvas, CanvasDrawingSession>? Draw;

    public void Invalidate()
    {
        if (pending) return;
        pending = true;
        DispatcherQueue.TryEnqueue(Paint);
    }

    private void Paint()
    {
        pending = false;
        var width = (float)ActualWidth;
        var height = (float)ActualHeight;
        if (width <= 0 || height <= 0) return;
        var scale = XamlRoot?.RasterizationScale ?? 1;
        using var target = new CanvasRenderTarget(CanvasDevice.GetSharedDevice(), width, height, (float)(96 * scale));
        using (var ds = target.CreateDrawingSession())
        {
            ds.Clear(default);
            Draw?.Invoke(this, ds);
        }
        var size = target.SizeInPixels;
        if (size.Width == 0 || size.Height == 0) return;
        // A new bitmap only when the pixel size changes; otherwise the pixels are written over.
        if (bitmap == null || bitmap.PixelWidth != size.Width || bitmap.PixelHeight != size.Height)
        {
            bitmap = new WriteableBitmap((int)size.Width, (int)size.Height);
            image.Source = bitmap;
        }
        target.GetPixelBytes().CopyTo(bitmap.PixelBuffer);
        bitmap.Invalidate();
    }
}
