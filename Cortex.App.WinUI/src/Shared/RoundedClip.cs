using System.Numerics;
using Microsoft.UI.Composition;
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Hosting;

namespace Cortex.App.Shared;

/// Clips an element's visual to a rounded rectangle, for content a CornerRadius does not clip (images, textures).
public static class RoundedClip
{
    public static void Set(UIElement element, double x, double y, double width, double height, double radius)
    {
        var visual = ElementCompositionPreview.GetElementVisual(element);
        var compositor = visual.Compositor;
        var geometry = compositor.CreateRoundedRectangleGeometry();
        geometry.Offset = new Vector2((float)x, (float)y);
        geometry.Size = new Vector2((float)width, (float)height);
        geometry.CornerRadius = new Vector2((float)radius, (float)radius);
        visual.Clip = compositor.CreateGeometricClip(geometry);
    }
}
