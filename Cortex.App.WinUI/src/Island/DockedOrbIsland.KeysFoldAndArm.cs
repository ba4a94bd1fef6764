using System.Diagnostics;
using Cortex.App.Composition;
using Cortex.App.Modes;
using Cortex.App.ViewModels;
using Microsoft.UI.Dispatching;

namespace Cortex.App.Island;

public sealed partial class DockedOrbIsland
{
  /// <summary>Puts the keyboard back where a keyboard-free taking of it found it.</summary>
  void GiveKeyboardBack(string reason)
  {
    // With nothing held or borrowed, the no-activate state is left as it is.
    if (!_heldForTyping && !_keyboardReturn.Borrowed)
      return;
    _heldForTyping = false;
    // The window stops taking activation before the restore.
    _orb.Floating.SetNoActivate(true);
    nint back = (nint)_keyboardReturn.HandBack(TopNative.OwnsForeground(_orb.Hwnd));
    if (back == 0)
      return;   /* the keys have already left */
    _handedBackTo = back;   /* covers the window's activation confirming late */
    TopNative.Restore(back);
    AppLog.Write($"[island] keyboard handed back reason={reason} outcome={(TopNative.Foreground() == back ? "ok" : "refused")}");
  }

  /// <summary>True while keys handed back from the orb are still with the window they went to.</summary>
  bool HandedBack => _handedBackTo != 0 && TopNative.Foreground() == _handedBackTo;

  /// <summary>
  /// A call or meeting ending, or a dictation starting, gives typing's keys back; desktop mode
  /// starting to act hands the open card's keys back.
  /// </summary>
  void FollowStateForKeyboard(IslandState previous, IslandState state)
  {
    // Only one reason is given per state change, in this order.
    if (previous.InCall && !state.InCall)
      GiveKeyboardBack("call ended");
    else if (previous.Meeting is not null && state.Meeting is null)
      GiveKeyboardBack("meeting ended");
    else if (previous.Capture is null && state.Capture is not null)
      GiveKeyboardBack("dictation");
    if (previous.DesktopModeActs == state.DesktopModeActs)
      return;
    // Desktop mode starting to act takes the card's keys back, unless they are held for typing.
    if (state.DesktopModeActs && CardUp && !_heldForTyping)
      HandKeyboardBack();
    FollowWaiting();
  }

  CortexMode? _callMode;
  void FollowCallForKeyboard(CallViewModel? call) => Follow(ref _keyboardCall, call);

  /// <summary>
  /// Watches the call the card is showing, while the card shows it: the keyboard is taken while
  /// the user composes and goes back the moment typing is done.
  /// </summary>
  void Follow(ref CallViewModel? followed, CallViewModel? call)
  {
    // The same instance changes nothing. The old call is unsubscribed first, so a handler is never
    // added twice.
    if (ReferenceEquals(call, followed))
      return;
    if (followed is not null)
      followed.PropertyChanged -= OnCallForKeyboard;
    followed = call;
    if (call is not null)
      call.PropertyChanged += OnCallForKeyboard;
  }

  void OnCallForKeyboard(object? sender, System.ComponentModel.PropertyChangedEventArgs e)
  {
    if (e.PropertyName != nameof(CallViewModel.IsComposing) ||
        sender is not CallViewModel call)
      return;
    /* Deferred past the mouse release that set the composer. */
    _queue.TryEnqueue(DispatcherQueuePriority.Low, () =>
    {
      // Keys are taken only for an open card whose window is still keyboard-free.
      if (call.IsComposing && _phase == IslandPhase.Open && _orb.Floating.NoActivate)
        TakeKeyboardToType("typing");
      else if (!call.IsComposing)
        GiveKeyboardBack("typing done");
    });
  }

  /// <summary>
  /// Fold-on-leave, for when the window did get the keyboard: the foreground has already gone
  /// elsewhere when this runs. Held while the orb's menu is open.
  /// </summary>
  void FoldIfLeft()
  {
    // Stays open with the menu up, while folding on outside is off, with the orb still in front,
    // while a typed draft is kept, while the keys handed back are still there, or while held.
    if (_phase != IslandPhase.Open || _menu.IsOpen || !IslandFold.OnOutside(_state) || TopNative.OwnsForeground(_orb.Hwnd) ||
        _card.CallView.KeepsTypedDraft || HandedBack || HeldOpen)
      return;
    Fold();
  }

  /// <summary>
  /// The mouse press that leaves a non-activating window under it: the window never sees it as
  /// its own input, so it is polled instead, only while the panel is up.
  /// </summary>
  void FoldOnPressOutside()
  {
    // Ignored without a button down, or with the press on the orb's own window.
    if (_menu.IsOpen || !IslandFold.OnOutside(_state) || !MenuNative.ButtonDown() || TopNative.OwnsWindowUnderCursor(_orb.Hwnd) ||
        _card.CallView.KeepsTypedDraft || HeldOpen)
      return;
    _openedByCortex = false;
    Fold();
  }

  /// <summary>
  /// Arms the card once the cursor has rested on the orb or the card for a moment.
  /// </summary>
  void ArmOnDwell()
  {
    if (_orb.Display is not { } display)
      return;
    var cursor = IslandNative.CursorDips(display.Scale);
    var cardPoint = _orb.FromDisplayDips(new IslandPoint(cursor.X, cursor.Y));
    var orbCenter = _orb.Center;
    // Example: OrbSize 56 gives a 34 radius, 6 past the orb's edge.
    double orbRadius = _orb.OrbSize / 2 + 6;
    bool inside = Math.Pow(cardPoint.X - orbCenter.X, 2) +
                  Math.Pow(cardPoint.Y - orbCenter.Y, 2) <= orbRadius * orbRadius ||
                  _cardRect?.Contains(cardPoint) == true;
    if (!inside)
    {
      _dwellSince = null;
      return;
    }
    // The dwell starts on the first tick inside. Leaving resets it.
    var since = _dwellSince ??= Stopwatch.GetTimestamp();
    if (Stopwatch.GetElapsedTime(since) >= ArmAfter)
      SetArmed(true);
  }

  /// <summary>
  /// Whether the card takes clicks; an unarmed card lets them through.
  /// </summary>
  void SetArmed(bool armed)
  {
    _cardArmed = armed;
    // Arming or disarming restarts any dwell.
    _dwellSince = null;
    _card.IsHitTestVisible = armed;
    _orb.SetCardArmed(armed);
    ApplyInteractive();
  }
}
