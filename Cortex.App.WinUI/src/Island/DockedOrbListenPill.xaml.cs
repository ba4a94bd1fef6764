using System;
using System.ComponentModel;
using System.Globalization;

using Microsoft.UI.Dispatching;
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Automation;
using Microsoft.UI.Xaml.Controls;
using Microsoft.UI.Xaml.Input;
using Microsoft.UI.Xaml.Media;

using Cortex.App.Shared;
using Cortex.App.Theme;
using Cortex.Core.Screens;

namespace Cortex.App.Island;

/// <summary>
/// The card that grows out of the capsule while a listen window is open or a question has been
/// asked in the meeting. Listening only, it sizes to its content; otherwise it takes a fixed width
/// and may carry the meeting's question, its answer and the open and dismiss actions.
/// </summary>
public sealed partial class DockedOrbListenPill : UserControl
{
    /// Width of the card whenever it carries more than the listening.
    private const double FoldedWidth = 380;

    private static readonly TimeSpan Step = TimeSpan.FromMilliseconds(100);

    /// <summary>Advances the meter while listening; stopped otherwise.</summary>
    private readonly DispatcherQueueTimer _tick;

    private IslandMeetingViewModel _meeting;

    /// <summary>The card on screen right now.</summary>
    private DockedOrbListenCard _shown;

    /// <summary>The on-screen size last reported, so only a real change is reported.</summary>
    private IslandSize _size;
    private bool _allowed;
    private bool _queued;

    public DockedOrbListenPill()
    {
        InitializeComponent();
        Surface.Background = AppearanceManager.IsDark
            ? DockedOrbCardInk.Brush(DockedOrbCardInk.Surface)
            : (Brush)Resources["IslandPaperBrush"];
        // Both dismiss buttons share one label, upper-cased for the current culture.
        var dismiss = "Dismiss".ToUpper(CultureInfo.CurrentCulture);
        DismissTop.Content = dismiss;
        DismissBottom.Content = dismiss;
        OpenButton.Content = "Open".ToUpper(CultureInfo.CurrentCulture);
        foreach (var button in new[] { DismissTop, DismissBottom })
        {
            Label(button, "Dismiss", "Dismiss this question and its answer");
        }

        Label(OpenButton, "Show the full meeting");

        _tick = DispatcherQueue.CreateTimer();
        _tick.Interval = Step;
        _tick.Tick += (_, _) => Reflect();
        // Stops the meter once unloaded so its ticks no longer reflect a card that is off the
        // tree.
        Unloaded += (_, _) => _tick.Stop();
    }

    /// <summary>Opens the meeting's window — the open action, and a tap on an answer.</summary>
    public event Action OpenRequested;

    /// <summary>
    /// Raised with the size the card wants whenever it arrives on screen or its size changes.
    /// </summary>
    public event Action<IslandSize> Showing;

    /// <summary>Raised after the card folds away.</summary>
    public event Action Hidden;

    /// <summary>
    /// The clock the card reads. Fixtures set it so their timestamps stay fixed; left unset, the
    /// screens' clock is used.
    /// </summary>
    public Func<DateTimeOffset> Clock { get; set; }

    /// <summary>The card shows the listening only — no questions, answers or actions.</summary>
    public bool ListeningOnly { get; set; }

    /// <summary>True while the card is up.</summary>
    public bool IsShown => Visibility == Visibility.Visible;

    /// <summary>The meeting it speaks for; replacing it queues a reflect.</summary>
    public IslandMeetingViewModel Meeting
    {
        get => _meeting;
        set
        {
            // The same instance keeps its one subscription; reassigning it does not queue a
            // reflect.
            if (ReferenceEquals(_meeting, value))
            {
                return;
            }

            // Unsubscribes from the old meeting so it stops queuing reflects here.
            if (_meeting != null)
            {
                _meeting.PropertyChanged -= OnMeetingChanged;
            }

            _meeting = value;
            if (value != null)
            {
                value.PropertyChanged += OnMeetingChanged;
            }

            Queue();
        }
    }

    /// <summary>Whether the card may show; changing it reflects at once.</summary>
    public bool Allowed
    {
        get => _allowed;
        set
        {
            if (_allowed == value)
            {
                return;
            }

            _allowed = value;
            Reflect();
        }
    }

    /// <summary>The rect this card's pill wants, foot resting on the capsule's top edge.</summary>
    public IslandRect PlaceAbove(IslandPoint rest, IslandSize size, double capsuleHeight, double gap) =>
        new(
            rest.X - size.Width / 2d,
            rest.Y - capsuleHeight / 2d - gap - size.Height,
            size.Width,
            size.Height);

    /// <summary>Named for a screen reader; the tip is what a pointer user sees.</summary>
    private static void Label(Button button, string name, string tip = null)
    {
        AutomationProperties.SetName(button, name);
        ToolTipService.SetToolTip(button, tip ?? name);
    }

    /// <summary>
    /// Swallows a tap on the tint behind the text; a tap on an answer opens the meeting.
    /// </summary>
    private void OnTapped(object sender, TappedRoutedEventArgs e)
    {
        // Handled on every tap, so taps on the tint never reach the elements behind the card.
        e.Handled = true;
        if (_shown is { Kind: DockedOrbListenKind.Answer } && !ListeningOnly)
        {
            OpenRequested?.Invoke();
        }
    }

    private void OnOpen(object sender, RoutedEventArgs e) => OpenRequested?.Invoke();

    /// <summary>Dismisses the meeting's current question. No-op without a meeting.</summary>
    private void OnDismiss(object sender, RoutedEventArgs e) => _meeting?.DismissAsk();

    private void OnMeetingChanged(object sender, PropertyChangedEventArgs e) => Queue();

    /// <summary>Coalesces meeting changes into one reflect at low priority.</summary>
    private void Queue()
    {
        // While not allowed, meeting changes are dropped. Allowing the card reflects at once,
        // which picks up the current state.
        if (!_allowed || _queued)
        {
            return;
        }

        _queued = true;
        DispatcherQueue.TryEnqueue(DispatcherQueuePriority.Low, () =>
        {
            // Cleared before reflecting, so a change raised during Reflect queues another pass
            // rather than being lost.
            _queued = false;
            Reflect();
        });
    }

    private void Reflect()
    {
        // NaN clears the width so the card sizes to its content. Any other card is held at
        // FoldedWidth.
        Surface.Width = ListeningOnly ? double.NaN : FoldedWidth;
        var now = (Clock ?? (() => ScreensStill.Clock.GetUtcNow()))();
        var card = _allowed && _meeting != null ? DockedOrbListen.Of(_meeting, now) : null;
        if (ListeningOnly && card is { Kind: not DockedOrbListenKind.Listen })
        {
            // A question or an answer is not shown while the card carries the listening only.
            card = null;
        }

        if (card == null)
        {
            Fold();
            return;
        }

        // Fraction is zeroed on both sides so a meter step alone skips Draw; any other change to
        // the card rewrites the text, buttons and screen-reader name.
        if (_shown == null || _shown with { Fraction = 0 } != card with { Fraction = 0 })
        {
            Draw(card);
        }

        _shown = card;
        var listening = card.Kind == DockedOrbListenKind.Listen;
        Bar.Visibility = listening ? Visibility.Visible : Visibility.Collapsed;
        // ActualWidth is zero until the bar has been laid out, so OnBarSized redoes this once it
        // has a width. A 300-wide bar at fraction 0.4 gets a 120-wide fill.
        Run.Width = Math.Max(0, Bar.ActualWidth * card.Fraction);
        // The timer only drives the meter forward, so it runs just for a live clock. It stops for
        // any other card and whenever the screens are still.
        if (listening && Clock == null && !ScreensStill.On)
        {
            // A fixture's fraction never moves, and with the screens still nobody watches it.
            _tick.Start();
        }
        else
        {
            _tick.Stop();
        }

        // Read before Visibility is set, because IsShown is true from then on.
        var arriving = !IsShown;
        if (arriving)
        {
            Visibility = Visibility.Visible;
            IsHitTestVisible = true;
        }

        // Forced on arrival because _size still holds the size from before the last fold, so an
        // unchanged size would otherwise go unreported.
        Measured(force: arriving);
    }

    /// <summary>Writes a card onto the pill.</summary>
    private void Draw(DockedOrbListenCard card)
    {
        TagText.Text = card.Tag.ToUpper(CultureInfo.CurrentCulture);
        Count.Text = card.Count ?? string.Empty;
        Count.Visibility = card.Count == null ? Visibility.Collapsed : Visibility.Visible;
        DismissTop.Visibility = card.Kind == DockedOrbListenKind.Ask
            ? Visibility.Visible
            : Visibility.Collapsed;
        Actions.Visibility = card.ShowsActions && !ListeningOnly
            ? Visibility.Visible
            : Visibility.Collapsed;
        Question.Text = card.Question ?? string.Empty;
        Question.Visibility = card.Question == null ? Visibility.Collapsed : Visibility.Visible;
        Words.Text = card.Body;
        Words.Foreground = (Brush)Resources[
            card.Kind == DockedOrbListenKind.Answer ? "IslandInkBrush" : "IslandInkSoftBrush"];
        AutomationProperties.SetName(
            Tint,
            card.Question == null ? card.Body : $"{card.Tag}: {card.Question}. {card.Body}");
    }

    /// <summary>Folds the card away and raises `Hidden` if it was on screen.</summary>
    private void Fold()
    {
        _tick.Stop();
        // Cleared even when already hidden, so the next card always goes through Draw.
        _shown = null;
        if (!IsShown)
        {
            return;
        }

        IsHitTestVisible = false;
        Visibility = Visibility.Collapsed;
        Hidden?.Invoke();
    }

    /// <summary>Measures the card and reports its size when it changed or when forced.</summary>
    private void Measured(bool force)
    {
        // An unbounded measure makes DesiredSize the card's natural size, not one capped by
        // whatever space the host gives it.
        Measure(new global::Windows.Foundation.Size(double.PositiveInfinity, double.PositiveInfinity));
        var size = new IslandSize(DesiredSize.Width, DesiredSize.Height);
        if (size == _size && !force)
        {
            return;
        }

        _size = size;
        Showing?.Invoke(size);
    }

    /// <summary>Keeps the meter's fill in step with the bar's width.</summary>
    private void OnBarSized(object sender, SizeChangedEventArgs e)
    {
        if (_shown is { } card)
        {
            Run.Width = Math.Max(0, Bar.ActualWidth * card.Fraction);
        }
    }
}
