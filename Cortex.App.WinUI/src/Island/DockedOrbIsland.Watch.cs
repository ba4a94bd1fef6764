namespace Cortex.App.Island;

public sealed partial class DockedOrbIsland
{
  /// <summary>One sample per tick, at the cadence the open window needs.</summary>
  void Watch()
  {
    // 50 ms while the card opens or is open, 250 ms otherwise; the interval is set only when it
    // differs.
    var wanted = _phase is IslandPhase.Opening or IslandPhase.Open ? OpenWatch : RestingWatch;
    if (_watch!.Interval != wanted)
      _watch.Interval = wanted;
    SeeForeground();
    FollowFullScreen();
    if (_phase == IslandPhase.Open)
      FoldOnPressOutside();
    if (CardUp && !_cardArmed)
      ArmOnDwell();
  }
}
