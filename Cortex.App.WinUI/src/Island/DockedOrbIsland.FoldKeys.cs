using Cortex.App.Composition;
using Microsoft.UI.Dispatching;
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Automation;
using Microsoft.UI.Xaml.Input;
using Microsoft.UI.Xaml.Media;

namespace Cortex.App.Island;

public sealed partial class DockedOrbIsland
{
  void InitKeyboard()
  {
    /* A focus sink in the orb window: taking the keyboard focuses it, so the keys reach the
       orb's accelerators. Hidden from automation. */
    AutomationProperties.SetAccessibilityView(_sink, Microsoft.UI.Xaml.Automation.Peers.AccessibilityView.Raw);
    // Added after the other pieces, at zero size, so it takes focus without being seen.
    _orb.Content.Children.Add(_sink);
    /* Escape and Ctrl+M fold the open panel. */
    _orb.Content.KeyboardAcceleratorPlacementMode = KeyboardAcceleratorPlacementMode.Hidden;
    foreach (var (key, modifiers) in new[] {
      (global::Windows.System.VirtualKey.Escape, global::Windows.System.VirtualKeyModifiers.None),
      (global::Windows.System.VirtualKey.M,      global::Windows.System.VirtualKeyModifiers.Control) })
    {
      var accelerator = new KeyboardAccelerator { Key = key, Modifiers = modifiers };
      accelerator.Invoked += OnFoldKey;
      _orb.Content.KeyboardAccelerators.Add(accelerator);
    }
    _orb.Window.Activated += (_, args) =>
    {
      // Any activation other than Deactivated is reported to the keyboard return.
      if (args.WindowActivationState != WindowActivationState.Deactivated)
        _keyboardReturn.Activated();
      else
      {
        SeeForeground();
        /* The keys left the orb's window: an open panel folds if they left for good. */
        if (_phase == IslandPhase.Open)
          _queue.TryEnqueue(DispatcherQueuePriority.Low, FoldIfLeft);
      }
    };
    /* Faster while the panel is up, where the foreground checks are what tell it to fold. */
    _watch = _queue.CreateTimer();
    _watch.Interval = RestingWatch;
    _watch.IsRepeating = true;
    _watch.Tick += (_, _) => Watch();
  }

  void SeeForeground() => _keyboardReturn.Saw(TopNative.Foreground(), TopNative.OwnsForeground(_orb.Hwnd));

  void OnFoldKey(KeyboardAccelerator sender, KeyboardAcceleratorInvokedEventArgs args)
  {
    // Only an open panel folds by key.
    if (_phase != IslandPhase.Open)
      return;  /* a window still settling */
    bool escape = sender.Key == global::Windows.System.VirtualKey.Escape;
    /* Escape over an open popup closes that, not the panel. */
    if (escape && PopupUp())
      return;
    // Marked handled only after the popup check, so an open popup still gets its Escape.
    args.Handled = true;
    // Only Escape goes to the card's content first; Ctrl+M always folds.
    if (escape && CardUp && EscapeContent())
      return;  /* the card's own content took the Escape */
    if (HeldOpen)
      return;
    _openedByCortex = false;
    Fold();
  }

  /// <summary>Escape from the open call screen or meeting: the docked window's own inline
  /// rows get first crack.</summary>
  bool EscapeContent() => _content switch
  {
    IslandPanelContent.Call => !_card.IsFullCall && _card.CallView.Escape(),
    IslandPanelContent.Meeting => _card.MeetingView.Escape(),
    _ => false,
  };
}
