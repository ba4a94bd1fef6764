using Cortex.App.Modes;

namespace Cortex.App.Island;

public sealed partial class DockedOrbIsland
{
  /// <summary>
  /// Draws the state on the orb and what sits beside it: its live colour, activity and level, the work
  /// ring, the mute, whether it needs the person, which pieces may show beside it, the corner badge and
  /// what a screen reader hears.
  /// </summary>
  void ApplyLook()
  {
    if (_closed)
      return;
    var state = _state;
    bool folded = _phase is IslandPhase.Folded or IslandPhase.Folding;
    var live = DockedOrbLiveMode.Of(state, _callMode ?? CortexMode.Voice);
    _orb.SetLiveMode(live);
    var (activity, level) = DockedOrbShows.Activity(state, live, _dictation?.Hearing);
    _orb.SetActivity(activity);
    // While the dictation meter runs it sets the level itself.
    if (_dictation is not { Hearing: true, Level: not null })
      _orb.SetLevel(level);
    var ring = _rings
      ? ReduceMotion ? DockedOrbWork.Ring.Still : DockedOrbWork.Ring.Turning
      : DockedOrbWork.RingFor(state.Glyph, ReduceMotion);
    if (ring != _ring)
    {
      _ring = ring;
      _orb.SetWork(ring);
    }
    _orb.SetMuted(state.Muted);
    _orb.SetAttention(DockedOrbShows.NeedsYou(state, _card.CallView.Waiting is not null,
                                              CardUp && _content == IslandPanelContent.Call));
    // Beside the folded orb only: the call's pill with no dictation, the recording capsule, the listen
    // card; the ask label goes with a meeting that is up.
    bool pill = folded && _dictation is null;
    // The pill restarts its settle on every set, so it is set only on a change.
    if (_pill.Allowed != pill)
      _pill.Allowed = pill;
    _rec.Allowed = folded && _dictation is null;
    _listen.Allowed = folded;
    _askLabel.Allowed = _listening is { IsUp: true };
    ApplyBadge(state, folded);
    Speak(state, folded, ring);
  }
}
