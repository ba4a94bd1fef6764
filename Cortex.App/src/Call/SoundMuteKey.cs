using Cortex.App.ViewModels;

namespace Cortex.App.Call;

/// <summary>
/// The sound mute key presses — which session needs no saying again, MicMuteKey already says it,
/// and the two are the same choice because the window Sound toggles is the one Mic does.
/// </summary>
public static class SoundMuteKey
{
    /// <summary>
    /// Toggles sound on whichever session is open. False leaves nothing touched, so the caller
    /// knows the key fell through.
    /// </summary>
    public static bool Press(CallViewModel call, CallViewModel? notes)
    {
        // The same choice as the mic key, so a live call wins over notes.
        var session = MicMuteKey.LiveSession(call, notes);

        if (session is null)
        {
            return false;
        }

        // Tagged Hotkey, which is the only source SoundMuteFeedback announces.
        session.ToggleSound(ToggleSource.Hotkey);
        return true;
    }

    /// <summary>
    /// What the diagnostic log gets for a toggle, in the same shape as the mic's own line, so the
    /// two read together when something is off.
    /// </summary>
    public static string LogLine(bool muted, ToggleSource by) =>
        $"[sound] muted={(muted ? "true" : "false")} by={(by == ToggleSource.Hotkey ? "hotkey" : "button")}";
}
