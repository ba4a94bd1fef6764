using Cortex.Core.Appearance;
using Microsoft.UI.Xaml;

namespace Cortex.App.Theme;

/// <summary>Paints a window's caption band with the theme in effect: its canvas and its text colours.</summary>
public static class TitleBarTint
{
    public static void Apply(Window window)
    {
        var palette = AppearancePalette.For(AppearanceManager.Theme);
        var bar = window.AppWindow.TitleBar;
        bar.BackgroundColor = bar.ButtonBackgroundColor = bar.InactiveBackgroundColor =
            bar.ButtonInactiveBackgroundColor = Color(palette["CanvasColor"]);
        bar.ForegroundColor = bar.ButtonForegroundColor = Color(palette["TextPrimaryColor"]);
        bar.InactiveForegroundColor = bar.ButtonInactiveForegroundColor = Color(palette["TextTertiaryColor"]);
    }

    private static global::Windows.UI.Color Color(string hex) => AppearanceManager.ParseColor(hex);
}
