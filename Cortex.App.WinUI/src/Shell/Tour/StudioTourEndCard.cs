using System;
using Microsoft.UI;
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Automation;
using Microsoft.UI.Xaml.Controls;
using Microsoft.UI.Xaml.Media;
using Microsoft.UI.Xaml.Shapes;
using WinSize = global::Windows.Foundation.Size;
using Cortex.App.Shell.Studio.Tour;
using Cortex.App.Theme;

namespace Cortex.App.Shell.Tour;

/// <summary>
/// The credit card: a canvas ground with the harp logo reveal and a caption. It is the last card of a demo and
/// the whole of a still: the ground fades away while the caption lifts in above the reforming logo.
/// </summary>
public sealed class StudioTourEndCard : Canvas {
    // Caption over harp, with a fixed gap between them.
    private const double Gap = 12;

    private readonly Rectangle ground;
    private readonly TextBlock builtBy;
    private readonly StudioTourHarpView harp;
    private readonly bool stillCard;

    public StudioTourEndCard(bool stillCard) {
        this.stillCard = stillCard;
        ground = Add(new Rectangle { Fill = Cortex.App.Theme.Res.Brush("CanvasBrush") });
        builtBy = Add(new TextBlock {
            Text = "Built by",
            Style = Cortex.App.Theme.Res.Style("CaptionText"),
            Foreground = Cortex.App.Theme.Res.Brush("TextTertiaryBrush"),
            FontSize = 22,
        });
        harp = Add(new StudioTourHarpView(Cortex.App.Theme.Res.Brush("TextPrimaryBrush")));
        AutomationProperties.SetName(this, "Built by Brilalin");
    }

    private T Add<T>(T child) where T : UIElement {
        Children.Add(child);
        return child;
    }

    public void Show(double elapsed) {
        var width = ActualWidth;
        var height = ActualHeight;
        // Before the first layout the size is zero, so the frame is skipped and the children stay
        // as last placed.
        if (width <= 0 || height <= 0) {
            return;
        }
        // On the still this card is the resting image: settle it past the reform so it reads whole.
        var t = stillCard ? Math.Max(elapsed, 5.2) : elapsed;
        // Ground, caption and logo fade out together between 5.4 s and 6.6 s, and fade is 0.5 at
        // 6.0 s.
        var fade = 1 - InOut(Progress(t, 5.4, 6.6));
        ground.Width = width;
        ground.Height = height;
        ground.Opacity = fade;
        // The caption over the logo, together horizontally centered and vertically placed as a pair.
        var logoWidth = Math.Min(width * 0.46, 600);
        var logoHeight = logoWidth / StudioTourHarpView.Aspect;
        harp.Width = logoWidth;
        harp.Height = logoHeight;
        // Measuring unconstrained gives the caption's natural size for centering and stacking.
        builtBy.Measure(new WinSize(double.PositiveInfinity, double.PositiveInfinity));
        var size = builtBy.DesiredSize;
        // The pair centers on 46% of the height, a little above the middle.
        var stackTop = height * 0.46 - (size.Height + Gap + logoHeight) / 2;
        var entrance = Eased(Progress(t, 0.15, 0.9));
        // The caption starts 24 below its place and rises as it fades in over 0.15–0.9 s.
        var lift = (1 - entrance) * 24;
        Canvas.SetLeft(builtBy, width / 2 - size.Width / 2);
        Canvas.SetTop(builtBy, stackTop);
        builtBy.RenderTransform = new TranslateTransform { Y = lift };
        builtBy.Opacity = entrance * fade;
        Canvas.SetLeft(harp, width / 2 - logoWidth / 2);
        Canvas.SetTop(harp, stackTop + size.Height + Gap);
        harp.Opacity = fade;
        // The logo's timeline runs one second behind the card's.
        harp.Show(t - 1);
    }

    /// <summary>
    /// Clamped linear position of t between from and to: 0.525 over 0.15–0.9 gives 0.5.
    /// </summary>
    private static double Progress(double t, double from, double to) =>
        Math.Min(1, Math.Max(0, (t - from) / (to - from)));

    /// <summary>
    /// Cubic ease-out: Eased(0.5) is 0.875.
    /// </summary>
    private static double Eased(double u) => 1 - Math.Pow(1 - u, 3);

    /// <summary>
    /// Cubic ease-in-out, symmetric about 0.5: InOut(0.25) is 0.0625 and InOut(0.5) is 0.5.
    /// </summary>
    private static double InOut(double u) =>
        u < 0.5 ? 4 * u * u * u : 1 - Math.Pow(-2 * u + 2, 3) / 2;
}
