using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Controls;
using Microsoft.UI.Xaml.Media;
using Microsoft.UI.Xaml.Shapes;
using Windows.UI;

namespace Cortex.App.Call;

/// <summary>Which edges of a scrolled region fade into the panel.</summary>
[Flags]
public enum CallFadeEdges
{
    Top = 1,
    Bottom = 2,
    TopAndBottom = Top | Bottom,
}

/// <summary>
/// The fade laid over a scrolled region's edges: a strip of the panel's own colour that thins to
/// nothing, so lines dissolve into the panel rather than being cut.
/// </summary>
public sealed class CallFade : Grid
{
    private const double Depth = 24;

    public CallFade()
    {
        IsHitTestVisible = false;
    }

    /// <summary>What the panel is painted over (the call's texture); the fade is drawn to match it.</summary>
    public FrameworkElement? Source { get; private set; }

    /// <summary>Draws the fade for <paramref name="edges"/> in the colour of <paramref name="panel"/>, its top corners at <paramref name="radius"/>.</summary>
    public void Attach(FrameworkElement source, Brush panel, double radius, CallFadeEdges edges)
    {
        Source = source;
        Children.Clear();
        var color = ColorOf(panel);
        if (edges.HasFlag(CallFadeEdges.Top))
        {
            Children.Add(Strip(color, VerticalAlignment.Top, radius));
        }

        if (edges.HasFlag(CallFadeEdges.Bottom))
        {
            Children.Add(Strip(color, VerticalAlignment.Bottom, 0));
        }
    }

    private static Rectangle Strip(Color color, VerticalAlignment edge, double radius)
    {
        var solid = color;
        var clear = Color.FromArgb(0, color.R, color.G, color.B);
        var top = edge == VerticalAlignment.Top;
        var fill = new LinearGradientBrush { StartPoint = new(0, 0), EndPoint = new(0, 1) };
        fill.GradientStops.Add(new GradientStop { Color = top ? solid : clear, Offset = 0 });
        fill.GradientStops.Add(new GradientStop { Color = top ? clear : solid, Offset = 1 });
        return new Rectangle
        {
            Height = Depth,
            VerticalAlignment = edge,
            RadiusX = radius,
            RadiusY = radius,
            Fill = fill,
        };
    }

    private static Color ColorOf(Brush brush) => brush switch
    {
        SolidColorBrush solid => solid.Color,
        AcrylicBrush acrylic => acrylic.TintColor,
        GradientBrush { GradientStops.Count: > 0 } gradient => gradient.GradientStops[0].Color,
        _ => Microsoft.UI.Colors.Transparent,
    };
}
