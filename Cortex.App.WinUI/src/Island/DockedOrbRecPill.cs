using System.ComponentModel;
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Automation;
using Microsoft.UI.Xaml.Controls;
using Microsoft.UI.Xaml.Media;

namespace Cortex.App.Island;

/// <summary>
/// The recording capsule around the docked orb while a meeting records: its clock, and a stop button. A tap
/// on the clock opens the meeting.
/// </summary>
public sealed class DockedOrbRecPill : UserControl
{
    readonly TextBlock _clock = new() { VerticalAlignment = VerticalAlignment.Center };
    readonly Button _stop = new() { Content = "\uE71A", FontFamily = new FontFamily("Segoe Fluent Icons") };
    readonly Microsoft.UI.Dispatching.DispatcherQueueTimer _tick;
    IslandMeetingViewModel? _meeting;
    bool _allowed;
    IslandSize _size;

    public DockedOrbRecPill()
    {
        Visibility = Visibility.Collapsed;
        AutomationProperties.SetName(_stop, "Stop recording");
        ToolTipService.SetToolTip(_stop, "Stop recording");
        _stop.Click += (_, _) => WingPressed?.Invoke(IslandWingButton.StopMeeting);
        var clock = new Border { Child = _clock, Padding = new Thickness(12, 0, 4, 0), Background = new SolidColorBrush(Microsoft.UI.Colors.Transparent) };
        clock.Tapped += (_, e) =>
        {
            e.Handled = true;
            OpenRequested?.Invoke();
        };
        var row = new StackPanel { Orientation = Orientation.Horizontal, Spacing = 4 };
        row.Children.Add(clock);
        row.Children.Add(_stop);
        Content = new Border
        {
            Child = row,
            Height = 44,
            CornerRadius = new CornerRadius(22),
            Padding = new Thickness(4),
            Background = new SolidColorBrush(global::Windows.UI.Color.FromArgb(0xF2, 0x20, 0x20, 0x20)),
        };
        _clock.Foreground = new SolidColorBrush(Microsoft.UI.Colors.White);
        _tick = DispatcherQueue.CreateTimer();
        _tick.Interval = TimeSpan.FromSeconds(1);
        _tick.Tick += (_, _) => Reflect();
        Unloaded += (_, _) => _tick.Stop();
    }

    /// <summary>A button on the capsule was pressed.</summary>
    public event Action<IslandWingButton>? WingPressed;

    /// <summary>The meeting was asked for.</summary>
    public event Action? OpenRequested;

    /// <summary>Raised with the capsule's size when it arrives or its size changes.</summary>
    public event Action<IslandSize>? Showing;

    /// <summary>Raised after the capsule goes away.</summary>
    public event Action? Hidden;

    public bool IsShown => Visibility == Visibility.Visible;

    /// <summary>The meeting it records for.</summary>
    public IslandMeetingViewModel? Meeting
    {
        get => _meeting;
        set
        {
            if (ReferenceEquals(_meeting, value)) return;
            if (_meeting is not null) _meeting.PropertyChanged -= OnMeetingChanged;
            _meeting = value;
            if (_meeting is not null) _meeting.PropertyChanged += OnMeetingChanged;
            Reflect();
        }
    }

    /// <summary>Whether the capsule may show; it shows while allowed and its meeting records.</summary>
    public bool Allowed
    {
        get => _allowed;
        set
        {
            if (_allowed == value) return;
            _allowed = value;
            Reflect();
        }
    }

    /// <summary>The capsule's rect, centred on the orb at <paramref name="rest"/> so it rings it round.</summary>
    public IslandRect PlaceRound(IslandPoint rest, IslandSize size) =>
        new(rest.X - size.Width / 2, rest.Y - size.Height / 2, size.Width, size.Height);

    void OnMeetingChanged(object? sender, PropertyChangedEventArgs e) => DispatcherQueue.TryEnqueue(Reflect);

    void Reflect()
    {
        bool shows = _allowed && _meeting?.Recording is { Finishing: false };
        if (!shows)
        {
            _tick.Stop();
            if (!IsShown) return;
            Visibility = Visibility.Collapsed;
            Hidden?.Invoke();
            return;
        }
        _clock.Text = _meeting!.Clock(DateTimeOffset.UtcNow);
        AutomationProperties.SetName(_clock, "Recording " + _clock.Text);
        _tick.Start();
        bool arriving = !IsShown;
        Visibility = Visibility.Visible;
        Measure(new global::Windows.Foundation.Size(double.PositiveInfinity, double.PositiveInfinity));
        var size = new IslandSize(DesiredSize.Width, DesiredSize.Height);
        if (!arriving && size == _size) return;
        _size = size;
        Showing?.Invoke(size);
    }
}
