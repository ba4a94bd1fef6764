namespace Cortex.App.Call;

/// <summary>
/// When the hold needs the periodic <see cref="Tick"/>: while anything it does is timed.
/// </summary>
public sealed partial class DictationHold
{
    /// <summary>
    /// The key is down or the gate closed (a hold to confirm, a missed release to catch), a
    /// release is winding down, a stop waits on dictation, or the key's call is being watched.
    /// </summary>
    public bool NeedsTicks =>
        Key.IsDown || gate.IsClosed || releasedAt.HasValue || stopWhenOnUntil.HasValue
        || stopSentAt.HasValue || keyCall;
}
