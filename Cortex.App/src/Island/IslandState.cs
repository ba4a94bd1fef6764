using Cortex.Core.Appearance.Orb;

namespace Cortex.App.Island;

/// <summary>
/// Everything the island draws at one moment: the glyph, the call in it or elsewhere, desktop
/// mode, the orb's activity and level, dictation, offline work, the mics, a meeting and the
/// wake word.
/// </summary>
public sealed record IslandState(
    IslandGlyphState Glyph,
    bool InCall,
    float Amplitude,
    bool AgentSpeaking,
    bool CallElsewhere,
    bool DesktopModeOn,
    bool DesktopModeTurningOff,
    string? ModeCaption,
    bool DesktopModeAsks,
    OrbActivity Activity,
    double OrbLevel,
    string? CallAlert,
    string? Capture,
    bool CapturePaused,
    bool Dictating,
    IslandOffline? Offline,
    bool Muted,
    bool OutputMuted,
    IslandRecording? Meeting,
    bool WakeWordEnabled,
    bool NextCallSoundOff,
    bool DictationBelow)
{
    /// <summary>Nothing under way: no call, no dictation, no meeting, no level.</summary>
    public static readonly IslandState Idle = new(
        IslandGlyphState.Idle, false, 0f, false, false, false, false, null, false,
        OrbActivity.Idle, double.NaN, null, null, false, false, null, false, false,
        null, false, false, false);

    /// <summary>The call alert is the one that says the call is coming back.</summary>
    public bool Reconnecting => CallAlert == IslandCaption.Reconnecting;

    /// <summary>A meeting records and no call, here or elsewhere, is ahead of it.</summary>
    public bool MeetingLeads => Meeting is not null && !InCall && !CallElsewhere;

    /// <summary>Desktop mode is on and not on its way off.</summary>
    public bool DesktopModeActs => DesktopModeOn && !DesktopModeTurningOff;
}
