using Cortex.App.Call;
using Cortex.App.ViewModels;
using Cortex.Core.Appearance.Orb;

namespace Cortex.App.Island;

/// <summary>The island's words about itself and the displays it can rest on.</summary>
public static class IslandCaption
{
    /// <summary>The call alert while a dropped call is coming back.</summary>
    public const string Reconnecting = "Reconnecting…";

    /// <summary>"Display 1 (main)", "Display 2".</summary>
    public static string DisplayName(int number, bool primary) =>
        primary ? $"Display {number} (main)" : $"Display {number}";

    /// <summary>The call alert once a call failed.</summary>
    public const string Failed = "Call failed";

    /// <summary>What the orb shows doing: the call's own activity while it has one, else working on a busy
    /// task, resting while a call waits in the queue, idle otherwise.</summary>
    public static OrbActivity Activity(bool inQueue, OrbActivity call, IslandGlyphState glyph) =>
        call != OrbActivity.Idle ? call
        : glyph == IslandGlyphState.Busy ? OrbActivity.Working
        : inQueue ? OrbActivity.Resting
        : OrbActivity.Idle;

    /// <summary>The alert over a call that is <paramref name="shown"/>: reconnecting or failed; null otherwise.</summary>
    public static string? CallAlert(bool shown, CallLineState state) =>
        !shown ? null
        : state == CallLineState.Reconnecting ? Reconnecting
        : state == CallLineState.Error ? Failed
        : null;

    /// <summary>Whether dictation's line says it is paused; false with no line.</summary>
    public static bool CapturePaused(string? captureLine) => captureLine is not null && CaptureText.IsPaused(captureLine);

    /// <summary>What a screen reader hears the orb is doing: a call alert first, then the call, a meeting,
    /// dictation, a call elsewhere, the mode's caption; empty when nothing is under way.</summary>
    public static string AccessibleValue(IslandState state) =>
        state.CallAlert
        ?? (state.InCall ? (state.Muted ? "In a call, muted" : "In a call")
        : state.MeetingLeads ? "Recording a meeting"
        : state.Dictating ? "Dictating"
        : state.CallElsewhere ? "In a call in the main window"
        : state.ModeCaption ?? "");
}
