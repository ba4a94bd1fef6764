using System.CodeDom.Compiler;
using Cortex.Wire;
using Microsoft.UI.Composition;
using Microsoft.UI.Dispatching;
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Automation;
using Microsoft.UI.Xaml.Automation.Peers;
using Microsoft.UI.Xaml.Controls;
using Microsoft.UI.Xaml.Input;
using Microsoft.UI.Xaml.Markup;
using Microsoft.UI.Xaml.Media;
using Cortex.Core.Screens;
using Windows.Foundation;

namespace Cortex.App.Island;

/// <summary>The docked orb's done moment: a status mark, the companion's short line and
/// its logo, shown in a capsule that fades in and out and can be withheld from outside.</summary>
public sealed partial class DockedOrbDoneLine : UserControl
{
    private const double LogoSize = 18;
    private const string NoteGlyph = "\uE946";
    private const double QuietMark = 0.72;

    /// <summary>When it runs out, a line shown briefly is hidden.</summary>
    private readonly DispatcherQueueTimer _held;
    private int _fades;
    private bool _drawn;
    private bool _withheld;

    /// <summary>Raised once the line is drawn, with the size it wants.</summary>
    public event Action<IslandSize>? Showing;

    /// <summary>Raised when the line has faded away and its floating window should leave.</summary>
    public event Action? Hidden;

    /// <summary>The line being shown, null when there is none.</summary>
    public DockedOrbDoneLineContent? Line { get; private set; }

    /// <summary>True while a line is held.</summary>
    public bool IsShowing => Line is not null;

    /// <summary>When true the line is held out of sight without it being lost.</summary>
    public bool Withheld
    {
        get => _withheld;
        set
        {
            if (value == _withheld) return;
            _withheld = value;
            // Withholding fades the capsule out but keeps Line. The timer is not stopped, so a
            // timed line can still expire while withheld.
            if (value) Disappear();
            else if (Line is not null) Appear(false);
        }
    }

    /// <summary>
    /// Builds the timer that hides a line shown on a timeout, and stops it when the control
    /// unloads.
    /// </summary>
    public DockedOrbDoneLine()
    {
        InitializeComponent();
        // The timer comes from this control's dispatcher queue, so its Tick runs on the UI thread.
        _held = DispatcherQueue.CreateTimer();
        _held.IsRepeating = false;
        _held.Interval = DockedOrbDoneLineContent.Held;
        _held.Tick += (_, _) => Hide();
        // Stopping on unload keeps a pending tick from hiding a line after the control has left
        // the tree.
        Unloaded += (_, _) => _held.Stop();
    }

    /// <summary>Shows a line; it fades away on its own unless the screens are still.</summary>
    public void Show(DockedOrbDoneLineContent line) =>
        Show(line, !ScreensStill.On);

    /// <summary>Shows a line and keeps it until another is shown or <see cref="Hide"/> is
    /// called.</summary>
    public void Hold(DockedOrbDoneLineContent line) => Show(line, false);

    /// <summary>
    /// When held is true the timer starts and the line hides itself. When false it stays until
    /// replaced or hidden.
    /// </summary>
    private void Show(DockedOrbDoneLineContent line, bool held)
    {
        Line = line;
        Reflect(line);
        // Stop first so the previous line's timeout cannot cut the new line short.
        _held.Stop();
        if (held) _held.Start();
        // While withheld, the line is stored and reflected but only appears once Withheld is
        // cleared.
        if (!_withheld) Appear(true);
    }

    /// <summary>Removes the line and stops the held timer.</summary>
    public void Hide()
    {
        _held.Stop();
        if (!IsShowing) return;
        Line = null;
        Disappear();
    }

    private void Appear(bool announce)
    {
        // Only the first Appear since the last Disappear fades in. A later Show while drawn just
        // re-measures and raises Showing again.
        var first = !_drawn;
        _drawn = true;
        // Starting from transparent keeps a collapsed line from flashing at full opacity before
        // the fade.
        if (Visibility == Visibility.Collapsed) DockedOrbCardAnimations.VisualOf(this).Opacity = 0;
        Visibility = Visibility.Visible;
        Showing?.Invoke(MeasureLine());
        if (first) Fade(1, 0.20, null);
        // Low priority lets the new text and name settle before screen readers are told the live
        // region changed.
        if (announce) DispatcherQueue.TryEnqueue(DispatcherQueuePriority.Low, () =>
            FrameworkElementAutomationPeer.FromElement(Words)?
                .RaiseAutomationEvent(AutomationEvents.LiveRegionChanged));
    }

    private void Disappear()
    {
        // Without a draw there is nothing to fade, so Hidden is not raised twice.
        if (!_drawn) return;
        _drawn = false;
        Fade(0, 0.25, () => { Visibility = Visibility.Collapsed; Hidden?.Invoke(); });
    }

    /// <summary>The width and height the line wants.</summary>
    public IslandSize MeasureLine()
    {
        // An unbounded measure reports the text's full width, not a trimmed one.
        Capsule.Measure(new Size(double.PositiveInfinity, double.PositiveInfinity));
        return new IslandSize(Capsule.DesiredSize.Width, Capsule.DesiredSize.Height);
    }

    private void Reflect(DockedOrbDoneLineContent line)
    {
        Logo.Child = line.Brand is { } brand ? IslandCardView.Logo(brand, LogoSize) : null;
        Logo.Visibility = Logo.Child is null ? Visibility.Collapsed : Visibility.Visible;
        // Only Done gets the success colour at full opacity. Every other mark uses the row ink at
        // 0.72.
        var ok = line.Mark == DockedOrbDoneMark.Done;
        Mark.Text = line.Mark switch
        {
            DockedOrbDoneMark.Done => "\uEC61",
            DockedOrbDoneMark.Succeeded => "\uE890",
            _ => NoteGlyph,
        };
        // The app resource under this key must be a Windows.UI.Color, or the cast throws.
        Mark.Foreground = ok
            ? new SolidColorBrush((global::Windows.UI.Color)Application.Current.Resources["RebrandDarkSuccessColor"])
            : (Brush)Resources["IslandRowInkBrush"];
        Mark.Opacity = ok ? 1 : QuietMark;
        Words.Text = line.Text;
        // Screen readers read Announcement rather than the visible text.
        AutomationProperties.SetName(Words, line.Announcement);
    }

    private void Fade(float to, double seconds, Action? done)
    {
        const string opacity = nameof(UIElement.Opacity);
        var visual = DockedOrbCardAnimations.VisualOf(this);
        var compositor = visual.Compositor;
        var serial = ++_fades;
        // A superseded fade must not run its completion, which would hide the new line.
        DockedOrbCardAnimations.Batch(compositor,
            () => visual.StartAnimation(opacity,
                DockedOrbCardAnimations.Scalar(compositor, to,
                    seconds, DockedOrbCardAnimations.EaseOut(compositor))),
            () => { if (serial == _fades) done?.Invoke(); });
    }
}
