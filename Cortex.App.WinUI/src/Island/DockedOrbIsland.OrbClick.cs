using Cortex.App.Composition;
using Cortex.App.Theme;
using Microsoft.UI.Xaml.Controls;
using Microsoft.UI.Xaml.Input;

namespace Cortex.App.Island;

public sealed partial class DockedOrbIsland
{
  void OnOrbClicked()
  {
    /* A dictation running through the orb: the click stops it. */
    if (_dictation is { Stop: { } stop } controls)
    {
      // Only a stop that does not cancel is logged.
      if (!controls.StopCancels)
        AppLog.Write("[ptt] orb pressed outcome=stopped");
      stop();
      return;
    }

    /* Read before anything changes, for the log. */
    var phase = _phase;
    bool picking = _arc.IsOpen;

    /* A meeting open: the orb toggles the listen/ask label; a shown label is hidden again. */
    if ((CardUp && !_arc.IsOpen && _content == IslandPanelContent.Meeting && _askLabel.CanReveal) ||
        _askLabel.IsShown)
    {
      LogClick(_askLabel.IsShown ? "askLabelHide" : "askLabelShow", phase, picking);
      _askLabel.Toggle();
      return;
    }

    if (HeldOpen)   /* the meeting's own card: nothing the orb does folds it away */
    {
      LogClick("ignore", phase, picking);
      return;
    }

    /* The arc or a card up: the click folds it. Folded: the click opens. */
    if (_arc.IsOpen || CardUp)
    {
      LogClick("fold", phase, picking);
      _openedByCortex = false;
      Fold();
    }
    else if (_phase != IslandPhase.Folded)
    {
      LogClick("ignore", phase, picking);
    }
    else
    {
      _openedByCortex = false;
      // Handlers set OpenPanel; leaving it false brings the call forward instead.
      var args = new IslandClickedEventArgs { CallDocked = _state.InCall };
      Clicked?.Invoke(this, args);
      LogClick(!args.OpenPanel ? "bringCallForward" :
               _content == IslandPanelContent.Modes ? "openModes" :
               _content == IslandPanelContent.Meeting ? "openMeeting" : "reopenCall",
               phase, picking);
      if (args.OpenPanel)
        Open();
    }
  }

  static void LogClick(string action, IslandPhase form, bool picking)
    => AppLog.Write($"[island] island click action={action} form={char.ToLowerInvariant(form.ToString()[0])}{form.ToString()[1..]} picking={(picking ? "true" : "false")}");
}
