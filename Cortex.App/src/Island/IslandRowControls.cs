namespace Cortex.App.Island;

/// <summary>How the island's control row reads the state: whether its mic and voice pills show
/// off, and what a press on the orb does.</summary>
public static class IslandRowControls
{
    /// <summary>
    /// The mic is off: a call's (here or elsewhere) own mute; else a leading meeting's mic; else,
    /// with nothing live, the wake word being off.
    /// </summary>
    public static bool MicOff(IslandState state) =>
        state.InCall || state.CallElsewhere ? state.Muted
        : state.MeetingLeads ? state.Meeting!.MicOff
        : !state.WakeWordEnabled;

    /// <summary>
    /// The assistant's voice is off: the live call's or meeting's output mute; with nothing live,
    /// the wish that the next call start silent.
    /// </summary>
    public static bool VoiceOff(IslandState state) =>
        state.InCall || state.CallElsewhere || state.MeetingLeads ? state.OutputMuted : state.NextCallSoundOff;

    /// <summary>A press on the orb ends the island's call, shows a leading meeting, or starts a call.</summary>
    /// <summary>The sign the folded orb's corner badge wears: the wings' sign while folded, none while open.</summary>
    public static IslandWingSign Badged(IslandState state, bool folded) => folded ? IslandWing.For(state) : IslandWingSign.None;

    public static IslandOrbPress OrbPress(IslandState state) =>
        state.InCall ? IslandOrbPress.EndCall
        : state.MeetingLeads ? IslandOrbPress.Meeting
        : IslandOrbPress.StartCall;
}
