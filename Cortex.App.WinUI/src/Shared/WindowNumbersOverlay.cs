using Microsoft.UI;
using Microsoft.UI.Dispatching;
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Automation;
using Microsoft.UI.Xaml.Controls;
using Microsoft.UI.Xaml.Media;
using Windows.Graphics;

using Cortex.Core.Desktop.Hands;
using Cortex.Core.Desktop.Rung0;

namespace Cortex.App.Shared;

/// <summary>
/// The numbers drawn over the windows on screen while the assistant asks which window is meant: a small
/// badge in its own floating, always-on-top window at each window's top-left corner, shown without taking
/// the keyboard. Called from any thread; the windows are made on the UI thread.
/// </summary>
public sealed class WindowNumbersOverlay(DispatcherQueue dispatcher) : IWindowNumbers
{
    /// <summary>The badge's side, in view units.</summary>
    private const double Side = 36;

    /// <summary>How far in from the window's corner the badge sits, in physical pixels.</summary>
    private const int Inset = 8;

    private readonly List<Window> shown = [];

    /// <summary>One window's number: white on a blue disc with a white ring, legible on light and dark alike.</summary>
    public static FrameworkElement Badge(NumberedWindow window)
    {
        var badge = new Border
        {
            Width = Side,
            Height = Side,
            CornerRadius = new CornerRadius(Side / 2),
            Background = new SolidColorBrush(ColorHelper.FromArgb(255, 0x00, 0x5F, 0xB8)),
            BorderBrush = new SolidColorBrush(Colors.White),
            BorderThickness = new Thickness(2),
            Child = new TextBlock
            {
                Text = window.Number.ToString(System.Globalization.CultureInfo.InvariantCulture),
                Foreground = new SolidColorBrush(Colors.White),
                FontSize = 18,
                FontWeight = Microsoft.UI.Text.FontWeights.SemiBold,
                HorizontalAlignment = HorizontalAlignment.Center,
                VerticalAlignment = VerticalAlignment.Center,
            },
        };
        AutomationProperties.SetName(badge, $"{window.Number}: {window.App}, {window.Title}");
        return badge;
    }

    public void Show(IReadOnlyList<NumberedWindow> windows) => dispatcher.TryEnqueue(() =>
    {
        Clear();
        foreach (var numbered in windows)
        {
            var window = new Window { Content = new Grid { Children = { Badge(numbered) } } };
            var floating = new FloatingWindow(window, chromeless: true);
            ToolWindows.Float(window, onTop: true);
            var side = (int)Math.Ceiling(Side * ToolWindows.Scale(window));
            window.AppWindow.MoveAndResize(new RectInt32(numbered.Frame.X + Inset, numbered.Frame.Y + Inset, side, side));
            floating.SetNoActivate(true);
            floating.ShowNoActivate();
            shown.Add(window);
        }
    });

    public void Hide() => dispatcher.TryEnqueue(Clear);

    private void Clear()
    {
        foreach (var window in shown) window.Close();
        shown.Clear();
    }
}
