using Cortex.App.Modes;
using Cortex.Core.Appearance.Orb;

namespace Cortex.App.Island;

/// <summary>Orb glow for an in-progress surface.</summary>
public static class OrbGlows
{
    /// <summary>Glow colour for the mode owning live work.</summary>
    public static OrbGlow Glow(this CortexMode mode) => mode switch
    {
        CortexMode.Translate => OrbGlow.Indigo,
        CortexMode.Dictate => OrbGlow.Amber,
        CortexMode.Desktop => OrbGlow.Green,
        CortexMode.Meeting => OrbGlow.Crimson,
        _ => OrbGlow.Off,
    };
}

/// <summary>Which live work colours the docked orb.</summary>
public readonly record struct DockedOrbLiveMode(
    bool Dictating,
    bool MeetingRecording,
    bool CallLive,
    CortexMode CallMode,
    bool DesktopActs = false)
{
    /// <summary>The mode whose work is live.</summary>
    public CortexMode? Mode =>
        Dictating ? CortexMode.Dictate :
        MeetingRecording ? CortexMode.Meeting :
        CallLive ? CallMode :
        DesktopActs ? CortexMode.Desktop :
        null;

    /// <summary>The live mode's glow.</summary>
    public OrbGlow Glow => Mode is { } m ? m.Glow() : OrbGlow.Off;

    /// <summary>Whether a <i>Rest.Lit</i> glow is this live work.</summary>
    public bool LitAtRest => Mode is CortexMode.Meeting || Mode is CortexMode.Desktop && !CallLive;

    /// <summary>Reads live work from state; a meeting mid stop-to-summary no longer counts as recording.</summary>
    public static DockedOrbLiveMode Of(IslandState state, CortexMode callMode)
    {
        // A call counts only when dictation is not below it. Otherwise CallMode is recorded as
        // Off.
        bool call = (state.InCall || state.CallElsewhere) && !state.DictationBelow;
        bool dictating = state.Dictating;
        IslandRecording? meeting = state.Meeting;
        // A finishing meeting is not counted. In Mode, dictation still outranks meeting, call and
        // desktop.
        return new DockedOrbLiveMode(dictating, meeting is not null && !meeting.Finishing,
            call, call ? callMode : CortexMode.Off, state.DesktopModeActs);
    }
}
