using System.Runtime.InteropServices;

using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Controls;
using Microsoft.UI.Xaml.Media;

using WinRT.Interop;

using Primitives = Microsoft.UI.Xaml.Controls.Primitives;

namespace Cortex.App.Screens;

/// <summary>
/// The screens run's mouse sweep: moves the real pointer over every control a page offers, one after
/// another, and writes each one it reached to the run's interaction file.
/// </summary>
public sealed class ScreenMouseSweep(Window window, Action<string> log, string path)
{
    /// <summary>How long the pointer rests on each control, long enough for its hover to show.</summary>
    private static readonly TimeSpan Rest = TimeSpan.FromMilliseconds(150);

    /// <summary>Sweeps the controls under <paramref name="root"/>; an error when there are none or the pointer will not move.</summary>
    public async Task<string?> RunAsync(FrameworkElement root, string shot, string theme)
    {
        var targets = new List<FrameworkElement>();
        Collect(root, targets);
        if (targets.Count == 0) return "nothing on the page for the mouse to move across";
        var scale = root.XamlRoot?.RasterizationScale ?? 1.0;
        var origin = new NativePoint();
        if (!ClientToScreen(WindowNative.GetWindowHandle(window), ref origin)) return "the window is not on the screen";
        var lines = new List<string>(targets.Count);
        foreach (var target in targets)
        {
            var at = target.TransformToVisual(null).TransformPoint(
                new global::Windows.Foundation.Point(target.ActualWidth / 2, target.ActualHeight / 2));
            var x = origin.X + (int)Math.Round(at.X * scale);
            var y = origin.Y + (int)Math.Round(at.Y * scale);
            if (!SetCursorPos(x, y)) return "the mouse could not be moved";
            await Task.Delay(Rest);
            lines.Add(string.Join('\t', shot, theme, target.GetType().Name,
                string.IsNullOrEmpty(target.Name) ? "-" : target.Name, x, y));
        }
        await File.AppendAllLinesAsync(path, lines);
        log($"[screens] swept {targets.Count} controls on {shot} ({theme})");
        return null;
    }

    /// <summary>The enabled, shown controls a person can point at, in tree order.</summary>
    private static void Collect(DependencyObject node, List<FrameworkElement> into)
    {
        if (node is UIElement { Visibility: Visibility.Collapsed }) return;
        if (node is Control { IsEnabled: true, ActualWidth: > 0, ActualHeight: > 0 } control
            && control is Primitives.ButtonBase or Primitives.SelectorItem or ToggleSwitch or TextBox or ComboBox or Slider)
            into.Add(control);
        for (var index = 0; index < VisualTreeHelper.GetChildrenCount(node); index++)
            Collect(VisualTreeHelper.GetChild(node, index), into);
    }

    [StructLayout(LayoutKind.Sequential)]
    private struct NativePoint
    {
        public int X;
        public int Y;
    }

    [DllImport("user32.dll")]
    [return: MarshalAs(UnmanagedType.Bool)]
    private static extern bool ClientToScreen(nint window, ref NativePoint point);

    [DllImport("user32.dll")]
    [return: MarshalAs(UnmanagedType.Bool)]
    private static extern bool SetCursorPos(int x, int y);
}
