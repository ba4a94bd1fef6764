using Microsoft.UI;
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Controls;
using Microsoft.UI.Xaml.Media;
using Microsoft.UI.Xaml.Shapes;

namespace Cortex.App.Pages.Home;

/// The wire's default layer: its line across the middle.
public sealed class DefaultDrawer : Grid
{
    public DefaultDrawer()
    {
        Children.Add(new Rectangle { Height = 1, VerticalAlignment = VerticalAlignment.Center, Fill = new SolidColorBrush(Colors.Gray) });
    }
}
