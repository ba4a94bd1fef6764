using Cortex.App.Composition;
using Cortex.App.Theme;
using Microsoft.UI.Dispatching;
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Automation;
using Microsoft.UI.Xaml.Controls;
using Microsoft.UI.Xaml.Controls.Primitives;
using Microsoft.UI.Xaml.Input;
using Microsoft.UI.Xaml.Media;

namespace Cortex.App.Island;

public sealed partial class DockedOrbIsland
{
  /// <summary>
  /// A popup other than a tooltip (a menu or flyout) open in the orb's window.</summary>
  bool PopupUp()
    => _orb.Content.XamlRoot is { } root &&
       VisualTreeHelper.GetOpenPopupsForXamlRoot(root).Any(popup => popup.Child is not ToolTip);

  /// <summary>The app in front keeps the keyboard: desktop mode is acting, or the visible call
  /// screen is waiting on something that does not take the keyboard. Asked fresh each time.</summary>
  bool KeepsAppInFront
    => _state.DesktopModeActs ||
       (_card.CallView.Visibility == Visibility.Visible &&
        _card.CallView.Waiting is { } waiting && !IslandWaitings.TakesKeyboard(waiting));

  /// <summary>True while keys taken to type are held against the window's keyboard-free state.</summary>
  bool _heldForTyping;

  /// <summary>The open card, opened for Cortex or from a desktop pick, takes the keyboard only to
  /// type. Cleared when the card folds.</summary>
  bool _cardKeysOnlyToType;

  /// <summary>
  /// True when the full-screen reading does not take the keys on open, or when the card was opened
  /// only to type.
  /// </summary>
  bool KeysOnlyToType => !_fullScreen.TakesKeyboardOnOpen || _cardKeysOnlyToType;
  /// <summary>
  /// Holding for typing lets the window activate, unless the app in front keeps the keys.
  /// </summary>
  bool StaysUnactivated => KeepsAppInFront || (KeysOnlyToType && !_heldForTyping);
}
