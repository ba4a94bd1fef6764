/*
 * Shows and hides a corner dot badge by animating composition opacity and, unless motion is
 * reduced, scale. A serial counter ties each fade to the Show call that started it, so only the
 * latest hide collapses the control.
 */
using MediaBrush = Microsoft.UI.Xaml.Media.Brush;
using MediaImaging = Microsoft.UI.Xaml.Media.Imaging;
using MicrosoftUI = Microsoft.UI;
using Shapes = Microsoft.UI.Xaml.Shapes;
using WinUI = Microsoft.UI.Xaml;

namespace Cortex.App.Island;

/// <summary>
/// The dot badge a docked orb wears. It appears and goes away on composition opacity and scale alone,
/// and collapses once its fade-out has finished.
/// </summary>
public sealed partial class DockedOrbBadge : WinUI::Controls.UserControl
{
    private const double FadeSeconds = 0.2;
    private const float StartScale = 0.5f;
    /// <summary>
    /// Each Show increments this counter. A completion callback acts only if no later Show has run
    /// since its fade began.
    /// </summary>
    private int _fades;

    public DockedOrbBadge()
    {
        InitializeComponent();
        Dot.Width = Dot.Height = IslandLogo.CornerBadgeDotSize;
        Ring.Width = Ring.Height = Width = Height = IslandLogo.CornerBadgeSize;
        // A radius of half the width makes the square ring a circle.
        Ring.CornerRadius = new(Width / 2);
        // Scaling is anchored at the middle, so the badge grows from its centre instead of from
        // its top-left corner.
        DockedOrbCardAnimations.VisualOf(this).CenterPoint = new(
            (float)Width / 2, (float)Height / 2, 0);
    }

    public bool IsShown { get; private set; }

    public void Show(bool shown, bool reduceMotion)
    {
        // Repeating the current state is a no-op, so a running fade is never restarted.
        if (shown == IsShown)
        {
            return;
        }
        IsShown = shown;
        var visual = DockedOrbCardAnimations.VisualOf(this);
        var compositor = visual.Compositor;
        var serial = ++_fades;
        if (shown)
        {
            // The start values are set before the badge becomes visible, so it never flashes at
            // full opacity. With reduced motion it only fades, at scale 1.
            visual.Opacity = 0;
            visual.Scale = reduceMotion ? System.Numerics.Vector3.One : new(StartScale, StartScale, 1);
            Visibility = WinUI::Visibility.Visible;
        }
        var easeOut = DockedOrbCardAnimations.EaseOut(compositor);
        DockedOrbCardAnimations.Batch(compositor, () =>
        {
            visual.StartAnimation(
                "Opacity", DockedOrbCardAnimations.Scalar(compositor, shown ? 1 : 0, FadeSeconds, easeOut));
            if (!reduceMotion)
            {
                var target = shown ? 1f : StartScale;
                visual.StartAnimation(
                    "Scale", DockedOrbCardAnimations.Vector(compositor, new(target, target, 1), FadeSeconds, easeOut));
            }
        }, () =>
        {
            // For example, a hide (serial 1) followed by a show within 0.2 seconds (serial 2)
            // leaves serial 1's completion seeing 2, so the badge stays visible.
            if (serial == _fades && !shown)
            {
                Visibility = WinUI::Visibility.Collapsed;
            }
        });
    }
}
