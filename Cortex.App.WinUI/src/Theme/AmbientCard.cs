using Microsoft.UI.Composition;
using System.Numerics;
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Controls;
using Microsoft.UI.Xaml.Hosting;
using Microsoft.UI.Xaml.Media;
using Microsoft.UI.Xaml.Shapes;

namespace Cortex.App.Theme;

/// <summary>
/// A rounded surface that lifts off its background: a soft drop shadow behind
/// a filled, stroked rounded rectangle. It takes no pointer input.
/// </summary>
public sealed class AmbientCard : Grid
{
    /// <summary>
    /// The default matches the plate's initial 8. The callback sets both corner radii together.
    /// </summary>
    public static readonly DependencyProperty RadiusProperty = DependencyProperty.Register(
        nameof(Radius), typeof(double), typeof(AmbientCard),
        new PropertyMetadata(8.0, (d, e) =>
        {
            ((AmbientCard)d).plate.RadiusX = ((AmbientCard)d).plate.RadiusY = (double)e.NewValue;
        }));

    private readonly Canvas host;
    private readonly Rectangle plate;
    private SpriteVisual? sprite;

    public AmbientCard()
    {
        // Added before the plate, so the shadow canvas sits behind it.
        host = new() { IsHitTestVisible = false };
        plate = new() { RadiusX = 8, RadiusY = 8, StrokeThickness = 1 };
        IsHitTestVisible = false;
        plate.Fill = Res.Brush("SurfaceBrush");
        plate.Stroke = Res.Brush("BorderBrush");
        Children.Add(host);
        Children.Add(plate);

        SizeChanged += (_, _) => Place();
        Loaded += (_, _) => Place();
    }

    public double Radius { get => (double)GetValue(RadiusProperty); set => SetValue(RadiusProperty, value); }

    private void Place()
    {
        // A zero-sized card gets no sprite yet. It is made on the first non-empty size.
        if (ActualWidth <= 0 || ActualHeight <= 0)
        {
            return;
        }

        // The shadow is created once. Its mask is taken from the plate at that moment.
        if (sprite is null)
        {
            var compositor = ElementCompositionPreview.GetElementVisual(host).Compositor;
            var shadow = compositor.CreateDropShadow();
            // Black at a low opacity is the ambient shadow.
            shadow.Color = Microsoft.UI.Colors.Black;
            shadow.Opacity = 0.08f;
            shadow.BlurRadius = 12;
            // A 4-pixel downward offset puts the shadow below the card.
            shadow.Offset = new Vector3(0, 4, 0);
            // Matched to the plate, or the shadow flows past the rounded corners.
            shadow.Mask = plate.GetAlphaMask();
            sprite = compositor.CreateSpriteVisual();
            sprite.Shadow = shadow;
            ElementCompositionPreview.SetElementChildVisual(host, sprite);
        }

        // Resized on every layout change so the shadow tracks the card.
        sprite.Size = new Vector2((float)ActualWidth, (float)ActualHeight);
    }
}
