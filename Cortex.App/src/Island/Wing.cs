/*
 * Chooses the one compact sign the island's wings show, and the meeting clock, from a single
 * IslandState. For walks its conditions in a fixed order and returns on the first match: a call
 * alert, then dictation, then a call, a leading meeting, desktop mode, offline, and last the idle
 * glyph. IsLive builds on that choice.
 */
namespace Cortex.App.Island;

/// Which compact glyph, if any, the wings show.
public enum IslandWingSign
{
    None,
    Meeting,
    Muted,
    Desktop,
    Call,
    Dictating,
    Working,
    Problem,
    Reconnecting,
    Waiting,
    Offline,
    Done,
    /// <summary>
    /// Failed shares Problem's value, so the two compare equal and a switch cannot have separate
    /// arms for them.
    /// </summary>
    Failed = Problem,
}

/// The wings' content rules (wing_sign, wing_is_live, wings_are_wide, meeting_clock).
public static class IslandWing
{
    public static IslandWingSign For(IslandState state)
    {
        if (state.CallAlert is not null)
        {
            return state.Reconnecting
                ? IslandWingSign.Reconnecting
                : IslandWingSign.Problem;
        }

        // With dictation shown below, dictation or a call gives no wing sign at all, even though
        // the checks after this would match it.
        if (state.DictationBelow && (state.Dictating || state.InCall || state.CallElsewhere))
        {
            return IslandWingSign.None;
        }

        if (state.Dictating)
        {
            return IslandWingSign.Dictating;
        }

        if (state.InCall || state.CallElsewhere)
        {
            return state.Muted ? IslandWingSign.Muted : IslandWingSign.Call;
        }

        // A meeting only signs while it leads; otherwise the check falls through to desktop mode,
        // offline and the glyph.
        if (state.MeetingLeads && state.Meeting is { } meeting)
        {
            return Recording(meeting);
        }

        if (state.DesktopModeActs)
        {
            return IslandWingSign.Desktop;
        }

        if (state.Offline is not null)
        {
            return IslandWingSign.Offline;
        }

        return state.Glyph switch
        {
            IslandGlyphState.Waiting => IslandWingSign.Waiting,
            IslandGlyphState.Working => IslandWingSign.Working,
            _ => IslandWingSign.None,
        };
    }

    public static bool IsLive(IslandState state)
    {
        return For(state) != IslandWingSign.None;
    }

    /// <summary>
    /// Reconnecting outranks Finishing, which outranks MicOff: a meeting that is both reconnecting
    /// and finishing shows Reconnecting.
    /// </summary>
    private static IslandWingSign Recording(IslandRecording meeting)
    {
        if (meeting.Reconnecting)
        {
            return IslandWingSign.Reconnecting;
        }

        if (meeting.Finishing)
        {
            return IslandWingSign.Working;
        }

        return meeting.MicOff ? IslandWingSign.Muted : IslandWingSign.Meeting;
    }

    /// Compact never hides a wing that has something to say (wings_are_wide).
    public static bool Wide(bool compact, IslandWingSign sign, bool hovered)
    {
        return !compact || sign != IslandWingSign.None || hovered;
    }

    /// The wings' running clock while a meeting leads, so the user never opens the orb to
    /// check a timer (island.rs: meeting_clock, MeetingIslandContent::clock).
    public static string? MeetingClock(IslandState state, DateTimeOffset now)
    {
        // Any meeting gets a clock, leading or not. The clock is the time elapsed since StartedAt,
        // formatted by TranscriptEntry.Clock.
        if (state.Meeting is not { } meeting)
        {
            return null;
        }

        return ViewModels.TranscriptEntry.Clock(now - meeting.StartedAt);
    }
}
