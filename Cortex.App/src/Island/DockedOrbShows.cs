/*
 * Turns island state, the live call or meeting mode and an optional dictation hearing flag into
 * the docked Orb's activity and level, and decides whether the Orb should flag the user.
 */
using Cortex.App.Modes;
using Cortex.Core.Appearance.Orb;

namespace Cortex.App.Island;

/// <summary>What the docked Orb shows: its activity and level from
/// dictation, the call and the meeting state, and whether something needs the
/// user.</summary>
public static class DockedOrbShows
{
    /// <summary>
    /// Checked in order: a dictation hearing flag wins, then active dictation (paused shows
    /// Listening), then meeting mode or DictationBelow force Idle, then a live call turns Idle into
    /// Listening. Level stays NaN except for unpaused dictation or a live call.
    /// </summary>
    public static (OrbActivity Activity, double Level) Activity(
        IslandState state, DockedOrbLiveMode live, bool? dictationHears) =>
        dictationHears is { } hears
            ? (hears ? OrbActivity.Dictating : OrbActivity.Listening, double.NaN)
            : state.Dictating
                ? (state.CapturePaused ? OrbActivity.Listening : OrbActivity.Dictating, state.CapturePaused
                    ? double.NaN
                    : OrbLattice.MicrophoneLevel(state.Amplitude))
                : live.Mode == CortexMode.Meeting || state.DictationBelow
                    ? (OrbActivity.Idle, double.NaN)
                    : live.CallLive && state.Activity == OrbActivity.Idle
                        ? (OrbActivity.Listening, double.NaN)
                        : (state.Activity, live.CallLive ? state.OrbLevel : double.NaN);

    /// <summary>
    /// A waiting card counts only while callShown is false.
    /// </summary>
    public static bool NeedsYou(IslandState state, bool waitingCard, bool callShown) =>
        state.Glyph == IslandGlyphState.Waiting || (waitingCard && !callShown);
}
