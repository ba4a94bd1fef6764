/*
 * Moves the island between phases and reapplies its look on every change, drops everything the
 * window followed once it closes, and runs delayed work now or through the one-shot scheduler.
 */
namespace Cortex.App.Island;

public sealed partial class DockedOrbIsland
{
  void SetPhase(IslandPhase phase)
  {
    if (phase == _phase)
      return;
    _phase = phase;
    // Reaching Folded always makes the window non-activating again.
    if (phase == IslandPhase.Folded)
      _orb.Floating.SetNoActivate(true);
    WithholdLine();
    ApplyLook();
  }

  void OnClosed()
  {
    _closed = true;
    _pin.Changed -= OnPinChanged;
    StopWatch();
    _dictationMeter?.Stop();
    _dictationMeter = null;
    _dictation = null;
    /* The window is gone: nothing it showed is followed any longer. */
    FollowCallForKeyboard(null);
    _card.CallView.Call = null;
    _card.CallContent = null;
    _card.MeetingView.Meeting = null;
    _rec.Meeting = _listen.Meeting = _askLabel.Meeting = null;
    WatchListening(null);
    _arc.Picker = null;
    _later.StopAll();
  }

  void Later(double seconds, Action then)
  {
    // A zero or negative delay runs synchronously, right here.
    if (seconds <= 0)
    {
      then();
      return;
    }
    _later.After(seconds, then);
  }
}
