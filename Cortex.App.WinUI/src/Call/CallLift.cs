using System.Numerics;
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Controls;
using Microsoft.UI.Xaml.Media;

namespace Cortex.App.Call;

/// <summary>A card lifted off the call panel: rounded by <see cref="Radius"/> and casting the theme's shadow.</summary>
public sealed class CallLift : Grid
{
    public static readonly DependencyProperty RadiusProperty = DependencyProperty.Register(
        nameof(Radius), typeof(double), typeof(CallLift), new PropertyMetadata(0.0, (d, e) => ((CallLift)d).CornerRadius = new CornerRadius((double)e.NewValue)));

    public CallLift()
    {
        Shadow = new ThemeShadow();
        Translation = new Vector3(0, 0, 16);
    }

    public double Radius
    {
        get => (double)GetValue(RadiusProperty);
        set => SetValue(RadiusProperty, value);
    }
}
