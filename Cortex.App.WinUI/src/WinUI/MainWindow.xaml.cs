using System.Runtime.InteropServices;
using Microsoft.UI.Windowing;
using Microsoft.UI.Xaml;
using Windows.Graphics;

namespace Cortex.App.WinUI;

public sealed partial class MainWindow : Window
{
    public MainWindow()
    {
        InitializeComponent();
        Title = "On-Device assistant for OEMs";
        AppWindow.SetIcon(Path.Combine(AppContext.BaseDirectory, "Cortex.ico"));
        if (Shell.Studio.StudioWindow.IsOn) SizeForStudio();
    }

    /// The Studio workspace needs a larger window; its size depends on the DPI of the monitor
    /// the window opened on.
    private void SizeForStudio()
    {
        // Before the content has loaded there is no XamlRoot, so the scale comes from the window's
        // DPI instead.
        var scale = Content?.XamlRoot?.RasterizationScale ?? Win32Dpi.Scale(this);
        // Sizes are in physical pixels, so at a scale of 1.5 the window opens at 1920 × 1200.
        AppWindow.Resize(new SizeInt32((int)(1280 * scale), (int)(800 * scale)));
        if (AppWindow.Presenter is OverlappedPresenter window)
        {
            window.PreferredMinimumWidth = (int)(768 * scale);
            window.PreferredMinimumHeight = (int)(600 * scale);
        }
    }
}

/// The app is per-monitor DPI aware, so window sizes and system icon metrics are not constant.
internal static class Win32Dpi
{
    private const int SmCxSmIcon = 49;

    [DllImport("user32.dll")] private static extern uint GetDpiForWindow(nint hwnd);
    [DllImport("user32.dll")] private static extern uint GetDpiForSystem();
    [DllImport("user32.dll")] private static extern int GetSystemMetricsForDpi(int index, uint dpi);

    /// <summary>
    /// 96 DPI is 100% scaling, so 144 DPI gives a scale of 1.5.
    /// </summary>
    public static double Scale(Window window) => GetDpiForWindow(WinRT.Interop.WindowNative.GetWindowHandle(window)) / 96.0;
    /// <summary>
    /// Uses the system DPI, not the DPI of any one window's monitor.
    /// </summary>
    public static int SmallIconSize() => GetSystemMetricsForDpi(SmCxSmIcon, GetDpiForSystem());
}
