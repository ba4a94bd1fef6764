using Cortex.Core.Voice;

namespace Cortex.Core.Features.CallHistory;

/// <summary>
/// Follows one call's states and, when the call ends, turns its transcript into a
/// <see cref="CallRecord"/> (once per call; a call that never went live leaves nothing).
/// </summary>
public sealed class CallRecorder
{
    private DateTimeOffset? _started;
    private bool _live;
    private bool _ended;

    /// <summary>The call ended; its record.</summary>
    public event Action<CallRecord>? Ended;

    /// <summary>One state of the call, in order.</summary>
    public void Observe(CallState state)
    {
        if (_ended) return;
        if (state.Phase is CallPhase.Connecting or CallPhase.Live or CallPhase.Reconnecting)
        {
            _started ??= DateTimeOffset.Now;
            _live |= state.Phase == CallPhase.Live;
            return;
        }

        if (state.Phase != CallPhase.Ended || !_live) return;
        _ended = true;
        var entries = state.Entries
            .Where(entry => entry.Role != EntryRole.Status && !string.IsNullOrWhiteSpace(entry.Text))
            .Select(entry => new CallRecordEntry(entry.Role == EntryRole.User ? "user" : "assistant", entry.Text))
            .ToArray();
        Ended?.Invoke(new CallRecord(Guid.NewGuid(), _started ?? DateTimeOffset.Now, CallRecordKind.Assistant,
            state.Error is null ? "completed" : "error", entries));
    }
}
