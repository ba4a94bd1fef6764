using Microsoft.UI;
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Controls;
using Microsoft.UI.Xaml.Media;
using Microsoft.UI.Xaml.Shapes;

namespace Cortex.App.Controls;

/// A wire layer of unit ticks: a short mark at every tenth of its width.
public sealed class UnitDrawer : Canvas
{
    public UnitDrawer()
    {
        SizeChanged += (_, e) =>
        {
            Children.Clear();
            for (var i = 0; i <= 10; i++)
            {
                var x = e.NewSize.Width * i / 10;
                Children.Add(new Line { X1 = x, X2 = x, Y1 = e.NewSize.Height - 4, Y2 = e.NewSize.Height, Stroke = new SolidColorBrush(Colors.Gray), StrokeThickness = 1 });
            }
        };
    }
}
