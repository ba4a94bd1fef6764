using System.CodeDom.Compiler;
using Cortex.Wire;
using Microsoft.UI.Composition;
using Microsoft.UI.Dispatching;
using Cortex.App.Call;
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Automation;
using Microsoft.UI.Xaml.Controls;
using Microsoft.UI.Xaml.Input;
using Microsoft.UI.Xaml.Markup;
using Microsoft.UI.Xaml.Media;
using Windows.Foundation;

namespace Cortex.App.Island;

/// <summary>The docked orb's hover pill: the call's mic, voice and end controls, shown while
/// the pointer is over the orb or the pill. <see cref="PointerOverOrb"/> is driven from
/// outside.</summary>
public sealed partial class DockedOrbHoverPill : UserControl
{
    /// <summary>
    /// Decides whether the pill is shown and how long a change waits before it settles.
    /// </summary>
    private readonly DockedOrbHoverPillIntent _intent = new();
    private readonly DispatcherQueueTimer _settle;
    private int _fades;
    private bool _allowed;
    private bool _overOrb;
    private bool _overPill;

    /// <summary>A wing control was pressed on the pill.</summary>
    public event Action<IslandWingButton>? WingPressed;

    /// <summary>The pill itself was tapped.</summary>
    public event Action? OpenRequested;

    /// <summary>Raised before the pill fades in, with the size it wants.</summary>
    public event Action<IslandSize>? Showing;

    /// <summary>Raised when the pill has gone, after its fade-out or at once when it is
    /// disallowed.</summary>
    public event Action? Hidden;

    /// <summary>True while the pill is meant to be shown.</summary>
    public bool IsShown => _intent.Shown;

    /// <summary>Whether the pill may show at all.</summary>
    public bool Allowed
    {
        get => _allowed;
        // Every set re-evaluates, even to the same value, and restarts any pending settle delay.
        set { _allowed = value; Update(); }
    }

    /// <summary>The pointer is over the orb.</summary>
    public bool PointerOverOrb
    {
        get => _overOrb;
        set { _overOrb = value; Update(); }
    }

    public DockedOrbHoverPill()
    {
        InitializeComponent();
        PillHit.Background = DockedOrbCardInk.Brush(DockedOrbCardInk.Surface);
        AutomationProperties.SetName(PillHit, "Open the call");
        _settle = DispatcherQueue.CreateTimer();
        _settle.IsRepeating = false;
        // Once the delay runs out, the settled decision is applied against the one shown until
        // now.
        _settle.Tick += (_, _) => Apply(_intent.Shown, _intent.Settle());
        Unloaded += (_, _) => _settle.Stop();
        // Seeds glyphs and labels so the controls are filled before the first SetState.
        SetState(IslandState.Idle with { InCall = true });
    }

    /// <summary>Mirrors the call's mic, voice and end controls from the island's state.</summary>
    public void SetState(IslandState state)
    {
        var row = DockedOrbCardRow.For(state, IslandPanelContent.Idle, false);

        PillControl(PillMicButton, CallView.MicGlyph(row.MicOff), row.MicOff, row.MicLabel);
        // The voice control turns red on VoiceWarns, not on VoiceOff.
        PillControl(PillVoiceButton, CallView.SoundGlyph(row.VoiceOff), row.VoiceWarns, row.VoiceLabel);
        PillVoiceButton.Opacity = CallView.HeldOpacity(row.VoiceHeld);
        PillEndButton.Content = "\uE778";
        Label(PillEndButton, "End call");
        PillEndButton.Visibility = row.PillEnds ? Visibility.Visible : Visibility.Collapsed;
    }

    /// <summary>The size the pill wants, measured the only way a collapsed element can be.</summary>
    public IslandSize MeasurePill()
    {
        // The previous visibility is restored so measuring leaves no visible change.
        var was = Visibility;
        Visibility = Visibility.Visible;
        Measure(new Size(double.PositiveInfinity, double.PositiveInfinity));
        var size = new IslandSize(DesiredSize.Width, DesiredSize.Height);
        Visibility = was;
        return size;
    }

    private void PillControl(Button button, string glyph, bool off, string label)
    {
        button.Content = glyph;
        // The off style changes only the foreground, to the critical brush.
        button.Style = (Style)Resources[off ? "PillControlOff" : "PillControl"];
        Label(button, label);
    }

    private static void Label(Button button, string label)
    {
        AutomationProperties.SetName(button, label);
        ToolTipService.SetToolTip(button, label);
    }

    private void Update()
    {
        var was = _intent.Shown;
        // Stop the pending settle first so a stale tick cannot apply an outdated decision.
        _settle.Stop();
        if (_intent.Update(_allowed, _overOrb, _overPill) is { } wait)
        {
            _settle.Interval = wait;
            _settle.Start();
        }
        // A disallowed pill cannot be hit and may never get PointerExited, so the over-pill flag
        // is dropped for later updates.
        if (!_allowed) _overPill = false;
        Apply(was, _intent.Shown);
    }

    private void Apply(bool was, bool shown)
    {
        // With no change there is no new serial, so a running fade-out still completes and raises
        // Hidden.
        if (was == shown) return;
        const string opacity = nameof(UIElement.Opacity);
        var visual = DockedOrbCardAnimations.VisualOf(this);
        var compositor = visual.Compositor;
        // Both directions bump the serial, so a fade-in cancels a pending fade-out's Gone.
        var serial = ++_fades;
        if (shown)
        {
            // Measure before it becomes visible, so the window can be sized first.
            Showing?.Invoke(MeasurePill());
            visual.Opacity = 0;
            Visibility = Visibility.Visible;
            IsHitTestVisible = true;
            visual.StartAnimation(opacity,
                DockedOrbCardAnimations.Scalar(compositor, 1, 0.15, DockedOrbCardAnimations.EaseOut(compositor)));
            return;
        }
        // Hit testing ends at once so the controls cannot be pressed during the fade-out.
        IsHitTestVisible = false;
        if (!_allowed)
        {
            // When disallowed the pill is cut without a fade, and any running fade-in is stopped
            // first.
            visual.StopAnimation(opacity);
            Gone();
            return;
        }
        DockedOrbCardAnimations.Batch(compositor,
            () => visual.StartAnimation(opacity,
                DockedOrbCardAnimations.Scalar(compositor, 0, 0.15, DockedOrbCardAnimations.EaseOut(compositor))),
            () => { if (serial == _fades) Gone(); });
    }

    private void Gone()
    {
        Visibility = Visibility.Collapsed;
        Hidden?.Invoke();
    }

    private void OnPointerEntered(object sender, PointerRoutedEventArgs e)
    {
        _overPill = true;
        Update();
    }

    private void OnPointerExited(object sender, PointerRoutedEventArgs e)
    {
        _overPill = false;
        Update();
    }

    private void OnPillTapped(object sender, TappedRoutedEventArgs e)
    {
        e.Handled = true;
        OpenRequested?.Invoke();
    }

    private void OnMicClick(object sender, RoutedEventArgs e) => WingPressed?.Invoke(IslandWingButton.Mute);

    private void OnVoiceClick(object sender, RoutedEventArgs e) => WingPressed?.Invoke(IslandWingButton.Voices);

    private void OnEndClick(object sender, RoutedEventArgs e) => WingPressed?.Invoke(IslandWingButton.End);
}
