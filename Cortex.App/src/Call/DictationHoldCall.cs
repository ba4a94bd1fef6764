using Cortex.App.ViewModels;

namespace Cortex.App.Call;

/// <summary>
/// The window under the hold. On the real call, over the wire.
/// </summary>
public sealed class DictationHoldCall(
    CallViewModel call,
    Func<bool> startInDictation,
    Func<TimeSpan, bool> captureSettled,
    Func<bool> offlineCommandsOn,
    Action stopOfflineCommands,
    Func<bool> cutOverFromTranslate) : IDictationHoldCall
{
    public bool IsUp => call.IsActive;

    public bool IsLive => call.Phase == CallPhase.Live;

    public bool IsMuted => call.IsMuted;

    public bool Dictating => call.HasCaptureLine;

    public bool DictationWaiting => call.CapturePaused;

    public bool OfflineCommandsOn => offlineCommandsOn();

    public bool Translating => call.TranslateModeOn;

    public void StopOfflineCommands() => stopOfflineCommands();

    public bool StartInDictation() => startInDictation();

    public void SetMuted(bool muted) => call.SetMicMuted(muted);

    public void ToggleDictation()
    {
        // When the translate cut-over returns true it has taken the press, and the call's own
        // dictation toggle is skipped.
        if (!cutOverFromTranslate())
        {
            call.ToggleDictation();
        }
    }

    /// <summary>
    /// The task from EndAsync is discarded, so this returns before the call has ended.
    /// </summary>
    public void HangUp() => _ = call.EndAsync();

    public bool CaptureSettled(TimeSpan quiet) => captureSettled(quiet);

    /// <summary>
    /// Holds the window up while the call changes, ends the hold when it leaves, and unsubscribes
    /// when the call resets. Returns the tear-down.
    /// </summary>
    public static Action Follow(CallViewModel call, DictationHold hold)
    {
        // The returned action removes exactly these two handlers; call it when the call resets, or
        // the hold keeps hearing a call it no longer follows.
        call.PropertyChanged += Changed;
        call.Ended += hold.CallEnded;
        return () =>
        {
            call.PropertyChanged -= Changed;
            call.Ended -= hold.CallEnded;
        };

        void Changed(object? sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            // Only Snapshot and IsActive changes reach the hold; every other property change is
            // ignored.
            if (e.PropertyName is nameof(CallViewModel.Snapshot) or nameof(CallViewModel.IsActive))
            {
                hold.CallChanged();
            }
        }
    }
}
