using Cortex.App.Theme;

namespace Cortex.App.Island;

public sealed partial class DockedOrbWindow
{
    /// <summary>The size the orb is drawn at, in DIPs: larger while live.</summary>
    public double OrbSize => _live ? _tuning.LiveSize : _tuning.HomeSize;

    /// <summary>Where the orb is: at home, or moved aside for a card or the arc.</summary>
    public DockedOrbPlace Place => _place;
    /// <summary>
    /// Read live from the shared setting, which OnMotionSettingChanged reapplies to the ring and
    /// the track.
    /// </summary>
    public bool ReduceMotion => OrbMotionSetting.ReduceMotion;
    public bool PointerOverOrb => _pointerOver;

    /// <summary>The background the orb sits on: the forced one if there is one, otherwise the one
    /// sampled behind it.</summary>
    public DockedOrbBackground Background => _forcedBackground ?? _background;
}
