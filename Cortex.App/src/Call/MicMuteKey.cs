using Cortex.App.ViewModels;

namespace Cortex.App.Call;

/// <summary>
/// Which open session the mic mute key means. A call first, because that is what almost always
/// holds the mic; then notes mode, which is a capture on its own and opens no call at all.
/// </summary>
public static class MicMuteKey
{
    /// <summary>
    /// The session a key press acts on. Null when nothing that could hold the mic is open, which
    /// is exactly what a mute key is meant to mean.
    /// </summary>
    public static CallViewModel? LiveSession(CallViewModel call, CallViewModel? notes)
    {
        // A live call wins even when notes is active too.
        if (call.IsActive)
        {
            return call;
        }

        // A null notes and an inactive one both give null.
        return notes?.IsActive == true ? notes : null;
    }

    /// <summary>
    /// True exactly when Press would act.
    /// </summary>
    public static bool AnyLive(CallViewModel call, CallViewModel? notes) => LiveSession(call, notes) is not null;

    /// <summary>
    /// Toggles the mic on whichever session is open. False leaves nothing touched, so the caller
    /// knows the key fell through.
    /// </summary>
    public static bool Press(CallViewModel call, CallViewModel? notes)
    {
        CallViewModel? session = LiveSession(call, notes);

        if (session is null)
        {
            return false;
        }

        // Always tagged Hotkey, because this is only reached from the key. The feedback speaks a
        // line only for that source.
        session.ToggleMute(ToggleSource.Hotkey);
        return true;
    }

    /// <summary>
    /// What the diagnostic log gets for a toggle, in the same shape as the pttState lines already
    /// there, so the two read together when something is off.
    /// </summary>
    public static string LogLine(bool muted, ToggleSource by) =>
        $"[mic] muted={(muted ? "true" : "false")} by={(by == ToggleSource.Hotkey ? "hotkey" : "button")}";
}
