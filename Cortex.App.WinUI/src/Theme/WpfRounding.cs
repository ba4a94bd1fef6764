using Microsoft.UI.Xaml;

namespace Cortex.App.Theme;

/// <summary>Sizes kept on whole device pixels, as WPF's layout rounding keeps them.</summary>
public static class WpfRounding
{
    /// <summary>A length rounded to the nearest whole pixel at the given rasterization scale.</summary>
    public static double Snap(double value, double scale) => Math.Round(value * scale) / scale;

    /// <summary>Whether the element's measured height is rounded to whole pixels.</summary>
    public static void SetHeight(FrameworkElement element, bool round) => element.UseLayoutRounding = round;
}
