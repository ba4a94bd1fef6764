using System.ComponentModel;
using Cortex.App.Modes;
using Cortex.App.ViewModels;
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Controls;
using Microsoft.UI.Xaml.Input;

namespace Cortex.App.Island;

/// <summary>
/// The call inside the docked orb's card: its last exchange and what holds it, a box to type to the
/// assistant, and the switcher that picks the call's mode in place.
/// </summary>
public sealed class IslandCallView : UserControl
{
    readonly TextBlock _heard = new() { TextWrapping = TextWrapping.Wrap, Opacity = 0.72 };
    readonly TextBlock _words = new() { TextWrapping = TextWrapping.Wrap };
    readonly TextBox _typing = new() { AcceptsReturn = false, PlaceholderText = "Type to the assistant", Visibility = Visibility.Collapsed };
    readonly StackPanel _switcher = new() { Spacing = 4, Visibility = Visibility.Collapsed };
    readonly StackPanel _live = new() { Spacing = 8 };
    CallViewModel? _call;
    IslandWaiting? _waiting;

    public IslandCallView()
    {
        _live.Children.Add(_heard);
        _live.Children.Add(_words);
        _live.Children.Add(_typing);
        var root = new Grid();
        root.Children.Add(_live);
        root.Children.Add(_switcher);
        Content = root;
        _typing.TextChanged += (_, _) =>
        {
            if (_call is not null && _call.Draft != _typing.Text)
                _call.Draft = _typing.Text;
        };
        _typing.KeyDown += OnTypingKey;
    }

    /// <summary>A switcher page closed without a pick.</summary>
    public event Action? SwitchFinished;

    /// <summary>A mode was picked in the switcher.</summary>
    public event Action<CortexMode>? ModePicked;

    /// <summary>What holds the call for the person changed.</summary>
    public event Action? WaitingChanged;

    /// <summary>The call shown, or null.</summary>
    public CallViewModel? Call
    {
        get => _call;
        set
        {
            if (ReferenceEquals(_call, value)) return;
            if (_call is not null) _call.PropertyChanged -= OnCallChanged;
            _call = value;
            if (_call is not null) _call.PropertyChanged += OnCallChanged;
            Reflect();
        }
    }

    /// <summary>Whether the call offers to attach the app in front.</summary>
    public bool OffersAttach { get; set; }

    public IslandCallPage Page { get; private set; } = IslandCallPage.Live;

    /// <summary>The mode the call runs in, once picked here.</summary>
    public CortexMode? Mode { get; private set; }

    public bool CanInterrupt => _call?.CanInterrupt == true;

    public bool IsTyping => _call?.IsComposing == true;

    /// <summary>Typing with words not yet sent.</summary>
    public bool KeepsTypedDraft => IsTyping && !string.IsNullOrEmpty(_call?.Draft);

    public bool CanType => _call is { IsActive: true, TranslateModeOn: false };

    public bool CanChangeMode => Modes is not null;

    public IslandModeOff? ModeOff => _call is null ? null : IslandModeOff.For(_call);

    /// <summary>What holds the call for the person, or null.</summary>
    public IslandWaiting? Waiting => _waiting;

    public bool CanStopTask => RunningTask() is not null;

    public void Interrupt() => _call?.InterruptCommand.Execute(null);

    public void StopTask() => RunningTask()?.StopCommand.Execute(null);

    public void TurnOffMode()
    {
        if (_call is null) return;
        if (_call.DesktopModeOn) _call.TurnOffDesktopModeCommand.Execute(null);
        else if (_call.CodingModeShown) _call.TurnOffCodingModeCommand.Execute(null);
    }

    public void ToggleTyping() => _call?.ToggleComposeCommand.Execute(null);

    public void ShowSwitcher() => ShowPage(IslandCallPage.Switcher);

    /// <summary>Shows <paramref name="page"/>: a switcher lists the call's modes to pick from.</summary>
    public void ShowPage(IslandCallPage page)
    {
        Page = page;
        _switcher.Children.Clear();
        if (page != IslandCallPage.Live && Modes is { } modes)
        {
            foreach (var row in modes.Rows.Select(row => new ModePickerRow(row)))
            {
                var pick = new Button { Content = row.Name, IsEnabled = row.CanBePicked, HorizontalAlignment = HorizontalAlignment.Stretch };
                Microsoft.UI.Xaml.Automation.AutomationProperties.SetName(pick, row.AccessibleName);
                pick.Click += (_, _) =>
                {
                    modes.Choose(row.Mode);
                    Mode = row.Mode;
                    ShowPage(IslandCallPage.Live);
                    ModePicked?.Invoke(row.Mode);
                };
                _switcher.Children.Add(pick);
            }
        }
        _switcher.Visibility = page == IslandCallPage.Live ? Visibility.Collapsed : Visibility.Visible;
        _live.Visibility = page == IslandCallPage.Live ? Visibility.Visible : Visibility.Collapsed;
    }

    /// <summary>Escape: a switcher goes back to the call, typing stops; false when there was nothing to close.</summary>
    public bool Escape()
    {
        if (Page != IslandCallPage.Live)
        {
            ShowPage(IslandCallPage.Live);
            SwitchFinished?.Invoke();
            return true;
        }
        if (IsTyping)
        {
            _call!.DoneTypingCommand.Execute(null);
            return true;
        }
        return false;
    }

    /// <summary>Back to the live call, as the card folds.</summary>
    public void Reset()
    {
        if (Page != IslandCallPage.Live) ShowPage(IslandCallPage.Live);
    }

    /// <summary>Puts the keyboard focus on the first thing in the view.</summary>
    public void FocusStart()
    {
        if (_typing.Visibility == Visibility.Visible) _typing.Focus(FocusState.Programmatic);
        else Focus(FocusState.Programmatic);
    }

    /// <summary>The modes the call can switch to from the island, else from anywhere.</summary>
    ModesMenuSource? Modes => _call?.IslandModes ?? _call?.Modes;

    DesktopTaskLineViewModel? RunningTask() =>
        _call?.Transcript.Select(entry => entry.Payload).OfType<DesktopTaskLineViewModel>().LastOrDefault(task => task.ShowsStop);

    void OnTypingKey(object sender, KeyRoutedEventArgs e)
    {
        if (e.Key != global::Windows.System.VirtualKey.Enter || _call is null) return;
        e.Handled = true;
        if (_call.SendCommand.CanExecute(null)) _call.SendCommand.Execute(null);
    }

    void OnCallChanged(object? sender, PropertyChangedEventArgs e) => DispatcherQueue.TryEnqueue(Reflect);

    void Reflect()
    {
        var talk = _call is null ? null : IslandCallLines.Talk(_call.Transcript, _call.InterimUserText, _call.StreamingAgentText);
        var trouble = _call is null ? null : IslandCallLines.Trouble(_call);
        _heard.Text = talk?.Heard ?? "";
        _heard.Visibility = string.IsNullOrEmpty(_heard.Text) ? Visibility.Collapsed : Visibility.Visible;
        _words.Text = trouble?.Spoken ?? talk?.Words ?? "";
        _typing.Visibility = IsTyping ? Visibility.Visible : Visibility.Collapsed;
        if (_call is not null && _typing.Text != _call.Draft) _typing.Text = _call.Draft;
        var waiting = _call is null ? null : IslandWaitingCards.Of(_call);
        if (waiting != _waiting)
        {
            _waiting = waiting;
            WaitingChanged?.Invoke();
        }
    }
}
