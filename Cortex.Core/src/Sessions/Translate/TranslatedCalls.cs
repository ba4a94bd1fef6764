using Cortex.Core.Features.CallHistory;
using Cortex.Core.Features.CallHistory.Recovery;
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
    private readonly Dictionary<Guid, (TranslatedCall Call, string? Owner)> _held = [];
    private readonly HeldCallStore? _store;

    /// <summary>With a store, rows closed when the app goes outlive it and are offered again at the next start.</summary>
    public TranslatedCalls(HeldCallStore? store = null) => _store = store;

    /// <summary>Opens a fresh row for a translation outside a call; it is held until its saving is confirmed.</summary>
    public TranslatedCall Open(TranslateLanguagePair languages, Action<CallRecord>? save, string? owner)
    {
        var call = new TranslatedCall(languages, save);
        lock (_gate) _held[call.Id] = (call, owner);
        return call;
    }

    /// <summary>
    /// Offers the owner's held rows that have closed into a record again: a row already saved is
    /// dropped, any other goes to <paramref name="save"/>. Rows still running are left alone.
    /// </summary>
    public async Task RecoverAsync(string? owner, Func<Guid, bool> alreadySaved, Func<CallRecord, Task> save)
    {
        List<CallRecord> closed;
        lock (_gate)
        {
            closed = _held.Values
                .Where(held => held.Owner == owner && held.Call.Record is not null)
                .Select(held => held.Call.Record!)
                .ToList();
        }
        if (_store is not null)
            closed.AddRange(_store.Load(owner).Where(kept => closed.All(record => record.Id != kept.Id)));

        foreach (var record in closed)
        {
            if (alreadySaved(record.Id)) Forget(record.Id);
            else await save(record).ConfigureAwait(false);
        }
    }

    /// <summary>
    /// The app is going: every held row still running is ended, so it closes into its record and
    /// goes to its save now. Rows already closed are left for their saving to be confirmed.
    /// </summary>
    public void Flush()
    {
        List<TranslatedCall> running;
        lock (_gate)
        {
            running = _held.Values.Select(held => held.Call).Where(call => call.Record is null).ToList();
        }
        foreach (var call in running) call.End();

        if (_store is null) return;
        List<(CallRecord Record, string? Owner)> closed;
        lock (_gate)
        {
            closed = _held.Values.Where(held => held.Call.Record is not null).Select(held => (held.Call.Record!, held.Owner)).ToList();
        }
        foreach (var (record, owner) in closed) _store.Keep(record, owner);
    }

    /// <summary>The row's record is saved: it is no longer held.</summary>
    public void Forget(Guid id)
    {
        lock (_gate) _held.Remove(id);
        _store?.Drop(id);
    }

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
        if (handed is not null)
        {
            lock (_gate) _held[handed.Id] = (handed, owner);
            handed.SaveWith(save);
        }
        else save(record);
    }
}
