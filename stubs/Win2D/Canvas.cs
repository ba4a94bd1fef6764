// Stands in for Win2D (Microsoft.Graphics.Canvas, not served): the device, drawing sessions and the
// images a session draws. It is not a renderer: fills and draws do nothing.
using System.Numerics;
using Microsoft.Graphics.Canvas.Brushes;
using Microsoft.Graphics.Canvas.Geometry;
using Windows.Foundation;
using Windows.Graphics.Effects;
using Windows.Graphics.Imaging;
using Windows.UI;

namespace Microsoft.Graphics.Canvas;

/// <summary>What device resources are made on.</summary>
public interface ICanvasResourceCreator
{
    CanvasDevice Device { get; }
}

/// <summary>Something a session can draw: a command list or an effect.</summary>
public interface ICanvasImage : IGraphicsEffectSource, IDisposable
{
}

/// <summary>The graphics device; one is shared by the whole process.</summary>
public sealed class CanvasDevice : ICanvasResourceCreator
{
    private static readonly CanvasDevice Shared = new();

    private CanvasDevice()
    {
    }

    public CanvasDevice Device => this;

    public static CanvasDevice GetSharedDevice() => Shared;
}

/// <summary>A drawing session. With no renderer behind it, its fills and draws leave no mark.</summary>
public sealed class CanvasDrawingSession : ICanvasResourceCreator, IDisposable
{
    internal CanvasDrawingSession(CanvasDevice device) => Device = device;

    public CanvasDevice Device { get; }

    public Matrix3x2 Transform { get; set; } = Matrix3x2.Identity;

    public void Clear(Color color)
    {
    }

    public void FillCircle(Vector2 centerPoint, float radius, ICanvasBrush brush)
    {
    }

    public void FillCircle(float x, float y, float radius, Color color)
    {
    }

    public void FillRoundedRectangle(Rect rect, float radiusX, float radiusY, Color color)
    {
    }

    public void DrawCircle(Vector2 centerPoint, float radius, Color color, float strokeWidth)
    {
    }

    public void DrawImage(ICanvasImage image)
    {
    }

    public void DrawImage(ICanvasImage image, float x, float y)
    {
    }

    /// <summary>Opens a layer that clips what follows to the geometry until it is disposed.</summary>
    public CanvasActiveLayer CreateLayer(float opacity, CanvasGeometry clipGeometry) => new();

    public void Dispose()
    {
    }
}

/// <summary>A layer opened by <see cref="CanvasDrawingSession.CreateLayer"/>; disposing it closes it.</summary>
public sealed class CanvasActiveLayer : IDisposable
{
    internal CanvasActiveLayer()
    {
    }

    public void Dispose()
    {
    }
}

/// <summary>Drawing kept to be drawn again later, as an image.</summary>
public sealed class CanvasCommandList : ICanvasImage
{
    private readonly CanvasDevice device;

    public CanvasCommandList(ICanvasResourceCreator resourceCreator) => device = resourceCreator.Device;

    public CanvasDrawingSession CreateDrawingSession() => new(device);

    public void Dispose()
    {
    }
}

/// <summary>An offscreen bitmap a session draws into, at a given DPI.</summary>
public sealed class CanvasRenderTarget : IDisposable
{
    private readonly CanvasDevice device;

    public CanvasRenderTarget(ICanvasResourceCreator resourceCreator, float width, float height, float dpi)
    {
        device = resourceCreator.Device;
        SizeInPixels = new BitmapSize
        {
            Width = (uint)Math.Max(0, Math.Round(width * dpi / 96)),
            Height = (uint)Math.Max(0, Math.Round(height * dpi / 96)),
        };
    }

    public BitmapSize SizeInPixels { get; }

    public CanvasDrawingSession CreateDrawingSession() => new(device);

    /// <summary>The pixels, four bytes (BGRA, premultiplied) each: all transparent, since nothing renders.</summary>
    public byte[] GetPixelBytes() => new byte[SizeInPixels.Width * SizeInPixels.Height * 4];

    public void Dispose()
    {
    }
}
