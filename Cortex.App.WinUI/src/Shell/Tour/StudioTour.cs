using Cortex.App.Modes.Tour;
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Media;

namespace Cortex.App.Shell.Tour;

/// <summary>
/// Marks the element a tour points at: <c>StudioTour.Target="CallView"</c> names the
/// <see cref="ModeTourTarget"/> (or the Studio tour's target) it stands for, and <see cref="Find"/> looks a mode
/// tour's part up in a window's tree.
/// </summary>
public static class StudioTour
{
    public static readonly DependencyProperty TargetProperty = DependencyProperty.RegisterAttached(
        "Target", typeof(string), typeof(StudioTour), new PropertyMetadata(null));

    public static string GetTarget(DependencyObject element) => (string)element.GetValue(TargetProperty);

    public static void SetTarget(DependencyObject element, string value) => element.SetValue(TargetProperty, value);

    /// <summary>The first shown element under <paramref name="root"/>'s content marked as <paramref name="part"/>; null when none is.</summary>
    public static FrameworkElement? Find(ModeTourTarget part, XamlRoot root)
    {
        if (root.Content is not { } content)
        {
            return null;
        }
        var name = part.ToString();
        var waiting = new Queue<DependencyObject>();
        waiting.Enqueue(content);
        while (waiting.TryDequeue(out var next))
        {
            // A collapsed element and everything inside it take no room, so nothing there is pointed at.
            if (next is UIElement { Visibility: Visibility.Collapsed })
            {
                continue;
            }
            if (next is FrameworkElement element && GetTarget(element) == name)
            {
                return element;
            }
            for (var i = 0; i < VisualTreeHelper.GetChildrenCount(next); i++)
            {
                waiting.Enqueue(VisualTreeHelper.GetChild(next, i));
            }
        }
        return null;
    }
}
