using Microsoft.UI;
using Microsoft.UI.Xaml.Controls;
using Microsoft.UI.Xaml.Media;
using Microsoft.UI.Xaml.Shapes;

namespace Cortex.App.Shell;

/// The rail's small capture ring: a ring the size the host gives it.
public sealed class PeekCompactionDrawer : UserControl
{
    public PeekCompactionDrawer()
    {
        Content = new Ellipse { Stroke = new SolidColorBrush(Colors.Gray), StrokeThickness = 2 };
    }
}
