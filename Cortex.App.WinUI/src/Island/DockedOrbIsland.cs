/*
 * Drives a docked orb window that can unfold either a mode arc or a card, with pills, a done line,
 * a badge and an ask label laid out beside the orb. One phase field (Folded, Opening, Open,
 * Folding) is shared by the arc and the card: opening either one sets it forward, and Settled
 * returns it to Folded after their fold animations report back. Each change of layout records a
 * rectangle, and ApplyInteractive sends all of them to the window as the regions that take clicks
 * or let them through. While the panel is up, the keyboard is taken from the foreground app and
 * handed back on folding. A repeating timer polls the foreground, full-screen state and the
 * cursor.
 */
using Cortex.App.Call;
using Cortex.App.Composition;
using Cortex.App.Modes;
using Cortex.App.Modes.Tour;
using Cortex.App.Shared;
using Cortex.App.Theme;
using Cortex.App.ViewModels;
using Cortex.Core.Appearance.Orb;
using Cortex.Core.Desktop.ScreenText;
using Cortex.Core.Voice;
using System.ComponentModel;
using System.Diagnostics;
using Microsoft.UI.Dispatching;
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Automation;
using Microsoft.UI.Xaml.Controls;
using Microsoft.UI.Xaml.Controls.Primitives;
using Microsoft.UI.Xaml.Input;

namespace Cortex.App.Island;

public sealed partial class DockedOrbIsland : IIslandWindow
{
  /// <summary>
  /// Added to the accessible value whenever a work ring shows.
  /// </summary>
  const string WorkingOnATask = ". Working on a task";
  const string StopHandsFree  = "Stop hands-free dictation";
  /// <summary>
  /// The listen pill is placed above the rec capsule using this height and this gap.
  /// </summary>
  const double RecCapsuleHeight = 44;
  const double RecGap = 8;

  /// <summary>
  /// PickedCallOpens stays true for this long after a Voice, Chat or Desktop pick.
  /// </summary>
  static readonly TimeSpan PickedOpensFor = TimeSpan.FromSeconds(2);
  /// <summary>
  /// Watch switches the timer between this resting cadence and the faster one while the panel is
  /// opening or open.
  /// </summary>
  static readonly TimeSpan RestingWatch   = TimeSpan.FromMilliseconds(250);
  static readonly TimeSpan OpenWatch      = TimeSpan.FromMilliseconds(50);
  /// <summary>
  /// How long the cursor must rest on the orb or the card before an unarmed card takes clicks.
  /// </summary>
  static readonly TimeSpan ArmAfter       = TimeSpan.FromSeconds(0.3);
  /// <summary>
  /// After the badge hides, its rectangle stays interactive for this long, while it fades out.
  /// </summary>
  static readonly TimeSpan BadgeFade      = TimeSpan.FromSeconds(0.25);

  readonly DockedOrbWindow _orb = new();
  readonly DockedOrbCard   _card = new();
  readonly DockedOrbModeArcView _arc = new();
  readonly DockedOrbHoverPill   _pill = new();
  readonly DockedOrbRecPill     _rec = new();
  readonly DockedOrbListenPill  _listen = new();
  readonly DockedOrbAskLabel    _askLabel = new();
  readonly DockedOrbDoneLine    _line = new();
  readonly DockedOrbBadge       _badge = new();
  readonly OrbPin      _pin;
  readonly DispatcherQueue _queue;
  readonly IslandSwitchReturn _switchReturn = new();
  /// <summary>
  /// One-shot callbacks scheduled on the orb window's queue; Later uses them, and OnClosed stops
  /// them all.
  /// </summary>
  readonly DockedOrbOneShots _later;
  IslandPanelContent   _content = IslandPanelContent.Call;
  IslandState          _state   = IslandState.Idle;
  IslandPhase          _phase   = IslandPhase.Folded;
  bool _wantsFullCall;
  bool _arcFolding;
  IslandPoint _arcAt;
  bool _cardAfterArc;
  /// <summary>
  /// Incremented on each card open and fold, so a delayed open whose serial no longer matches does
  /// nothing.
  /// </summary>
  int  _cardSerial;
  bool _pickedOpens;
  bool _pickedDesktop;
  /// <summary>
  /// Stopwatch timestamp of the last arc pick, read by PickedCallOpens.
  /// </summary>
  long _pickedAt;
  bool _closed;
  bool _meetingHeld;
  /// <summary>
  /// A zero-size, focusable element that receives focus when the card has no field of its own to
  /// take the keys.
  /// </summary>
  readonly ContentControl _sink = new()
  {
    IsTabStop = true,
    TabIndex = -1,
    Width = 0,
    Height = 0,
    UseSystemFocusVisuals = false,
  };   // see InitKeyboard
  DispatcherQueueTimer? _watch;    // see Watch
  IslandFullScreen _fullScreen;    // see FollowFullScreen
  nint _coveredBy;  /* the window above the orb we last reported */
  bool _openedByCortex;
  readonly DockedOrbKeyboardReturn _keyboardReturn = new();
  nint _handedBackTo;                       // hand-back lands before activation confirms
  /// <summary>
  /// The card starts out armed; OpenCard sets it again on each open.
  /// </summary>
  bool _cardArmed = true;
  IslandRect? _cardRect;
  CallViewModel? _keyboardCall;
  long? _dwellSince;                        // Stopwatch timestamp, cursor inside the dwell area
  IslandRect? _pillRect;
  IslandSize  _pillSize;
  IslandRect? _recRect;
  IslandSize  _recSize;
  IslandRect? _listenRect;
  IslandSize  _listenSize;
  IslandRect? _askLabelRect;
  IslandMeetingViewModel? _listening;
  bool _rings;
  IslandRect? _lineRect;
  IslandSize  _lineSize;
  IslandRect? _badgeRect;
  /// <summary>
  /// The rest center that the pieces were last placed against; OnRestCenterChanged moves them by
  /// the difference from it.
  /// </summary>
  IslandPoint _laidAgainst;
  DockedOrbWork.Ring _ring;
  string? _spokenName;
  string? _spokenValue;
  /// <summary>
  /// Incremented on each successful task, and the new count is passed to the orb's bloom.
  /// </summary>
  int _blooms;
  /// <summary>
  /// Incremented whenever the badge shows or starts to fade, so an older fade callback does
  /// nothing.
  /// </summary>
  int _badgeSerial;
  DockedOrbDictation? _dictation;
  DispatcherQueueTimer? _dictationMeter;
  readonly MenuFlyout _menu = WpfMenu.Create();
  DispatcherQueueTimer? _menuWatch;
  /// <summary>
  /// The foreground window when the menu opened, or 0 if the orb already had it; used to hand the
  /// keys back after the menu closes.
  /// </summary>
  nint _menuKeysWith;
  IslandMenuItemKind? _menuPicked;
  public event System.EventHandler<IslandClickedEventArgs>? Clicked;
  public event System.EventHandler? Shrunk;
  public event System.EventHandler? ModeTabClicked { add { } remove { } }
  public event System.EventHandler? StopDictationClicked { add { } remove { } }
  public event System.Action<IslandMenuItemKind>?         MenuChosen;
  public event System.Action<CortexMode>?                 ModeChosen;
  public event System.Action<IslandWingButton>?           WingPressed;

  public DockedOrbIsland(OrbPin pin)
  {
    _pin = pin;
    // All timers and deferred work run on this window's dispatcher queue.
    _queue = _orb.Window.DispatcherQueue;
    _later = new DockedOrbOneShots(_queue);
    // Added in this order, so with equal ZIndex each later piece draws above the ones before it:
    // the badge is on top and the arc is at the bottom.
    foreach (UIElement piece in new UIElement[] { _arc, _card, _pill, _rec, _listen, _askLabel, _line, _badge })
      _orb.Content.Children.Add(piece);
    _card.Tuning = _orb.Tuning;
    _orb.PinDisplay(pin.DisplayId);
    pin.Changed += OnPinChanged;
    _orb.Clicked += OnOrbClicked;
    _orb.OrbPointerEntered += () => _pill.PointerOverOrb = true;
    _orb.OrbPointerExited  += () => _pill.PointerOverOrb = false;
    _orb.MenuRequested += at => ShowMenu(_orb.Root, new global::Windows.Foundation.Point(at.X, at.Y));
    _orb.RestCenterChanged += OnRestCenterChanged;
    _orb.DisplayChanged += OnDisplayChanged;
    InitCard();
    InitArc();
    InitBeside();
    InitKeyboard();
    InitMenu();
    // A close from the window's side also clears everything the island follows.
    _orb.Window.Closed += (_, _) => OnClosed();
  }

  /// <summary>The standing menu state, asked each time the menu opens.</summary>
  public System.Func<IslandMenuState?>? MenuState { get; set; }

  public bool          IsVisible       => _orb.IsShowing;
  public bool          IsPanelOpen     => _phase is IslandPhase.Opening or IslandPhase.Open;
  public IslandPhase   Phase           => _phase;
  public IslandPanelContent PanelContent => _content;
  public bool          IsFullCall      => _card.IsFullCall;
  public bool          PillOut         => true;

  /// <summary>
  /// There is nothing to animate, so the callback runs at once.
  /// </summary>
  public void DropPill(System.Action landed) => landed();
  /// <summary>
  /// For example, after a pick at time t this reads true at t+1.5 s and false at t+2.5 s. OpenCard
  /// also clears the flag.
  /// </summary>
  public bool          PickedCallOpens => _pickedOpens &&
                                          Stopwatch.GetElapsedTime(_pickedAt) < PickedOpensFor;
  public DockedOrbWindow Orb => _orb;

  /// <summary>The call screen's content while its room is open.</summary>
  public object? CallContent
  {
    get => _card.CallContent;
    // Goes through AttachCall, which also wires up the call view model, its switcher and the
    // keyboard follow.
    set => AttachCall(value);
  }

  /// <summary>The docked Modes page's picker, while its room is open.</summary>
  public ModesPickerViewModel? ModesPicker
  {
    get => _arc.Picker;
    set => _arc.Picker = value;
  }

  /// <summary>The meeting transcript's content, shared by the card, the listen and rec pills and
  /// the ask label; its listening state lights the orb.</summary>
  public IslandMeetingViewModel? Meeting
  {
    get => _card.MeetingView.Meeting;
    set
    {
      // A chained assignment: the card's view, the listen pill, the ask label and the rec pill all
      // get the same meeting. After that, the listening watch moves to it.
      _card.MeetingView.Meeting =
      _listen.Meeting = _askLabel.Meeting = _rec.Meeting = value;
      WatchListening(value);
    }
  }

  /// <summary>The Participants view's content while its room is open.</summary>
  public MeetingParticipantsViewModel? Participants
  {
    get => _card.Participants;
    set => _card.Participants = value;
  }

  /// <summary>The call-screen switcher's clip stage while that screen is open.</summary>
  public TourClipStage? TourClip
  {
    get => _card.TourClip;
    set => _card.TourClip = value;
  }

  /// <summary>The open card, in screen pixels (top-left based); null while the card is closed.</summary>
  public PixelRect? CardScreenBounds
  {
    get
    {
      // Null unless the card is open, has a layout and the orb is showing.
      if (_card.IsOpen && _card.Layout is { } layout && _orb.IsShowing)
      {
        IslandRect host = _orb.Host;
        double scale = _orb.Scale;
        IslandRect panel = layout.Panel;
        // Layout DIPs relative to the host are scaled to pixels. For example, a host at (100,200),
        // a panel at (10,20) with size 300×400, and scale 1.5 give (165,330,450,600).
        return new PixelRect((host.X + panel.X) * scale, (host.Y + panel.Y) * scale,
                             panel.Width * scale, panel.Height * scale);
      }
      return null;
    }
  }

  public PixelRect? OrbScreenBounds
  {
    get
    {
      if (!_orb.IsShowing)
        return null;
      IslandRect host = _orb.Host;
      double scale = _orb.Scale;
      IslandPoint center = _orb.RestCenter;
      double orbSize = _orb.OrbSize;
      // A square of orb size around the rest center. For example, host (0,0), center (50,60), size
      // 40 and scale 2 give (60,80,80,80).
      return new PixelRect((host.X + center.X - orbSize / 2) * scale,
                           (host.Y + center.Y - orbSize / 2) * scale,
                           orbSize * scale, orbSize * scale);
    }
  }

  public void Show()
  {
    if (_orb.IsShowing)
      return;
    _orb.Show(roam: true);
    StartWatch();
    ApplyLook();
  }

  public void Hide()
  {
    if (!_orb.IsShowing)
      return;
    // The watch is stopped first, then any dictation is cleared, then the window hides and FoldNow
    // settles without animation.
    StopWatch();
    ShowDictation(null);
    _orb.Hide();
    FoldNow();
  }

  public void Close()
  {
    if (_closed)
      return;
    // Set first, so ApplyInteractive and the pin callback stop touching the window.
    _closed = true;
    _pin.Changed -= OnPinChanged;
    StopWatch();
    TourClip       = null;
    _orb.Close();
  }

  void IIslandWindow.Activate()
  {
    // If the arc is out but the content is not Modes, Open folds the arc and then opens the card.
    // If a card is already up, it only takes the keys.
    if (_arc.IsOpen && _content != IslandPanelContent.Modes)
      Open();
    else if (CardUp)
      TakeKeyboardForCard();
  }

  public void Morph(bool toPanel)
  {
    UiFailureReport.Note($"docked orb morph to_panel={toPanel} phase={_phase}");
    _openedByCortex = false;
    // When opening, the orb is raised first so the card shows above the app it answers for.
    if (!toPanel) Fold();
    else { ReassertTopmost(); Open(); }     /* above the app it answers for */
  }

  public void OpenForCortex()
  {
    UiFailureReport.Note($"docked orb open_for_cortex phase={_phase}");
    _openedByCortex = true;   /* left alone: never takes the keyboard */
    ReassertTopmost();
    Open();
  }

  // ---------- the mode arc ----------

  void InitArc()
  {
    // The arc takes and returns the keys through the same paths the card uses.
    _arc.TakeKeyboard = TakeKeyboard;
    _arc.HandKeyboardBack = HandKeyboardBack;
    _arc.Opening += _ =>
    {
      // The arc's extent is reported to the window at the point where the arc opened.
      if (_arc.Arc is { } arc)
        _orb.ShowArc(arc.Extent.Offset(_arcAt.X, _arcAt.Y));
    };
    _arc.Picked += OnArcPicked;
    _arc.DismissRequested += () =>
    {
      _openedByCortex = false;
      Fold();
    };
    // The arc's own fold has ended. If the phase is still Folding, Settled finishes the fold and
    // may open a card that was waiting.
    _arc.Folded += () =>
    {
      _arcFolding = false;
      if (_phase == IslandPhase.Folding)
        Settled();
      _orb.ArcFolded();
    };
  }

  void OpenArc()
  {
    // One arc at a time, never while a previous one is still folding, and only while the orb
    // shows.
    if (_arc.IsOpen || _arcFolding || !_orb.IsShowing)
      return;
    _pickedDesktop = false;
    _arcAt = _orb.RestCenter;
    Canvas.SetLeft(_arc, _arcAt.X);
    Canvas.SetTop(_arc, _arcAt.Y);
    double inset = _orb.Tuning.EdgeInset;
    _arc.Open(_arcAt, _orb.Room.Inset(inset, inset), _orb.Taskbar, ReduceMotion);
    // The arc can decline to open; the phase then stays where it was.
    if (!_arc.IsOpen)
      return;
    SetPhase(IslandPhase.Open);
  }

  void FoldArc()
  {
    if (!_arc.IsOpen)
      return;
    // Set before the phase changes, so that OnCardSunk leaves the settling to the arc's Folded
    // handler.
    _arcFolding = true;
    SetPhase(IslandPhase.Folding);
    var motion = new DockedOrbModeArcMotion(ReduceMotion);
    // The fold time depends on the number of items, with 0 when there is no arc.
    _orb.HideArc(motion.FoldTime(_arc.Arc?.Count ?? 0));
    _arc.Close();
  }

  /// <summary>
  /// After a pick the arc closes itself; this only records the pick and folds the window over the
  /// time the arc gives.
  /// </summary>
  void OnArcPicked(CortexMode mode, double foldSeconds)
  {
    _arcFolding = true;
    // Voice, Chat and Desktop picks make PickedCallOpens true. A Desktop pick also makes the next
    // card take the keys only to type.
    _pickedOpens = mode is CortexMode.Voice or CortexMode.Chat or CortexMode.Desktop;
    _pickedDesktop = mode == CortexMode.Desktop;
    _pickedAt = Stopwatch.GetTimestamp();
    SetPhase(IslandPhase.Folding);
    _orb.HideArc(foldSeconds);
  }

  // ---------- the card ----------

  void InitCard()
  {
    _card.Risen += OnCardRisen;
    _card.Sunk += OnCardSunk;
    _card.WingPressed += OnCardWing;
    _card.MoreRequested += anchor => ShowMenu(anchor, null);
    _card.FoldRequested += () =>
    {
      if (HeldOpen)
        return;
      _openedByCortex = false;
      Fold();
    };
    var callView = _card.CallView;
    // Starts from the current full-screen reading; FollowFullScreen keeps it up to date
    // afterwards.
    callView.OffersAttach = _fullScreen.OffersAttach;
    callView.SwitchFinished += FinishIslandSwitch;
    callView.ModePicked += mode =>
    {
      _switchReturn.Picked(mode);
      FinishIslandSwitch();
    };
    callView.WaitingChanged += FollowWaiting;
    // The handledEventsToo argument is true, so presses already handled by the card's buttons and
    // text boxes still arrive here.
    _card.AddHandler(UIElement.PointerPressedEvent, new PointerEventHandler((_, e) =>
    {
      _openedByCortex = false;
      if (IsTypingPress(e.OriginalSource as DependencyObject))
        TakeKeyboardToType("text field");
    }), true);
  }

  void AttachCall(object? content)
  {
    _card.CallContent = content;
    var view = content as CallView;
    // Content that is not a CallView clears the call view model and stops the keyboard follow.
    _card.CallView.Call = view?.ViewModel;
    if (view is not null)
      view.IslandSwitch = OpenIslandSwitch;
    FollowCallForKeyboard(view?.ViewModel);
  }

  void OpenCard()
  {
    // Skipped while a card is open or still opening, or while the orb is hidden.
    if (_card.IsOpen || _phase == IslandPhase.Opening || !_orb.IsShowing)
      return;
    _cardAfterArc = false;
    _pickedOpens = false;
    // A card opened for the assistant, or from a Desktop pick, takes the keys only to type; the
    // pick flag is used once.
    _cardKeysOnlyToType = _openedByCortex || _pickedDesktop;
    _pickedDesktop = false;
    // Modes is never shown in the card; the card falls back to Call.
    var content = _content == IslandPanelContent.Modes ? IslandPanelContent.Call : _content;
    _card.BoundsHeight = _orb.Room.Height;
    _card.BoundsWidth = _orb.Room.Width;
    _card.Show(content, full: _wantsFullCall && content == IslandPanelContent.Call);
    _wantsFullCall = false;
    // The window opens room for the measured card first, and the card's own open runs after
    // opening.Delay.
    var opening = _orb.OpenCard(_card.MeasureCard(), _card.FooterHeight);
    // Armed unless the card was opened for the assistant with the pointer off the orb. In that
    // case clicks pass through until ArmOnDwell arms it.
    SetArmed(!_openedByCortex || _orb.PointerOverOrb);
    SetPhase(IslandPhase.Opening);
    // For example, an open sets the serial to 5, and a fold during the delay sets it to 6. The
    // delayed callback then sees 5 ≠ 6 and does nothing.
    int serial = ++_cardSerial;
    Later(opening.Delay, () =>
    {
      if (serial == _cardSerial && _phase == IslandPhase.Opening)
        _card.Open(PlaceCard, ReduceMotion);
    });
  }

  /// <summary>
  /// The card calls this with its measured size. The card's rectangle, its canvas position and the
  /// window's copy of the panel are all updated before the layout is returned.
  /// </summary>
  DockedOrbLayout PlaceCard(IslandSize size)
  {
    var layout = new DockedOrbLayout(_orb.RestCenter, _orb.OrbSize, size, _orb.Room, _orb.Tuning, _orb.Taskbar, _card.FooterHeight);
    Canvas.SetLeft(_card, layout.Panel.X);
    Canvas.SetTop(_card, layout.Panel.Y);
    _cardRect = layout.Panel;
    ApplyInteractive();
    // The footer height is passed only when the layout encloses the footer.
    _orb.CardPlaced(layout.Panel, size, layout.Encloses ? _card.FooterHeight : 0);
    return layout;
  }

  void FoldCard()
  {
    // Cancels any open still waiting in OpenCard's delay.
    _cardSerial++;
    SetPhase(IslandPhase.Folding);
    // The window goes non-activating before the keys are handed back, and every typing and
    // hand-back marker is cleared.
    _orb.Floating.SetNoActivate(true);
    HandKeyboardBack();
    _heldForTyping = false;
    _handedBackTo = 0;
    _cardKeysOnlyToType = false;
    _orb.CloseCard();
    // If the card never opened, for example when it was folded during the opening delay, no Sunk
    // will come, so the fold settles here.
    if (_card.IsOpen)
    {
      _card.Fold(ReduceMotion);
      return;
    }
    Settled();
  }

  void OnCardRisen()
  {
    if (_phase != IslandPhase.Opening)
      return;
    SetPhase(IslandPhase.Open);
    // Whether the open window may activate depends on what it waits on and on whether it takes the
    // keys only to type.
    _orb.Floating.SetNoActivate(StaysUnactivated);
    TakeKeyboardForCard();
  }

  void OnCardSunk()
  {
    _cardRect = null;
    ApplyInteractive();
    // While the arc is still folding, its Folded handler settles instead.
    if (_phase == IslandPhase.Folding && !_arcFolding)
      Settled();
  }

  void Settled()
  {
    SetPhase(IslandPhase.Folded);
    _switchReturn.Folded();
    // Listeners queued by AfterFold run here and repeat the reveal they had deferred.
    Shrunk?.Invoke(this, EventArgs.Empty);
    if (!_cardAfterArc)
      return;
    _cardAfterArc = false;
    // A waiting card opens now, except when the content has become Modes.
    if (_content != IslandPanelContent.Modes)
      OpenCard();
  }

  /// <summary>
  /// Folds at once without animation, used when the orb hides.
  /// </summary>
  void FoldNow()
  {
    _cardAfterArc = false;
    _cardSerial++;
    if (_arc.IsOpen)
    {
      _arc.Close();
      _orb.HideArc(foldSeconds: 0);
      _orb.ArcFolded();
    }
    if (_card.IsOpen)
      _card.Fold(reduceMotion: true);
    _orb.CloseCard();
    HandKeyboardBack();
    _cardKeysOnlyToType = false;
    // Only settles when not already Folded, so Shrunk is raised at most once per fold.
    if (_phase != IslandPhase.Folded)
      Settled();
  }

  // ---------- the keyboard ----------

  bool TakeKeyboard()
  {
    _handedBackTo = 0;   /* keys are going up again: the hand-back ends */
    // Returns false without touching the foreground in any of these cases; TakeKeyboardForCard
    // then does not move focus either.
    if (!_orb.IsShowing || _openedByCortex || KeepsAppInFront || KeysOnlyToType)
      return false;
    nint hwnd = _orb.Hwnd;
    /* Remembers who had the keys, to hand them back later. */
    _keyboardReturn.Took(TopNative.Foreground(), TopNative.OwnsForeground(hwnd));
    // The window is made activatable before Activate is called, and the previous holder of the
    // keys was recorded just before.
    _orb.Floating.SetNoActivate(false);
    _orb.Window.Activate();
    /* The foreground lock can refuse the activation; the window is restored then. */
    if (!TopNative.OwnsForeground(hwnd))
      TopNative.Restore(hwnd);
    return true;
  }

  /// <summary>Hands the keyboard back, if the window holds it.</summary>
  void HandKeyboardBack()
  {
    // HandBack gives the recorded window, or 0 when there is nothing to return.
    long back = _keyboardReturn.HandBack(TopNative.OwnsForeground(_orb.Hwnd));
    if (back != 0)
      TopNative.Restore((nint)back);
  }

  /// <summary>Whether a press landed in an editable text box on the card, not on a button.</summary>
  bool IsTypingPress(DependencyObject? source)
  {
    bool types = false;
    // Walks up from the pressed element to the card. A button anywhere on the way gives false at
    // once; an editable TextBox on the way gives true. For example, a press inside a TextBox is
    // typing, but a button inside it is not.
    for (var element = source; element is not null && element != _card; element = VisualTreeHelperParent(element))
    {
      if (element is ButtonBase)
        return false;
      if (element is TextBox { IsReadOnly: false })
        types = true;
    }
    return types;
  }

  static DependencyObject VisualTreeHelperParent(DependencyObject element)
    => Microsoft.UI.Xaml.Media.VisualTreeHelper.GetParent(element);

  /// <summary>
  /// Takes the keys for a text box the user is about to type in, even where the card would
  /// otherwise leave them with the app in front.
  /// </summary>
  void TakeKeyboardToType(string reason)
  {
    if (!_orb.IsShowing)
      return;
    // The hold is needed only where the window would otherwise stay non-activating;
    // StaysUnactivated reads it.
    if (KeysOnlyToType || KeepsAppInFront)
      _heldForTyping = true;
    /* Keys the menu found elsewhere are the ones to hand back later. */
    if (_menuKeysWith != 0)
    {
      _keyboardReturn.Took((long)_menuKeysWith, ours: false);
      _menuKeysWith = 0;
    }
    nint hwnd = _orb.Hwnd;
    // The orb already has the foreground, so there is nothing to take.
    if (TopNative.OwnsForeground(hwnd))
      return;
    _keyboardReturn.Took(TopNative.Foreground(), ours: false);
    _handedBackTo = 0;
    _orb.Floating.SetNoActivate(false);
    _orb.Window.Activate();
    if (!TopNative.OwnsForeground(hwnd))
      TopNative.Restore(hwnd);
    // full_screen is logged as yes when the full-screen reading does not take the keys on open.
    AppLog.Write($"[island] keyboard taken to type reason={reason} full_screen={(_fullScreen.TakesKeyboardOnOpen ? "no" : "yes")} outcome={(TopNative.OwnsForeground(hwnd) ? "ok" : "refused")}");
  }

  /// <summary>Keeps the open window's no-activate state in step with what it now waits on.</summary>
  void FollowWaiting()
  {
    if (_phase == IslandPhase.Open)
      _orb.Floating.SetNoActivate(StaysUnactivated);
  }

  void FollowFullScreen()
  {
    if (_orb.Display is not { } display)
      return;
    IslandRect physical = display.Physical;
    nint hwnd = _orb.Hwnd;
    // While the orb owns the foreground, the last reading is kept, because reading it now would
    // measure the orb itself.
    var fullScreen = TopNative.OwnsForeground(hwnd)
      ? _fullScreen
      : new IslandFullScreen(IslandFullScreen.Read(IslandFront.Foreground(), physical));
    if (fullScreen != _fullScreen)
    {
      _fullScreen = fullScreen;
      _card.CallView.OffersAttach = fullScreen.OffersAttach;
      AppLog.Write($"[island] docked orb over full-screen app={(fullScreen.OverOtherApp ? "yes" : "no")} space={fullScreen.Space} outcome=ok");
    }
    // The window covering the orb on this display, or 0 if none.
    nint above = IslandFront.CoveredBy(hwnd, physical);
    if (above == 0)
      return;
    bool exclusive = IslandFront.ExclusiveFullScreen();
    // The orb is raised except over an exclusive full-screen app.
    if (!exclusive)
      ReassertTopmost();
    // Logged only when the covering window changes. The outcome checks again after the raise:
    // raised, refused, or left alone for exclusive full screen.
    if (above == _coveredBy)
      return;
    _coveredBy = above;
    string outcome = exclusive ? "left_exclusive" : IslandFront.CoveredBy(hwnd, physical) == 0 ? "raised" : "refused";
    AppLog.Write($"[island] docked orb a window above it full_screen={(fullScreen.OverOtherApp ? "yes" : "no")} outcome={outcome}");
  }

  void OnCardWing(IslandWingButton button)
  {
    // Before the button is passed on, the meeting pill's stop button gives the keys back.
    if (button == IslandWingButton.StopMeeting && _content == IslandPanelContent.Meeting)
      GiveKeyboardBack("meeting stopped");   /* the take-over meeting pill's own button */
    WingPressed?.Invoke(button);
  }

  /* The call screen at full size, now or on the next open. */
  public void RevealCallScreen()
  {
    // If the card is still folding, the reveal runs again once it has shrunk.
    if (!_orb.IsShowing || AfterFold(RevealCallScreen))
      return;
    if (CardUp && _content == IslandPanelContent.Call)
    /* Already the call's own card: only the room grows. */
    {
      _card.SetFull(true);
      return;
    }
    // The request is used once, by ShowPanel if a card is up, or else by OpenCard on this open.
    _wantsFullCall = true;
    ShowPanel(IslandPanelContent.Call);
    if (CardUp)
      return;
    // The card opened here is for the assistant, so it takes the keys only to type.
    _openedByCortex = true;
    ReassertTopmost();
    Open();
  }

  /* The call card; content already up is left as the user set it. */
  public void RevealIslandCall()
  {
    if (!_orb.IsShowing || AfterFold(RevealIslandCall))
      return;
    if (CardUp && _content == IslandPanelContent.Call)
      return;   /* on the screen the user asked for, wherever it landed */
    ShowPanel(IslandPanelContent.Call);
    if (CardUp)
      return;
    _openedByCortex = true;
    ReassertTopmost();
    Open();
  }

  public void RevealCard(bool keepCallScreen)
  {
    if (!_orb.IsShowing || AfterFold(() => RevealCard(keepCallScreen)))
      return;
    if (CardUp && _content == IslandPanelContent.Call)
    {
      /* Already the call's own card: the room shrinks unless the call screen is kept. */
      if (!keepCallScreen)
        _card.SetFull(false);
      return;
    }
    // Keeps a pending full-call request only when the call screen is kept.
    _wantsFullCall &= keepCallScreen;
    ShowPanel(IslandPanelContent.Call);
    if (CardUp)
      return;
    _openedByCortex = true;
    ReassertTopmost();
    Open();
  }

  /// <summary>The call card's Voice/Model switcher opens inside the card.</summary>
  void OpenIslandSwitch(IslandSwitchTarget target)
  {
    if (!CardUp || _content != IslandPanelContent.Call)
      return;
    // Records whether the card was full, so FinishIslandSwitch can grow it back after the switch.
    _switchReturn.Opened(_card.IsFullCall);
    _card.SetFull(false);
    _card.CallView.ShowPage(target == IslandSwitchTarget.Model ? IslandCallPage.Model : IslandCallPage.Voice);
  }

  void FinishIslandSwitch()
  {
    // Grows the card back only if the switch return says so and the call card is still up.
    if (_switchReturn.Finished(agentSpoke: false) && CardUp && _content == IslandPanelContent.Call)
      _card.SetFull(true);
  }

  // ---------- beside the orb ----------

  void InitBeside()
  {
    _pill.Showing += size =>
    {
      _pillSize = size;
      _pillRect = PlaceBeside(_pill, size);
      // While the hover pill is out, the done line is withheld.
      WithholdLine();
      ApplyInteractive();
    };
    _pill.Hidden += () =>
    {
      _pillRect = null;
      WithholdLine();
      ApplyInteractive();
    };
    _pill.WingPressed += button => WingPressed?.Invoke(button);
    _pill.OpenRequested += () =>
    {
      // The pills open the panel only from Folded, and they go through the same path as an orb
      // click.
      if (_phase == IslandPhase.Folded)
        OnOrbClicked();
    };
    _rec.Showing += size =>
    {
      _recSize = size;
      _recRect = PlaceRec();
      ApplyInteractive();
    };
    _rec.Hidden += () =>
    {
      _recRect = null;
      ApplyInteractive();
    };
    _rec.WingPressed += button => WingPressed?.Invoke(button);
    _rec.OpenRequested += () =>
    {
      if (_phase == IslandPhase.Folded)
        OnOrbClicked();
    };
    _listen.Showing += size =>
    {
      _listenSize = size;
      _listenRect = PlaceListen();
      ApplyInteractive();
    };
    _listen.Hidden += () =>
    {
      _listenRect = null;
      ApplyInteractive();
    };
    _listen.OpenRequested += () =>
    {
      if (_phase == IslandPhase.Folded)
        OnOrbClicked();
    };
    _askLabel.Showing += size =>
    {
      _askLabelRect = PlaceAskLabel(size);
      ApplyInteractive();
    };
    _askLabel.Hidden += () =>
    {
      _askLabelRect = null;
      ApplyInteractive();
    };
    _line.Showing += size =>
    {
      _lineSize = size;
      _lineRect = PlaceBeside(_line, size);
      ApplyInteractive();
    };
    _line.Hidden += () =>
    {
      _lineRect = null;
      ApplyInteractive();
    };
  }

  public void ShowDictation(DockedOrbDictation? dictation)
  {
    if (dictation == _dictation)
      return;
    _dictation = dictation;
    // The level meter runs only while a dictation is hearing and has a level source; its tick
    // matches the pill's step.
    if (dictation is { Hearing: true, Level: not null })
    {
      _orb.LevelReadingGap = DictationPillLayout.Step;
      if (_dictationMeter is null)
      {
        _dictationMeter = _queue.CreateTimer();
        _dictationMeter.Interval = DictationPillLayout.Step;
        _dictationMeter.Tick += (_, _) =>
        {
          if (_dictation?.Level is { } level)
            _orb.SetLevel(OrbLattice.MicrophoneLevel((float)level()));
        };
      }
      _dictationMeter.Start();
    }
    else
    {
      _dictationMeter?.Stop();
      // Without a metered dictation, the orb goes back to the call's amplitude gap.
      _orb.LevelReadingGap = CallEngine.AmplitudeReadingGap;
    }
    ApplyLook();
  }

  public void ShowNote(string line) => ShowLine(DockedOrbDoneLineContent.Note(line), sayUnseen: true);

  public void ShowDoneLine(IslandDoneLine line, bool fold)
  {
    if (!_orb.IsShowing)
      return;
    // Only a compact call card folds; a full call screen stays open.
    if (fold && CardUp && _content == IslandPanelContent.Call && !_card.IsFullCall)
    {
      _openedByCortex = false;
      Fold();
    }
    // The line is announced only when no card is up to show it.
    ShowLine(DockedOrbDoneLineContent.From(line), sayUnseen: !CardUp);
  }

  public void ShowTaskDone(string summary, bool succeeded)
  {
    var line = DockedOrbDoneLineContent.TaskDone(succeeded);
    if (line is null)
      return;
    _orb.SetBloom(++_blooms);
    ShowLine(line, sayUnseen: true);
  }

  void ShowLine(DockedOrbDoneLineContent line, bool sayUnseen)
  {
    _line.Show(line);
    if (_line.Withheld && sayUnseen)
      _orb.Announce(line.Announcement);
  }

  /// <summary>
  /// For example, the line is withheld while the phase is Open, or whenever the hover pill is out.
  /// </summary>
  void WithholdLine()
    => _line.Withheld = _pillRect.HasValue || _phase is not (IslandPhase.Folded or IslandPhase.Folding);

  void WatchListening(IslandMeetingViewModel? meeting)
  {
    if (_listening is not null)
      _listening.PropertyChanged -= OnListeningChanged;
    _listening = meeting;
    if (meeting is not null)
      meeting.PropertyChanged += OnListeningChanged;
    // Called once at once, so the rings match the new meeting, or clear when there is none.
    OnListeningChanged(null, null);
  }

  void OnListeningChanged(object? sender, PropertyChangedEventArgs? e)
  {
    bool rings = _listening is { IsListening: true };
    if (rings == _rings)
      return;
    _rings = rings;
    ApplyLook();
  }

  void Speak(IslandState state, bool folded, DockedOrbWork.Ring ring)
  {
    // The accessible name is about folding while the panel is unfolded. When folded, it is about
    // stopping a dictation that has a stop, then opening the call, then opening the assistant.
    string name = !folded ? "Fold the assistant away"
      : _dictation is { Stop: not null } dictation ? (dictation.StopCancels ? "Stop dictating" : StopHandsFree)
      : state.InCall ? "Open the call" : "Open On-Device assistant for OEMs";
    string value = IslandCaption.AccessibleValue(state) + (ring == DockedOrbWork.Ring.None ? "" : WorkingOnATask);
    // The window is updated only when the name or the value changes.
    if (name == _spokenName && value == _spokenValue)
      return;
    _spokenName = name;
    _spokenValue = value;
    _orb.SetAccessibility(name, value);
  }

  void ApplyBadge(IslandState state, bool folded)
  {
    // Shows only with no dictation, the rec pill not allowed, and a done or failed sign.
    bool shows = _dictation is null && !_rec.Allowed &&
                 IslandRowControls.Badged(state, folded) is IslandWingSign.Done or IslandWingSign.Failed;
    bool wasShown = _badge.IsShown;
    _badge.Show(shows, ReduceMotion);
    if (_badge.IsShown)
    {
      // A show cancels any pending clear from an earlier fade.
      _badgeSerial++;
      PlaceBadge();
      return;
    }
    if (!wasShown || _badgeRect is null)
      return;
    // The rectangle stays interactive until the fade ends, unless the badge shows again first.
    int serial = ++_badgeSerial;
    Later(BadgeFade.TotalSeconds, () =>
    {
      if (serial != _badgeSerial)
        return;
      _badgeRect = null;
      ApplyInteractive();
    });
  }

  void PlaceBadge()
  {
    if (!_badge.IsShown)
      return;
    IslandPoint center = _orb.RestCenter;
    // The badge's outer corner lies 3.5 DIPs past the orb's radius. For example, with an orb of 40
    // and a badge of 12, reach is 23.5, and the badge's top-left is 11.5 from the center.
    double reach = _orb.OrbSize / 2 + 2 + 1.5;
    var rect = new IslandRect(center.X + reach - _badge.Width, center.Y + reach - _badge.Height, _badge.Width, _badge.Height);
    // Nothing changes when the badge is already there, which keeps the interactive regions
    // untouched.
    if (_badgeRect == rect)
      return;
    Canvas.SetLeft(_badge, rect.X);
    Canvas.SetTop(_badge, rect.Y);
    _badgeRect = rect;
    ApplyInteractive();
  }

  /// <summary>
  /// A layout with no card and no footer, used only to place pieces beside the orb at rest.
  /// </summary>
  DockedOrbLayout RestLayout
    => new(_orb.RestCenter, _orb.OrbSize, default, _orb.Room, _orb.Tuning, _orb.Taskbar, 0);

  IslandRect PlaceRec()
  {
    IslandRect rect = _rec.PlaceRound(_orb.RestCenter, _recSize);
    IslandRect room = _orb.Room;
    double inset = _orb.Tuning.EdgeInset;
    // Clamps X into the inset room. For example, with room 0–400, inset 8 and width 100, X 350
    // becomes 292.
    rect = rect with { X = Math.Max(room.MinX + inset, Math.Min(rect.MinX, room.MaxX - inset - rect.Width)) };
    Canvas.SetLeft(_rec, rect.X);
    Canvas.SetTop(_rec, rect.Y);
    return rect;
  }

  IslandRect PlaceListen()
  {
    IslandRect rect = _listen.PlaceAbove(_orb.RestCenter, _listenSize, RecCapsuleHeight, RecGap);
    IslandRect room = _orb.Room;
    double inset = _orb.Tuning.EdgeInset;
    rect = rect with { X = Math.Max(room.MinX + inset, Math.Min(rect.MinX, room.MaxX - inset - rect.Width)) };
    Canvas.SetLeft(_listen, rect.X);
    Canvas.SetTop(_listen, rect.Y);
    return rect;
  }

  IslandRect PlaceAskLabel(IslandSize size)
  {
    IslandRect rect = _askLabel.PlaceBesideOrb(_orb.RestCenter, _orb.OrbSize, size);
    Canvas.SetLeft(_askLabel, rect.X);
    Canvas.SetTop(_askLabel, rect.Y);
    return rect;
  }

  IslandRect PlaceBeside(FrameworkElement piece, IslandSize size)
  {
    IslandRect rect = RestLayout.Beside(size);
    Canvas.SetLeft(piece, rect.X);
    Canvas.SetTop(piece, rect.Y);
    return rect;
  }

  /// <summary>
  /// Taking regions take clicks and passing regions let them through. An unarmed card passes, the
  /// done line always passes, and the badge is sent on its own.
  /// </summary>
  void ApplyInteractive()
  {
    if (_closed)
      return;
    var taking  = new List<IslandRect>(2);
    var passing = new List<IslandRect>(2);
    if (_cardRect is { } card)
      (_cardArmed ? taking : passing).Add(card);
    if (_pillRect is { } pill)
      taking.Add(pill);
    if (_recRect is { } rec)
      taking.Add(rec);
    if (_listenRect is { } listen)
      taking.Add(listen);
    if (_askLabelRect is { } askLabel)
      taking.Add(askLabel);
    if (_lineRect is { } line)
      passing.Add(line);
    _orb.SetInteractive(taking, passing, _badgeRect is { } badge ? new[] { badge } : null);
  }

  void OnRestCenterChanged()
  {
    IslandPoint center = _orb.RestCenter;
    // Everything placed moves by the rest center's shift rather than being laid out again.
    double dx = center.X - _laidAgainst.X;
    double dy = center.Y - _laidAgainst.Y;
    _laidAgainst = center;
    // An open card keeps its laid-out place relative to the orb.
    if (_card.Visibility == Visibility.Visible && _cardRect is { } card)
    {
      _cardRect = card.Offset(dx, dy);
      Canvas.SetLeft(_card, _cardRect.Value.X);
      Canvas.SetTop(_card, _cardRect.Value.Y);
    }
    if (_arc.IsOpen || _arcFolding)
    {
      _arcAt = new IslandPoint(_arcAt.X + dx, _arcAt.Y + dy);
      Canvas.SetLeft(_arc, _arcAt.X);
      Canvas.SetTop(_arc, _arcAt.Y);
    }
    if (_pillRect.HasValue)
      _pillRect = PlaceBeside(_pill, _pillSize);
    if (_recRect.HasValue)
      _recRect = PlaceRec();
    if (_listenRect.HasValue)
      _listenRect = PlaceListen();
    if (_askLabelRect is { } askLabel)
      _askLabelRect = PlaceAskLabel(new IslandSize(askLabel.Width, askLabel.Height));
    if (_lineRect.HasValue)
      _lineRect = PlaceBeside(_line, _lineSize);
    PlaceBadge();
    ApplyInteractive();
  }

  void OnDisplayChanged()
  {
    // A new display resets the reference point instead of shifting, and every piece is placed
    // again from scratch.
    _laidAgainst = _orb.RestCenter;
    _card.BoundsHeight = _orb.Room.Height;
    _card.BoundsWidth = _orb.Room.Width;
    // The arc folds, and an open card is shown again at the new room size.
    if (_arc.IsOpen)
      FoldArc();
    if (_card.IsOpen)
      _card.Show(_card.PanelContent, _card.IsFull);
    if (_pillRect.HasValue)
      _pillRect = PlaceBeside(_pill, _pillSize);
    if (_recRect.HasValue)
      _recRect = PlaceRec();
    if (_listenRect.HasValue)
      _listenRect = PlaceListen();
    if (_askLabelRect is { } askLabel)
      _askLabelRect = PlaceAskLabel(new IslandSize(askLabel.Width, askLabel.Height));
    if (_lineRect.HasValue)
      _lineRect = PlaceBeside(_line, _lineSize);
    // Cleared so that PlaceBadge's equality check does not skip the new placement.
    _badgeRect = null;
    PlaceBadge();
    ApplyInteractive();
  }

  // ---------- the menu ----------

  void InitMenu()
  {
    _menu.Opening += OnMenuOpening;
    _menuWatch = _queue.CreateTimer();
    _menuWatch.Interval = TimeSpan.FromMilliseconds(50);
    _menuWatch.Tick += (_, _) =>
    {
      // A press outside the menu's own windows hides the menu, checked every 50 ms while it is
      // open.
      if (MenuNative.ButtonDown() && !MenuNative.OwnsWindowUnderCursor())
        _menu.Hide();
    };
    _menu.Opened += (_, _) => _menuWatch?.Start();
    _menu.Closed += (_, _) =>
    {
      _menuWatch?.Stop();
      // After the close has settled, the keys go back if they should, and then the panel folds if
      // the foreground has left.
      _queue.TryEnqueue(DispatcherQueuePriority.Low, () =>
      {
        HandKeysBackAfterMenu();
        FoldIfLeft();
      });
    };
  }

  void HandKeysBackAfterMenu()
  {
    // Read and cleared before any check, so the next menu starts fresh.
    nint keysWith = _menuKeysWith;
    IslandMenuItemKind? picked = _menuPicked;
    _menuKeysWith = 0;
    _menuPicked = null;
    if (keysWith == 0 || _closed || !TopNative.OwnsForeground(_orb.Hwnd))
      return;
    string pick = picked?.ToString() ?? "none";
    // The keys stay when a popup is still up or when the pick needs typing.
    if (PopupUp() || !DockedOrbMenuKeys.HandsBack(picked, _card.CallView.IsTyping))
    {
      _handedBackTo = 0;
      // With a card up, the window recorded when the menu opened becomes the one to hand back
      // later.
      if (CardUp)
        _keyboardReturn.Took((long)keysWith, false);
      AppLog.Write($"[island] keyboard kept reason=menu pick={pick} outcome=ok");
      return;
    }
    HandKeysBack(keysWith, "menu pick=" + pick);
  }

  void HandKeysBack(nint back, string reason)
  {
    if (back == 0 || _closed || !TopNative.OwnsForeground(_orb.Hwnd))
      return;
    // Forgets the recorded holder, so a later HandKeyboardBack does not restore a different
    // window.
    _keyboardReturn.Forget();
    _handedBackTo = back;
    TopNative.Restore(back);
    AppLog.Write($"[island] keyboard handed back reason={reason} outcome={(TopNative.Foreground() == back ? "ok" : "refused")}");
  }

  void ShowMenu(FrameworkElement target, global::Windows.Foundation.Point? at)
    => _menu.ShowAt(target, new FlyoutShowOptions
    {
      Position = at,
      ShowMode = _orb.Floating.NoActivate ? FlyoutShowMode.Transient : FlyoutShowMode.Standard,
    });

  void OnMenuOpening(object? sender, object e)
  {
    // Remembers the foreground window unless the orb already owns it.
    _menuKeysWith = TopNative.OwnsForeground(_orb.Hwnd) ? 0 : TopNative.Foreground();
    _menuPicked = null;
    _menu.Items.Clear();
    // Copies the supplied state, so setting the call, displays and pin below does not change the
    // object MenuState returned.
    var state = (MenuState?.Invoke() ?? IslandMenuState.Unbound) with { };
    state.Call = CallMenu();
    state.Displays = _pin.Displays();
    state.PinnedDisplayId = _pin.DisplayId;
    var items = IslandMenu.OrbItems(state);
    // The longest gesture text among all items, or null if none has one; it is passed to every
    // item.
    string? widestGesture = items.Select(item => item.Gesture)
                                 .Where(gesture => gesture is not null)
                                 .MaxBy(gesture => gesture!.Length);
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
      MenuFlyoutItem entry = item.IsToggle
        ? WpfMenu.Toggle(item.Title, widestGesture)
        : WpfMenu.Item(item.Title, item.Gesture, widestGesture);
      if (entry is ToggleMenuFlyoutItem toggle)
        toggle.IsChecked = item.IsChecked;
      entry.IsEnabled = item.IsEnabled;
      if (item.Hint is { } hint)
        ToolTipService.SetToolTip(entry, hint);
      var kind = item.Kind;
      // Each handler captures its own item kind.
      entry.Click += (_, _) => Choose(kind);
      _menu.Items.Add(entry);
    }
  }

  MenuFlyoutItem SubItem(IslandMenuItem child)
  {
    // Pin items are toggles. Automatic pins with a null display id, and a display item pins its
    // own id.
    if (child.Kind is IslandMenuItemKind.PinAutomatic or IslandMenuItemKind.PinDisplay)
    {
      var toggle = WpfMenu.Toggle(child.Title, null);
      toggle.IsChecked = child.IsChecked;
      string? display = child.Kind == IslandMenuItemKind.PinDisplay ? child.DisplayId : null;
      var pin = child.Kind;
      toggle.Click += (_, _) =>
      {
        _menuPicked = pin;
        Pin(display);
      };
      return toggle;
    }
    var item = WpfMenu.Item(child.Title, child.Hint, null);
    item.IsEnabled = child.IsEnabled;
    AutomationProperties.SetName(item, child.AccessibleName);
    var mode = child.Mode;
    var kind = child.Kind;
    item.Click += (_, _) =>
    {
      _menuPicked = kind;
      if (mode is { } picked)
        ModeChosen?.Invoke(picked);
    };
    return item;
  }

  IslandCallMenu? CallMenu()
  {
    var view = _card.CallView;
    // Call items are offered only with a card up that offers them and an active call.
    if (!CardUp || !DockedOrbCardRow.OffersCallItems(_content, _card.IsFullCall) ||
        view.Call is not { IsActive: true } call)
      return null;
    return new IslandCallMenu(view.CanInterrupt, view.IsTyping, call.TranslateModeOn, view.CanType,
                              view.CanChangeMode, view.ModeOff?.Name, view.ModeOff?.TurningOff ?? false,
                              call.OffersDevices, view.CanStopTask, CanShowLook);
  }

  void Choose(IslandMenuItemKind kind)
  {
    _menuPicked = kind;
    switch (kind)
    {
      case IslandMenuItemKind.Fold:
        // The held meeting card ignores Fold as well.
        if (HeldOpen)
          return;
        _openedByCortex = false;
        Fold();
        return;
      case IslandMenuItemKind.Interrupt:
      case IslandMenuItemKind.Typing:
      case IslandMenuItemKind.Devices:
      case IslandMenuItemKind.Switcher:
      case IslandMenuItemKind.CallScreen:
      case IslandMenuItemKind.Look:
      case IslandMenuItemKind.ModeOff:
      case IslandMenuItemKind.StopTask:
        ChooseForCall(kind);
        return;
      // Parent and separator rows do nothing when chosen.
      case IslandMenuItemKind.Modes:
      case IslandMenuItemKind.Displays:
      case IslandMenuItemKind.Separator:
        return;
    }
    // Every other kind is raised to listeners.
    MenuChosen?.Invoke(kind);
  }

  void ChooseForCall(IslandMenuItemKind kind)
  {
    var view = _card.CallView;
    switch (kind)
    {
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
      case IslandMenuItemKind.Look:
        ShowLook();
        return;
      case IslandMenuItemKind.CallScreen:
        _card.SetFull(true);
        return;
      case IslandMenuItemKind.Devices:
        if (view.Call?.Devices is { } devices)
        {
          // Captured now, because the menu's close handler resets the field; the devices flyout
          // hands the keys back to this window once it closes.
          nint back = _menuKeysWith;
          AudioDeviceFlyout.ShowAtAsync(_card.MoreButton, devices,
            () => _queue.TryEnqueue(DispatcherQueuePriority.Low, () => HandKeysBack(back, "devices")));
        }
        return;
    }
  }

  void Pin(string? displayId) => _pin.Set(displayId);

  void OnPinChanged()
  {
    // Runs later on the window's queue, and is skipped once the island has closed.
    _queue.TryEnqueue(() =>
    {
      if (!_closed)
        _orb.PinDisplay(_pin.DisplayId);
    });
  }

  bool CanShowLook
    => _card.CallView.Call is { } call && IslandCallLines.LastLook(call.Transcript) is not null;

  void ShowLook()
  {
    if (_card.CallView.Call is not { } call || IslandCallLines.LastLook(call.Transcript) is not { } look)
      return;
    try
    {
      // The transcript's last look is a URI. Its local path is opened through the shell, and a
      // failure only writes to the log.
      Process.Start(new ProcessStartInfo(new Uri(look).LocalPath) { UseShellExecute = true });
    }
    catch (Exception ex)
    {
      AppLog.Write($"[island] what Cortex saw did not open: {ex.GetType().Name} outcome=error");
    }
  }
}
