using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Controls;

namespace Cortex.App.Shared;

/// <summary>
/// The Studio frame around a page's body: the body gutter, given once at the page's root, or edge
/// to edge while the page asks for the whole room (<see cref="FullWidth"/>).
/// </summary>
public sealed class StudioFrame : Grid
{
    /// <summary>The body gutter on each side.</summary>
    public const double Gutter = 40;

    private bool fullWidth;

    private StudioFrame() => Padding = new Thickness(Gutter, 0, Gutter, 0);

    /// <summary>A frame holding this body.</summary>
    public static StudioFrame Around(UIElement body)
    {
        var frame = new StudioFrame();
        frame.Children.Add(body);
        return frame;
    }

    public bool FullWidth
    {
        get => fullWidth;
        set
        {
            fullWidth = value;
            Padding = value ? new Thickness(0) : new Thickness(Gutter, 0, Gutter, 0);
        }
    }
}
