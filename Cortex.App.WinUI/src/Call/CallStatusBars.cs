/*
 * Draws three rounded bars on a Canvas. One storyboard scales each bar's height between 0.35 and
 * 1, auto-reversing and repeating forever, with a different duration per bar. Reflect starts the
 * storyboard only when IsLive is true, the control is loaded and CallView.Animates allows it;
 * otherwise it stops the storyboard. Reflect runs on each IsLive change and on Loaded, and
 * Unloaded stops the animation. Foreground only repaints the bars.
 */
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Controls;
using Microsoft.UI.Xaml.Media;
using Microsoft.UI.Xaml.Media.Animation;
using Microsoft.UI.Xaml.Shapes;

namespace Cortex.App.Call;

/// <summary>The status line's three level bars: they rise and fall while the line is live, and rest low otherwise.</summary>
public sealed class CallStatusBars : Canvas
{
    private const double BarWidth = 3;
    private const double BarGap = 2;
    private const double BarHeight = 12;

    public static readonly DependencyProperty IsLiveProperty = DependencyProperty.Register(
        nameof(IsLive), typeof(bool), typeof(CallStatusBars), new PropertyMetadata(false, (d, _) => ((CallStatusBars)d).Reflect()));

    public static readonly DependencyProperty ForegroundProperty = DependencyProperty.Register(
        nameof(Foreground), typeof(Brush), typeof(CallStatusBars), new PropertyMetadata(null, (d, _) => ((CallStatusBars)d).Paint()));

    private readonly Rectangle[] bars = new Rectangle[3];
    private readonly Storyboard pulse = new() { RepeatBehavior = RepeatBehavior.Forever, AutoReverse = true };

    public CallStatusBars()
    {
        // With three bars this is 3 × 3 + 2 × 2 = 13 wide.
        Width = bars.Length * BarWidth + (bars.Length - 1) * BarGap;
        Height = BarHeight;
        for (var i = 0; i < bars.Length; i++)
        {
            // Centring the scale at the bottom makes each bar grow upward. At rest, 0.35 of 12
            // leaves it 4.2 high.
            var scale = new ScaleTransform { CenterY = BarHeight, ScaleY = 0.35 };
            var bar = new Rectangle { Width = BarWidth, Height = BarHeight, RadiusX = 1.5, RadiusY = 1.5, RenderTransform = scale };
            // The bars sit at left offsets 0, 5 and 10.
            SetLeft(bar, i * (BarWidth + BarGap));
            Children.Add(bar);
            bars[i] = bar;

            // Each bar rises on its own beat, so the three read as a level rather than one block.
            var rise = new DoubleAnimation
            {
                From = 0.35,
                To = 1,
                Duration = new Duration(TimeSpan.FromMilliseconds(360 + i * 120)),
                EnableDependentAnimation = true,
            };
            // Each animation drives its own bar's ScaleTransform. Durations of 360, 480 and 600 ms
            // keep the three bars drifting out of step.
            Storyboard.SetTarget(rise, scale);
            Storyboard.SetTargetProperty(rise, nameof(ScaleTransform.ScaleY));
            pulse.Children.Add(rise);
        }

        // This call is needed because an IsLive change made before loading reached Reflect while
        // IsLoaded was still false.
        Loaded += (_, _) => Reflect();
        Unloaded += (_, _) => pulse.Stop();
    }

    public bool IsLive
    {
        get => (bool)GetValue(IsLiveProperty);
        set => SetValue(IsLiveProperty, value);
    }

    public Brush? Foreground
    {
        get => (Brush?)GetValue(ForegroundProperty);
        set => SetValue(ForegroundProperty, value);
    }

    /// <summary>
    /// The bars are created in the constructor, so each Foreground change, null included, reaches
    /// all three.
    /// </summary>
    private void Paint()
    {
        foreach (var bar in bars)
        {
            bar.Fill = Foreground;
        }
    }

    private void Reflect()
    {
        if (IsLive && IsLoaded && CallView.Animates)
        {
            pulse.Begin();
        }
        else
        {
            // Stopping the storyboard also drops the animated value, so each bar goes back to its
            // resting 0.35 scale.
            pulse.Stop();
        }
    }
}
