using Cortex.Core.Features.CallHistory;
using Cortex.Core.Voice;

namespace Cortex.Core.Sessions.Translate;

/// <summary>
/// The translated calls being kept: a live call's archive row handed over to the translation that
/// takes its place, so the call is saved once, at the translation's end, with the call's lines first.
/// </summary>
public sealed class TranslatedCalls
{
    private readonly object _gate = new();
    private readonly Dictionary<CallEngine, TranslatedCall> _handed = new(ReferenceEqualityComparer.Instance);

    /// <summary>Opens a fresh row for a translation outside a call.</summary>
    public TranslatedCall Open(TranslateLanguagePair languages, Action<CallRecord>? save, string? owner) =>
        new(languages, save);

    /// <summary>
    /// Hands the engine's call over to a translation: the row the translation records into, the
    /// call's own lines carried ahead. The same engine again gets the same row.
    /// </summary>
    public TranslatedCall? HandOver(CallEngine engine, TranslateLanguagePair languages)
    {
        lock (_gate)
        {
            if (_handed.TryGetValue(engine, out var held)) return held;
            var call = new TranslatedCall(languages);
            call.Carry(engine.State.Entries
                .Where(entry => entry.Role != EntryRole.Status)
                .Select(entry => new CallRecordEntry(entry.Role == EntryRole.User ? "user" : "assistant", entry.Text)));
            _handed[engine] = call;
            return call;
        }
    }

    /// <summary>Takes a handover back, so the call saves on its own; false when it was not this one's.</summary>
    public bool Withdraw(CallEngine engine, TranslatedCall call)
    {
        lock (_gate)
        {
            if (!_handed.TryGetValue(engine, out var held) || !ReferenceEquals(held, call)) return false;
            _handed.Remove(engine);
            return true;
        }
    }

    /// <summary>Drops an engine's handover without saving; whether there was one.</summary>
    public bool Discard(CallEngine engine)
    {
        lock (_gate) return _handed.Remove(engine);
    }

    /// <summary>
    /// A call finished: saved as it is, unless it was handed over, when its translation saves it.
    /// </summary>
    public void Finished(CallEngine engine, CallRecord record, Action<CallRecord> save, string? owner)
    {
        TranslatedCall? handed;
        lock (_gate)
        {
            if (_handed.Remove(engine, out handed)) { }
        }
        if (handed is not null) handed.SaveWith(save);
        else save(record);
    }
}
