using Cortex.Core.Features.CallHistory;

namespace Cortex.Core.Sessions.Translate;

/// <summary>
/// A translated conversation's archive row: the pair it ran on and the turns that landed, closed
/// once into a call record that goes to whoever saves it.
/// </summary>
public sealed class TranslatedCall(TranslateLanguagePair languages, Action<CallRecord>? save = null)
{
    private readonly object _gate = new();
    private readonly List<TranslateTurn> _turns = [];
    private readonly List<CallRecordEntry> _before = [];
    private bool _ended;
    private Action<CallRecord>? _save = save;

    public Guid Id { get; } = Guid.NewGuid();

    public DateTimeOffset StartTime { get; } = DateTimeOffset.UtcNow;

    public TranslateLanguagePair Languages { get; private set; } = languages;

    /// <summary>The record it closed into, once ended.</summary>
    public CallRecord? Record { get; private set; }

    /// <summary>Records the pair the conversation moved to.</summary>
    public void UseLanguages(TranslateLanguagePair pair)
    {
        lock (_gate) Languages = pair;
    }

    /// <summary>Takes the conversation's final turns as they stand; interim ones are left out.</summary>
    public void Observe(IReadOnlyList<TranslateTurn> turns)
    {
        lock (_gate)
        {
            if (_ended) return;
            _turns.Clear();
            _turns.AddRange(turns.Where(turn => turn.Final));
        }
    }

    /// <summary>Carries the lines of the call this conversation took over, ahead of its own.</summary>
    public void Carry(IEnumerable<CallRecordEntry> entries)
    {
        lock (_gate) _before.AddRange(entries);
    }

    /// <summary>Closes the row into a record and saves it; a second end does nothing.</summary>
    public void End()
    {
        CallRecord record;
        lock (_gate)
        {
            if (_ended) return;
            _ended = true;
            var entries = _before.Concat(_turns.Select(turn => new CallRecordEntry(
                turn.FromCortex ? "assistant" : turn.FromYou ? "user" : "other",
                turn.Translated is null ? turn.Heard : turn.Heard + " — " + turn.Translated))).ToArray();
            record = new CallRecord(Id, StartTime, CallRecordKind.Assistant, "completed", entries,
                Title: $"Translation {Languages.Yours}–{Languages.Theirs}");
            Record = record;
        }
        Action<CallRecord>? saving;
        lock (_gate) saving = _save;
        saving?.Invoke(record);
    }

    /// <summary>Gives a handed-over row the save of the call it took over; an ended row saves at once.</summary>
    internal void SaveWith(Action<CallRecord> save)
    {
        CallRecord? ended;
        lock (_gate)
        {
            _save = save;
            ended = Record;
        }
        if (ended is not null) save(ended);
    }
}
