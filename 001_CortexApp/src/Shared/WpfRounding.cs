namespace Cortex.App.Shared;

/// Layout rounding as WPF does it: a length snapped to whole device pixels at the display scale.
public static class WpfRounding
{
    public static double Snap(double length, double scale) =>
        scale <= 0 ? Math.Round(length) : Math.Round(length * scale) / scale;
}
