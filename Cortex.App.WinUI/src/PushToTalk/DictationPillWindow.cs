/*
 * Draws a black rounded pill in a floating, always-on-top window. Its face grid stacks a bars
 * canvas, a spinner, a stop button and an outcome text, and each mode shows one or two of them by
 * switching visibility. Show, ShowHandsFree and ShowStopping all go through Present, which sets
 * the level reader, sizes the pill, places the window and starts or stops the meter timer. Say
 * switches to text and arms a one-shot timer that calls Hide. Appear centres the window above the
 * bottom of the primary work area. The shown flag makes sure AppWindow is shown or hidden only
 * when its state actually changes.
 */
using Cortex.App.Call;
using Cortex.App.Shared;
using Microsoft.UI;
using Microsoft.UI.Dispatching;
using Microsoft.UI.Windowing;
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Controls;
using Microsoft.UI.Xaml.Media;
using Microsoft.UI.Xaml.Shapes;
using Windows.Graphics;

namespace Cortex.App.PushToTalk;

/// <summary>
/// The dictation pill at the bottom centre of the primary display: the voice's bars while someone
/// dictates, a spinner while the mic opens or the words are finishing, a stop square in hands-free,
/// and the outcome in words at the end.
/// </summary>
public sealed class DictationPillWindow : Window
{
    /// <summary>How long the outcome stays before the pill goes.</summary>
    private static readonly TimeSpan SaidFor = TimeSpan.FromSeconds(2);

    private readonly Border pill;
    private readonly Grid face = new();
    private readonly Canvas bars = new();
    /// <summary>
    /// Holds one rectangle per slot. Meter scrolls their heights leftward, so the last element
    /// always shows the newest reading.
    /// </summary>
    private readonly Rectangle[] bar = new Rectangle[DictationPillLayout.BarCount];
    private readonly ProgressRing spinner = new()
    {
        IsActive = true,
        Width = DictationPillLayout.SpinnerSize,
        Height = DictationPillLayout.SpinnerSize,
        MinWidth = 0,
        MinHeight = 0,
    };
    private readonly Button stop;
    private readonly TextBlock said = new() { FontSize = 11, Foreground = new SolidColorBrush(Colors.White), VerticalAlignment = VerticalAlignment.Center };
    private readonly DispatcherQueueTimer meter;
    private readonly DispatcherQueueTimer sayTimer;
    /// <summary>
    /// This reader is null whenever the bars are hidden or the pill is showing text. Meter does
    /// nothing while it is null.
    /// </summary>
    private Func<double>? level;
    /// <summary>
    /// True while the AppWindow is visible. Appear and Hide read it so that Show and Hide are
    /// called only when the state changes.
    /// </summary>
    private bool shown;

    public DictationPillWindow()
    {
        Title = "Cortex dictation";
        ToolWindows.Float(this, onTop: true);
        for (var index = 0; index < bar.Length; index++)
        {
            bar[index] = new Rectangle
            {
                Width = DictationPillLayout.BarWidth,
                Height = DictationPillLayout.BarRest,
                Fill = new SolidColorBrush(Colors.White),
            };
            // Each bar's horizontal position is set once here. Later, Meter changes only the bar's
            // height and top.
            Canvas.SetLeft(bar[index], DictationPillLayout.BarLeft(index));
            bars.Children.Add(bar[index]);
        }
        bars.Width = DictationPillLayout.PillWidth;
        bars.Height = DictationPillLayout.PillHeight;
        stop = new Button
        {
            Width = DictationPillLayout.StopSize + 2 * DictationPillLayout.StopInset,
            Height = DictationPillLayout.PillHeight,
            MinWidth = 0,
            MinHeight = 0,
            Padding = new Thickness(0),
            HorizontalAlignment = HorizontalAlignment.Right,
            Background = new SolidColorBrush(Colors.Transparent),
            BorderThickness = new Thickness(0),
            Content = new Rectangle
            {
                Width = DictationPillLayout.StopSize,
                Height = DictationPillLayout.StopSize,
                RadiusX = DictationPillLayout.StopRadius,
                RadiusY = DictationPillLayout.StopRadius,
                Fill = new SolidColorBrush(Colors.White),
            },
        };
        Microsoft.UI.Xaml.Automation.AutomationProperties.SetName(stop, "Stop dictation");
        stop.Click += (_, _) => StopRequested?.Invoke();
        face.Children.Add(bars);
        face.Children.Add(spinner);
        face.Children.Add(stop);
        face.Children.Add(said);
        pill = new Border
        {
            Background = new SolidColorBrush(Colors.Black),
            BorderBrush = new SolidColorBrush(Color(0x40)),
            BorderThickness = new Thickness(DictationPillLayout.Edge),
            CornerRadius = new CornerRadius(DictationPillLayout.PillHeight / 2),
            Height = DictationPillLayout.PillHeight,
            MinWidth = DictationPillLayout.PillWidth,
            HorizontalAlignment = HorizontalAlignment.Center,
            VerticalAlignment = VerticalAlignment.Center,
            Padding = new Thickness(0),
            Child = face,
        };
        // A transparent outer grid fills the whole window and centres the pill. This is why the
        // window can be wider than the pill by the margins that Appear is given.
        Content = new Grid { Background = new SolidColorBrush(Colors.Transparent), Children = { pill } };
        meter = DispatcherQueue.CreateTimer();
        meter.Interval = DictationPillLayout.Step;
        meter.Tick += (_, _) => Meter();
        sayTimer = DispatcherQueue.CreateTimer();
        sayTimer.Interval = SaidFor;
        sayTimer.IsRepeating = false;
        // The timer does not repeat, so an outcome hides once, two seconds later, unless Present
        // or another Say stops the timer first.
        sayTimer.Tick += (_, _) => Hide();
        // Both timers are stopped when the window closes, so neither can tick against a closed
        // window.
        Closed += (_, _) =>
        {
            meter.Stop();
            sayTimer.Stop();
        };
    }

    /// <summary>The pill's stop was pressed.</summary>
    public event Action? StopRequested;

    /// <summary>Someone holds the key: bars from the level, or a spinner while the mic is still opening.</summary>
    public void Show(bool waiting, Func<double> level) => Present(waiting, level, handsFree: false);

    /// <summary>Hands-free dictation: as <see cref="Show"/>, with the stop square.</summary>
    public void ShowHandsFree(bool waiting, Func<double> level) => Present(waiting, level, handsFree: true);

    /// <summary>The words are finishing: the spinner alone.</summary>
    public void ShowStopping() => Present(true, null, handsFree: false);

    /// <summary>The outcome in words, for a moment.</summary>
    public void Say(string outcome)
    {
        level = null;
        // Stopping the meter with the level cleared freezes the bars before they are collapsed
        // behind the text.
        meter.Stop();
        bars.Visibility = spinner.Visibility = stop.Visibility = Visibility.Collapsed;
        said.Text = outcome;
        said.Visibility = Visibility.Visible;
        pill.Padding = new Thickness(DictationPillLayout.Margin * 2, 0, DictationPillLayout.Margin * 2, 0);
        // Measuring with unlimited space gives the text's natural width before the window is
        // sized. For example, if Margin were 8, a text 100 wide would ask for 148, unless
        // WindowWidth is larger.
        said.Measure(new global::Windows.Foundation.Size(double.PositiveInfinity, double.PositiveInfinity));
        Appear(Math.Max(DictationPillLayout.WindowWidth, said.DesiredSize.Width + 6 * DictationPillLayout.Margin));
        // Stopping before starting restarts the two-second countdown when Say is called again
        // while an outcome is already showing.
        sayTimer.Stop();
        sayTimer.Start();
    }

    public void Hide()
    {
        meter.Stop();
        sayTimer.Stop();
        level = null;
        if (shown)
        {
            shown = false;
            AppWindow.Hide();
        }
    }

    private void Present(bool waiting, Func<double>? reads, bool handsFree)
    {
        // Stops any pending outcome hide, so that an earlier Say cannot close the pill in the
        // middle of dictating.
        sayTimer.Stop();
        said.Visibility = Visibility.Collapsed;
        pill.Padding = new Thickness(0);
        // While waiting, the reader is dropped, so the bars freeze and only the spinner shows.
        // ShowStopping always lands here with a null reader.
        level = waiting ? null : reads;
        bars.Visibility = waiting ? Visibility.Collapsed : Visibility.Visible;
        spinner.Visibility = waiting ? Visibility.Visible : Visibility.Collapsed;
        stop.Visibility = handsFree ? Visibility.Visible : Visibility.Collapsed;
        // In hands-free mode the pill grows by the stop button's own width, StopSize plus two
        // insets, to leave room for the button on the right.
        pill.Width = handsFree ? DictationPillLayout.HandsFreeWidth + DictationPillLayout.StopSize + 2 * DictationPillLayout.StopInset : DictationPillLayout.PillWidth;
        Appear(pill.Width + 2 * DictationPillLayout.Margin);
        // The meter runs exactly while a level reader is set. The IsRunning check avoids
        // restarting a timer that is already ticking.
        if (level is null)
        {
            meter.Stop();
        }
        else if (!meter.IsRunning)
        {
            meter.Start();
        }
    }

    private void Appear(double width)
    {
        // Work-area coordinates are divided by the window's scale, so they share units with the
        // width and height passed to Place.
        var area = DisplayArea.Primary.WorkArea;
        var scale = ToolWindows.Scale(this);
        var visibleX = area.X / scale;
        var visibleWidth = area.Width / scale;
        var bottom = (area.Y + area.Height) / scale;
        var height = DictationPillLayout.WindowHeight;
        // X centres the window, for example visibleX 0, visibleWidth 1280 and width 200 give 540.
        // Y puts the bottom edge AboveWorkArea above the bottom of the work area.
        ToolWindows.Place(this,
            Math.Round(visibleX + visibleWidth / 2 - width / 2),
            bottom - DictationPillLayout.AboveWorkArea - height,
            width,
            height);
        if (!shown)
        {
            shown = true;
            // Passing false shows the window without activating it.
            AppWindow.Show(false);
        }
    }

    private void Meter()
    {
        if (level is not { } reads)
        {
            return;
        }
        // The reading is clamped to the range 0 to 1 before BarHeight converts it to a height.
        var now = Math.Clamp(reads(), 0, 1);
        // The newest reading enters at the right; the older ones move one bar left.
        for (var index = 0; index < bar.Length - 1; index++)
        {
            bar[index].Height = bar[index + 1].Height;
        }
        bar[^1].Height = DictationPillLayout.BarHeight(now);
        foreach (var one in bar)
        {
            // Every bar is re-centred vertically on each tick. For example, with a pill height of
            // 32, a bar of 12 gets a top of 10.
            Canvas.SetTop(one, (DictationPillLayout.PillHeight - one.Height) / 2);
        }
    }

    /// <summary>
    /// Returns white at the given alpha. It is used for the pill's faint border.
    /// </summary>
    private static global::Windows.UI.Color Color(byte alpha) => global::Windows.UI.Color.FromArgb(alpha, 0xFF, 0xFF, 0xFF);
}
