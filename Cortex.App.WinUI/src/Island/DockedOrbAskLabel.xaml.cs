using MediaBrush = Microsoft.UI.Xaml.Media.Brush;
using MediaImaging = Microsoft.UI.Xaml.Media.Imaging;
using MicrosoftUI = Microsoft.UI;
using Shapes = Microsoft.UI.Xaml.Shapes;
using WinUI = Microsoft.UI.Xaml;

namespace Cortex.App.Island;

/// <summary>
/// A small pill beside a docked orb that offers to ask the assistant out loud. A toggle shows it for a few
/// seconds, and only while it is allowed and the meeting can ask aloud. It reports its size when it appears,
/// so the host can make room for it, and reports again when it goes.
/// </summary>
public sealed partial class DockedOrbAskLabel : WinUI::Controls.UserControl
{
    /// <summary>The pill's own gap from the orb's edge; the parent grid's side-by-side spacing is for cards.</summary>
    public const double Gap = 8;

    private static readonly TimeSpan RevealFor = TimeSpan.FromSeconds(6);

    private IslandMeetingViewModel? _meeting;
    private IslandSize _size;
    private bool _allowed;
    private bool _queued;
    private bool _revealed;
    private Microsoft.UI.Dispatching.DispatcherQueueTimer? _hide;

    public DockedOrbAskLabel()
    {
        InitializeComponent();
        Ask.Content = "Ask out loud".ToUpper(System.Globalization.CultureInfo.CurrentCulture);
        WinUI::Automation.AutomationProperties.SetName(Ask, "Ask out loud");
        WinUI::Controls.ToolTipService.SetToolTip(
            Ask, "The assistant listens for 8 seconds, then answers as text. Others on a live call hear you");
    }

    private void OnAsk(object sender, WinUI::RoutedEventArgs e) => _meeting?.AskOutLoud();

    public event Action<IslandSize>? Showing;

    public event Action? Hidden;

    public bool IsShown => Visibility == WinUI::Visibility.Visible;

    public IslandMeetingViewModel? Meeting
    {
        get => _meeting;
        set
        {
            // The same meeting again must not subscribe the handler a second time.
            if (ReferenceEquals(_meeting, value))
            {
                return;
            }
            if (_meeting is not null)
            {
                _meeting.PropertyChanged -= OnMeetingChanged;
            }
            _meeting = value;
            if (value is not null)
            {
                value.PropertyChanged += OnMeetingChanged;
            }
            Queue();
        }
    }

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
            // Withdrawing permission drops any reveal and stops its timer before Reflect collapses
            // the pill.
            if (!value)
            {
                Hide();
            }
            Reflect();
        }
    }

    /// <summary>True while the pill may be shown: it is allowed and the meeting can ask aloud.</summary>
    public bool CanReveal => _allowed && _meeting?.CanAskAloud == true;

    /// <summary>Reveals the pill for a few seconds, or hides a shown one. Refused when the assistant cannot speak.</summary>
    public void Toggle()
    {
        if (_revealed)
        {
            Hide();
        }
        else if (CanReveal)
        {
            _revealed = true;
            _hide ??= DispatcherQueue.CreateTimer();
            _hide.Interval = RevealFor;
            _hide.IsRepeating = false;
            // Detach before attach, so repeated reveals reuse the one timer with a single handler.
            _hide.Tick -= OnHideTick;
            _hide.Tick += OnHideTick;
            _hide.Start();
        }
        Reflect();
    }

    private void OnHideTick(Microsoft.UI.Dispatching.DispatcherQueueTimer sender, object args)
    {
        Hide();
        Reflect();
    }

    private void Hide()
    {
        _revealed = false;
        _hide?.Stop();
    }

    /// <summary>Where the pill goes: <see cref="Gap"/> past the right edge of the orb centred on
    /// <paramref name="rest"/>, and vertically centred on it.</summary>
    public IslandRect PlaceBesideOrb(IslandPoint rest, double orbSize, IslandSize size)
    {
        // For rest (100, 50), orbSize 40 and a 120×32 pill, X = 100 + 20 + 8 = 128 and Y = 50 − 16
        // = 34.
        return new(rest.X + orbSize / 2 + Gap, rest.Y - size.Height / 2, size.Width, size.Height);
    }

    private void OnMeetingChanged(object? sender, System.ComponentModel.PropertyChangedEventArgs e) => Queue();

    private void Queue()
    {
        // Coalesces a burst of meeting changes into one Reflect at low priority; while not allowed
        // nothing is queued, and the Allowed setter reflects on its own.
        if (!_allowed || _queued)
        {
            return;
        }
        _queued = true;
        DispatcherQueue.TryEnqueue(Microsoft.UI.Dispatching.DispatcherQueuePriority.Low, () =>
        {
            // Cleared before Reflect, so a change raised during it queues a fresh pass.
            _queued = false;
            Reflect();
        });
    }

    private void Reflect()
    {
        if (_revealed && !CanReveal)
        {
            // The assistant can no longer speak: drop the reveal and stop its timer.
            Hide();
        }
        if (_revealed && CanReveal)
        {
            // Already visible: returning here keeps Showing from firing again for the same reveal.
            if (IsShown)
            {
                return;
            }
            Visibility = WinUI::Visibility.Visible;
            IsHitTestVisible = true;
            // Measured with no constraint to get the pill's natural size, which Showing hands the
            // host to make room.
            Measure(new(double.PositiveInfinity, double.PositiveInfinity));
            _size = new(DesiredSize.Width, DesiredSize.Height);
            Showing?.Invoke(_size);
        }
        else if (IsShown)
        {
            IsHitTestVisible = false;
            Visibility = WinUI::Visibility.Collapsed;
            Hidden?.Invoke();
        }
    }
}
