// Stands in for Win2D (Microsoft.Graphics.Canvas, not served): geometry and the path builder. A
// geometry here holds no outline, since nothing renders or hit-tests it.
using System.Numerics;
using Windows.Graphics;

namespace Microsoft.Graphics.Canvas.Geometry;

public enum CanvasSweepDirection
{
    CounterClockwise,
    Clockwise,
}

public enum CanvasArcSize
{
    Small,
    Large,
}

public enum CanvasFigureLoop
{
    Open,
    Closed,
}

public sealed class CanvasGeometry : IGeometrySource2D
{
    private CanvasGeometry()
    {
    }

    public static CanvasGeometry CreateCircle(ICanvasResourceCreator resourceCreator, float x, float y, float radius) => new();

    public static CanvasGeometry CreatePath(CanvasPathBuilder pathBuilder) => new();
}

public sealed class CanvasPathBuilder : IDisposable
{
    public CanvasPathBuilder(ICanvasResourceCreator resourceCreator)
    {
    }

    public void BeginFigure(Vector2 startPoint)
    {
    }

    public void AddArc(Vector2 endPoint, float radiusX, float radiusY, float rotationAngle, CanvasSweepDirection sweepDirection, CanvasArcSize arcSize)
    {
    }

    public void EndFigure(CanvasFigureLoop figureLoop)
    {
    }

    public void Dispose()
    {
    }
}
