using Cortex.App.Call;
using Cortex.App.Modes;
using Cortex.App.Shared;
using Cortex.App.WinUI;
using Microsoft.UI.Windowing;
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Automation;
using Microsoft.UI.Xaml.Controls;
using Microsoft.UI.Xaml.Controls.Primitives;
using Microsoft.UI.Xaml.Media;
using Microsoft.UI.Xaml.Shapes;

namespace Cortex.App.Island;

/// <summary>
/// The plain island: a small topmost window centred above the taskbar (or at the top edge) holding the orb,
/// which opens into the docked orb's card or mode arc, with its hover pill, done line and menu. The window is
/// cut to what it shows, so only that takes the mouse.
/// </summary>
public sealed class IslandWindow : Window, IIslandWindow
{
    /// <summary>The window's size and the orb's, in DIPs.</summary>
    const double RoomWidth = 520;
    const double RoomHeight = 480;
    const double OrbSize = 44;
    const double Gap = 8;

    readonly IIslandSettings _settings;
    readonly FloatingWindow _floating;
    readonly Grid _root = new() { Background = new SolidColorBrush(Microsoft.UI.Colors.Transparent) };
    readonly Canvas _stage = new();
    readonly Button _orb;
    readonly DockedOrbCard _card = new();
    readonly DockedOrbModeArcView _arc = new();
    readonly DockedOrbHoverPill _pill = new();
    readonly DockedOrbDoneLine _line = new();
    readonly MenuFlyout _menu = WpfMenu.Create();
    IslandPanelContent _content = IslandPanelContent.Call;
    IslandState _state = IslandState.Idle;
    IslandPhase _phase = IslandPhase.Folded;
    IslandRect? _cardRect;
    IslandRect? _pillRect;
    IslandRect? _lineRect;
    bool _showing;
    bool _closed;
    bool _meetingHeld;
    bool _cardAfterArc;
    bool _pickedOpens;
    long _pickedAt;

    public event EventHandler<IslandClickedEventArgs>? Clicked;
    public event EventHandler? Shrunk;
    public event EventHandler? ModeTabClicked { add { } remove { } }
    public event EventHandler? StopDictationClicked { add { } remove { } }
    public event Action<IslandMenuItemKind>? MenuChosen;
    public event Action<CortexMode>? ModeChosen;
    public event Action<IslandWingButton>? WingPressed;

    public IslandWindow(IIslandSettings settings)
    {
        _settings = settings;
        _floating = new FloatingWindow(this, chromeless: true);
        if (AppWindow.Presenter is OverlappedPresenter presenter)
            presenter.IsAlwaysOnTop = true;
        _orb = new Button
        {
            Width = OrbSize,
            Height = OrbSize,
            Padding = new Thickness(0),
            CornerRadius = new CornerRadius(OrbSize / 2),
            Content = new Ellipse
            {
                Width = OrbSize - 12,
                Height = OrbSize - 12,
                Fill = DockedOrbCardInk.Brush(DockedOrbCardInk.TextPrimary),
            },
        };
        AutomationProperties.SetName(_orb, "Cortex");
        _orb.Click += (_, _) => OnOrbClicked();
        _orb.PointerEntered += (_, _) => _pill.PointerOverOrb = true;
        _orb.PointerExited += (_, _) => _pill.PointerOverOrb = false;
        _orb.RightTapped += (_, e) =>
        {
            e.Handled = true;
            ShowMenu(_orb);
        };
        // Drawn in the order added: the arc lowest, the orb on top.
        foreach (UIElement piece in new UIElement[] { _arc, _card, _pill, _line, _orb })
            _stage.Children.Add(piece);
        Canvas.SetLeft(_orb, OrbCenter.X - OrbSize / 2);
        Canvas.SetTop(_orb, OrbCenter.Y - OrbSize / 2);
        _root.Children.Add(_stage);
        Content = _root;
        InitCard();
        InitArc();
        InitBeside();
        _menu.Opening += (_, _) => FillMenu();
        Closed += (_, _) => _closed = true;
    }

    /// <summary>Asked each time the menu opens, for what it lists.</summary>
    public Func<IslandMenuState?>? MenuState { get; set; }

    /// <summary>Offers "Shrink to the orb" in the menu even while the panel is folded.</summary>
    public bool MenuShowsShrink { get; set; }

    public IslandState State => _state;
    public bool IsVisible => _showing;
    public bool IsPanelOpen => _phase is IslandPhase.Opening or IslandPhase.Open;
    public IslandPhase Phase => _phase;
    public IslandPanelContent PanelContent => _content;
    public bool IsFullCall => _card.IsFullCall;
    public bool PillOut => true;
    public bool PickedCallOpens => _pickedOpens && System.Diagnostics.Stopwatch.GetElapsedTime(_pickedAt) < TimeSpan.FromSeconds(2);
    public nint Hwnd => _floating.Hwnd;
    public FrameworkElement RootElement => _root;

    /// <summary>The call screen's content, shown by the card.</summary>
    public object? CallContent
    {
        get => _card.CallContent;
        set
        {
            _card.CallContent = value;
            _card.CallView.Call = (value as CallView)?.ViewModel;
        }
    }

    /// <summary>The Modes picker the arc lists.</summary>
    public ModesPickerViewModel? ModesPicker
    {
        get => _arc.Picker;
        set => _arc.Picker = value;
    }

    /// <summary>The meeting the card's transcript shows.</summary>
    public IslandMeetingViewModel? Meeting
    {
        get => _card.MeetingView.Meeting;
        set => _card.MeetingView.Meeting = value;
    }

    IslandPoint OrbCenter => new(RoomWidth / 2,
        _settings.AtTopEdge ? Gap + OrbSize / 2 : RoomHeight - Gap - OrbSize / 2);

    TaskbarEdge Edge => _settings.AtTopEdge ? TaskbarEdge.Top : TaskbarEdge.Bottom;

    IslandRect Room => new(0, 0, RoomWidth, RoomHeight);

    bool CardUp => IsPanelOpen && !_arc.IsOpen;

    bool HeldOpen => _meetingHeld && CardUp && _content == IslandPanelContent.Meeting;

    public void Show()
    {
        if (_showing || _closed)
            return;
        Place();
        _showing = true;
        _floating.ShowNoActivate();
        ReassertTopmost();
        ApplyRegion();
    }

    public void Hide()
    {
        if (!_showing)
            return;
        _showing = false;
        _arc.Close();
        _card.Fold(reduceMotion: true);
        _cardRect = null;
        SetPhase(IslandPhase.Folded);
        _floating.Hide();
    }

    void IIslandWindow.Close()
    {
        if (_closed)
            return;
        _closed = true;
        base.Close();
    }

    /// <summary>Closes the window for good.</summary>
    public new void Close() => ((IIslandWindow)this).Close();

    void IIslandWindow.Activate()
    {
        if (!_showing)
            return;
        _floating.SetNoActivate(false);
        base.Activate();
    }

    public void ReassertTopmost() => IslandNative.RaiseTopmost(_floating.Hwnd);

    public void HoldMeetingOpen(bool hold)
    {
        _meetingHeld = hold;
        _card.HoldsMeeting = hold;
    }

    public void SetState(IslandState state)
    {
        _state = state;
        _card.SetState(state);
        _pill.SetState(state);
        _pill.Allowed = state.InCall && !IsPanelOpen;
    }

    /// <summary>Sets what the panel holds; an open card switches at once. The Modes picker is the arc's.</summary>
    public void ShowPanel(IslandPanelContent content)
    {
        _content = content;
        if (content != IslandPanelContent.Modes && CardUp)
            _card.Show(content, full: content == IslandPanelContent.Call && _card.IsFullCall);
    }

    public void Morph(bool toPanel)
    {
        if (toPanel)
        {
            ReassertTopmost();
            Open();
        }
        else
            Fold();
    }

    public void OpenForCortex() => Open();

    public void RevealIslandCall()
    {
        ShowPanel(IslandPanelContent.Call);
        Open();
    }

    public void RevealCallScreen()
    {
        _content = IslandPanelContent.Call;
        if (CardUp)
            _card.SetFull(true);
        else
        {
            Open();
            _card.SetFull(true);
        }
    }

    public void RevealCard(bool keepCallScreen)
    {
        var full = keepCallScreen && _card.IsFullCall;
        ShowPanel(IslandPanelContent.Call);
        Open();
        if (full)
            _card.SetFull(true);
    }

    /// <summary>Shows a done line beside the orb, sweeping a compact call card away for it when asked.</summary>
    public void ShowDoneLine(IslandDoneLine line, bool sweep)
    {
        if (!_showing)
            return;
        if (sweep && CardUp && _content == IslandPanelContent.Call && !_card.IsFullCall)
            Fold();
        _line.Show(DockedOrbDoneLineContent.From(line));
    }

    public void ShowTaskDone(string summary, bool succeeded)
    {
        if (_showing && DockedOrbDoneLineContent.TaskDone(succeeded) is { } line)
            _line.Show(line);
    }

    public void DropPill(Action landed) => landed();

    /// <summary>Holds the hover pill out, as if the pointer rested on the orb.</summary>
    public void HoldHover()
    {
        _pill.Allowed = true;
        _pill.PointerOverOrb = true;
    }

    /// <summary>Holds the call's mode switcher open.</summary>
    public void HoldSwitcher() => _card.CallView.ShowSwitcher();

    /// <summary>Opens the orb's menu and returns what it draws, or null when it did not open.</summary>
    public async Task<FrameworkElement?> OpenMenuAsync()
    {
        var opened = new TaskCompletionSource();
        void OnOpened(object? sender, object e) => opened.TrySetResult();
        _menu.Opened += OnOpened;
        try
        {
            ShowMenu(_orb);
            await Task.WhenAny(opened.Task, Task.Delay(TimeSpan.FromSeconds(2)));
        }
        finally
        {
            _menu.Opened -= OnOpened;
        }
        if (!opened.Task.IsCompleted || _root.XamlRoot is null)
            return null;
        return VisualTreeHelper.GetOpenPopupsForXamlRoot(_root.XamlRoot)
            .Select(popup => popup.Child as FrameworkElement)
            .FirstOrDefault(child => child is not null);
    }

    public void CloseMenu() => _menu.Hide();

    // ---------- the orb, the card and the arc ----------

    void OnOrbClicked()
    {
        if (HeldOpen)
            return;
        if (_arc.IsOpen || CardUp)
        {
            Fold();
            return;
        }
        if (_phase != IslandPhase.Folded)
            return;
        var args = new IslandClickedEventArgs { CallDocked = _state.InCall };
        Clicked?.Invoke(this, args);
        if (args.OpenPanel)
            Open();
    }

    void InitCard()
    {
        _card.Visibility = Visibility.Collapsed;
        _card.BoundsWidth = RoomWidth;
        _card.BoundsHeight = RoomHeight;
        _card.Risen += () =>
        {
            if (_phase == IslandPhase.Opening)
                SetPhase(IslandPhase.Open);
        };
        _card.Sunk += () =>
        {
            _cardRect = null;
            ApplyRegion();
            if (_phase == IslandPhase.Folding)
                Settled();
        };
        _card.WingPressed += button => WingPressed?.Invoke(button);
        _card.MoreRequested += anchor => ShowMenu(anchor);
        _card.FoldRequested += () =>
        {
            if (!HeldOpen)
                Fold();
        };
    }

    void InitArc()
    {
        // The arc starts the picked mode through its picker and closes itself; its Folded settles the phase.
        _arc.Picked += (mode, _) =>
        {
            _pickedOpens = mode is CortexMode.Voice or CortexMode.Chat or CortexMode.Desktop;
            _pickedAt = System.Diagnostics.Stopwatch.GetTimestamp();
            SetPhase(IslandPhase.Folding);
        };
        _arc.DismissRequested += Fold;
        _arc.Folded += () =>
        {
            ApplyRegion();
            if (_phase == IslandPhase.Folding)
                Settled();
        };
    }

    void InitBeside()
    {
        _pill.WingPressed += button => WingPressed?.Invoke(button);
        // The pill opens the panel as the orb's click does, and only when fully folded.
        _pill.OpenRequested += () =>
        {
            if (_phase == IslandPhase.Folded)
                OnOrbClicked();
        };
        // The pill sits right of the orb, the done line left of it, both centred on it.
        _pill.Showing += size =>
        {
            _pillRect = new IslandRect(OrbCenter.X + OrbSize / 2 + Gap, OrbCenter.Y - size.Height / 2, size.Width, size.Height);
            Canvas.SetLeft(_pill, _pillRect.Value.X);
            Canvas.SetTop(_pill, _pillRect.Value.Y);
            ApplyRegion();
        };
        _pill.Hidden += () =>
        {
            _pillRect = null;
            ApplyRegion();
        };
        _line.Showing += size =>
        {
            _lineRect = new IslandRect(OrbCenter.X - OrbSize / 2 - Gap - size.Width, OrbCenter.Y - size.Height / 2, size.Width, size.Height);
            Canvas.SetLeft(_line, _lineRect.Value.X);
            Canvas.SetTop(_line, _lineRect.Value.Y);
            ApplyRegion();
        };
        _line.Hidden += () =>
        {
            _lineRect = null;
            ApplyRegion();
        };
    }

    void Open()
    {
        if (!_showing)
            return;
        if (_content == IslandPanelContent.Modes)
        {
            if (CardUp || _arc.IsOpen)
                return;
            Canvas.SetLeft(_arc, OrbCenter.X);
            Canvas.SetTop(_arc, OrbCenter.Y);
            _arc.Open(OrbCenter, Room.Inset(Gap, Gap), Edge, reduceMotion: false);
            if (_arc.IsOpen)
                SetPhase(IslandPhase.Open);
            ApplyRegion();
            return;
        }
        if (_arc.IsOpen)
        {
            // The card opens once the arc has folded.
            _cardAfterArc = true;
            SetPhase(IslandPhase.Folding);
            _arc.Close();
            return;
        }
        if (_card.IsOpen)
            return;
        _pickedOpens = false;
        _card.Show(_content);
        SetPhase(IslandPhase.Opening);
        _card.Open(PlaceCard, reduceMotion: false);
    }

    DockedOrbLayout PlaceCard(IslandSize size)
    {
        var layout = new DockedOrbLayout(OrbCenter, OrbSize, size, Room, _card.Tuning, Edge);
        Canvas.SetLeft(_card, layout.Panel.X);
        Canvas.SetTop(_card, layout.Panel.Y);
        _cardRect = layout.Panel;
        ApplyRegion();
        return layout;
    }

    void Fold()
    {
        _cardAfterArc = false;
        if (_arc.IsOpen)
        {
            SetPhase(IslandPhase.Folding);
            _arc.Close();
        }
        else if (CardUp || _phase == IslandPhase.Opening)
        {
            SetPhase(IslandPhase.Folding);
            if (_card.IsOpen)
                _card.Fold(reduceMotion: false);
            else
                Settled();
        }
    }

    void Settled()
    {
        SetPhase(IslandPhase.Folded);
        Shrunk?.Invoke(this, EventArgs.Empty);
        if (!_cardAfterArc)
            return;
        _cardAfterArc = false;
        if (_content != IslandPanelContent.Modes)
            Open();
    }

    void SetPhase(IslandPhase phase)
    {
        _phase = phase;
        _pill.Allowed = _state.InCall && phase == IslandPhase.Folded;
    }

    // ---------- the window ----------

    /// <summary>Centres the window on the primary display's work area, against its top or bottom edge.</summary>
    void Place()
    {
        var work = DisplayArea.Primary.WorkArea;
        double scale = Win32Dpi.Scale(this);
        int width = (int)Math.Ceiling(RoomWidth * scale);
        int height = (int)Math.Ceiling(RoomHeight * scale);
        int x = work.X + (work.Width - width) / 2;
        int y = _settings.AtTopEdge ? work.Y : work.Y + work.Height - height;
        AppWindow.MoveAndResize(new global::Windows.Graphics.RectInt32(x, y, width, height));
    }

    /// <summary>Cuts the window to the orb and whatever is out beside it.</summary>
    void ApplyRegion()
    {
        if (!_showing)
            return;
        double scale = Win32Dpi.Scale(this);
        var shapes = new List<RegionShape>
        {
            RegionShape.From(OrbCenter.X - OrbSize / 2, OrbCenter.Y - OrbSize / 2, OrbSize, OrbSize, scale, 0, ellipse: true),
        };
        if (_arc.IsOpen)
            shapes.Add(RegionShape.From(0, 0, RoomWidth, RoomHeight, scale, 0, ellipse: false));
        foreach (var rect in new[] { _cardRect, _pillRect, _lineRect })
            if (rect is { } r)
                shapes.Add(RegionShape.From(r.X, r.Y, r.Width, r.Height, scale, 12, ellipse: false));
        _floating.SetRegion(shapes);
    }

    // ---------- the menu ----------

    void ShowMenu(FrameworkElement target) => _menu.ShowAt(target, new FlyoutShowOptions
    {
        ShowMode = _floating.NoActivate ? FlyoutShowMode.Transient : FlyoutShowMode.Standard,
    });

    void FillMenu()
    {
        _menu.Items.Clear();
        var state = (MenuState?.Invoke() ?? IslandMenuState.Unbound) with { };
        state.Call = CallMenu();
        var items = IslandMenu.Items(IsPanelOpen || MenuShowsShrink, state);
        string? widest = items.Select(item => item.Gesture).Where(gesture => gesture is not null).MaxBy(gesture => gesture!.Length);
        foreach (var item in items)
        {
            if (item.Kind == IslandMenuItemKind.Separator)
            {
                _menu.Items.Add(WpfMenu.Separator());
                continue;
            }
            if (item.Children is { } children)
            {
                var sub = new MenuFlyoutSubItem { Text = item.Title };
                foreach (var child in children)
                    sub.Items.Add(SubItem(child));
                _menu.Items.Add(sub);
                continue;
            }
            MenuFlyoutItem entry = item.IsToggle ? WpfMenu.Toggle(item.Title, widest) : WpfMenu.Item(item.Title, item.Gesture, widest);
            if (entry is ToggleMenuFlyoutItem toggle)
                toggle.IsChecked = item.IsChecked;
            entry.IsEnabled = item.IsEnabled;
            if (item.Hint is { } hint)
                ToolTipService.SetToolTip(entry, hint);
            var kind = item.Kind;
            entry.Click += (_, _) => Choose(kind);
            _menu.Items.Add(entry);
        }
    }

    MenuFlyoutItem SubItem(IslandMenuItem child)
    {
        // A pin row saves its display (null follows the window in front) in the island's settings.
        if (child.Kind is IslandMenuItemKind.PinTo or IslandMenuItemKind.PinFollowPointer or IslandMenuItemKind.PinFrontWindow)
        {
            var toggle = WpfMenu.Toggle(child.Title, null);
            toggle.IsChecked = child.IsChecked;
            var display = child.Kind == IslandMenuItemKind.PinTo ? child.DisplayId : null;
            toggle.Click += (_, _) => _settings.PinnedDisplayId = display;
            return toggle;
        }
        var item = WpfMenu.Item(child.Title, child.Hint, null);
        item.IsEnabled = child.IsEnabled;
        AutomationProperties.SetName(item, child.AccessibleName);
        var mode = child.Mode;
        var kind = child.Kind;
        item.Click += (_, _) =>
        {
            if (mode is { } picked)
                ModeChosen?.Invoke(picked);
            else
                Choose(kind);
        };
        return item;
    }

    IslandCallMenu? CallMenu()
    {
        var view = _card.CallView;
        if (!CardUp || _content != IslandPanelContent.Call || view.Call is not { IsActive: true } call)
            return null;
        return new IslandCallMenu(view.CanInterrupt, view.IsTyping, call.TranslateModeOn, view.CanType,
                                  view.CanChangeMode, view.ModeOff?.Name, view.ModeOff?.TurningOff ?? false,
                                  call.OffersDevices, view.CanStopTask, false);
    }

    void Choose(IslandMenuItemKind kind)
    {
        var view = _card.CallView;
        switch (kind)
        {
            case IslandMenuItemKind.Fold:
                if (!HeldOpen)
                    Fold();
                return;
            case IslandMenuItemKind.Interrupt:
                view.Interrupt();
                return;
            case IslandMenuItemKind.StopTask:
                view.StopTask();
                return;
            case IslandMenuItemKind.ModeOff:
                view.TurnOffMode();
                return;
            case IslandMenuItemKind.Typing:
                view.ToggleTyping();
                return;
            case IslandMenuItemKind.Switcher:
                view.ShowSwitcher();
                return;
            case IslandMenuItemKind.CallScreen:
                _card.SetFull(true);
                return;
            case IslandMenuItemKind.ResetPosition:
                // The window puts itself back, centred against the primary display's edge.
                Place();
                return;
            case IslandMenuItemKind.Devices:
                if (view.Call?.Devices is { } devices)
                    AudioDeviceFlyout.ShowAtAsync(_card.MoreButton, devices, () => { });
                return;
            case IslandMenuItemKind.Modes:
            case IslandMenuItemKind.Displays:
            case IslandMenuItemKind.Separator:
            case IslandMenuItemKind.Look:
                return;
        }
        MenuChosen?.Invoke(kind);
    }
}
