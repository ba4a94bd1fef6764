using Cortex.App.Composition;
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Controls;
using Microsoft.UI.Xaml.Controls.Primitives;
using Microsoft.UI.Xaml.Input;
using Microsoft.UI.Xaml.Media;

namespace Cortex.App.Island;

public sealed partial class DockedOrbIsland
{
  /* A reveal while the card is still folding away is taken once the fold has finished. */
  bool AfterFold(System.Action again)
  {
    // Returns false outside Folding, so the caller goes ahead at once.
    if (_phase != IslandPhase.Folding)
      return false;
    EventHandler? once = null;
    // Unsubscribes before running, so the reveal runs once.
    once = (_, _) => { Shrunk -= once; again(); };
    Shrunk += once;
    return true;
  }
}
