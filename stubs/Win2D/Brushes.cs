// Stands in for Win2D (Microsoft.Graphics.Canvas, not served): the brushes a session fills with.
// Nothing paints with them.
using System.Numerics;
using Windows.UI;

namespace Microsoft.Graphics.Canvas.Brushes;

public interface ICanvasBrush : IDisposable
{
}

/// <summary>A gradient stop: a position from 0 to 1 and its colour.</summary>
public struct CanvasGradientStop
{
    public float Position;
    public Color Color;
}

public sealed class CanvasRadialGradientBrush : ICanvasBrush
{
    public CanvasRadialGradientBrush(ICanvasResourceCreator resourceCreator, CanvasGradientStop[] gradientStops)
    {
    }

    public Vector2 Center { get; set; }

    public float RadiusX { get; set; }

    public float RadiusY { get; set; }

    public float Opacity { get; set; } = 1;

    public void Dispose()
    {
    }
}

public sealed class CanvasLinearGradientBrush : ICanvasBrush
{
    public CanvasLinearGradientBrush(ICanvasResourceCreator resourceCreator, CanvasGradientStop[] gradientStops)
    {
    }

    public Vector2 StartPoint { get; set; }

    public Vector2 EndPoint { get; set; }

    public void Dispose()
    {
    }
}
