using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Controls;
using Microsoft.UI.Xaml.Media;

namespace Cortex.App.Controls;

/// Stacks the wire's drawers as layers: every element among Drawers is a layer, and every transform among them moves
/// the whole stack.
public sealed class WireDrawer : Grid
{
    public WireDrawer()
    {
        Loaded += (_, _) => Lay();
    }

    /// The layers and transforms, in the order the markup gives them.
    public DependencyObjectCollection Drawers { get; } = new();

    /// "Portrait" or "Landscape": how the wire runs.
    public string Orientation { get; set; } = "Landscape";

    private void Lay()
    {
        Children.Clear();
        var transforms = new TransformGroup();
        foreach (var drawer in Drawers)
        {
            if (drawer is UIElement layer) Children.Add(layer);
            else if (drawer is Transform transform) transforms.Children.Add(transform);
        }
        RenderTransform = transforms;
    }
}
