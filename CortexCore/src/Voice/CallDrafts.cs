namespace Cortex.Core.Voice;

/// <summary>
/// The drafts a call has put up for the person to check (a calendar change, an email reply), held
/// by id as the server sent them, with the way back to the server for the person's answer.
/// </summary>
public sealed class CallDrafts(Action<string> send, TimeProvider? clock = null, Action<string>? log = null)
{
    private readonly object _gate = new();
    private readonly Dictionary<string, string> _drafts = new(StringComparer.Ordinal);

    /// <summary>Raised after a draft comes, goes or all are cleared.</summary>
    public event Action? Changed;

    /// <summary>The drafts held now, by id.</summary>
    public IReadOnlyDictionary<string, string> Held
    {
        get { lock (_gate) return new Dictionary<string, string>(_drafts, StringComparer.Ordinal); }
    }

    /// <summary>Holds a draft the server sent, replacing an earlier one with the same id.</summary>
    public void Receive(string id, string json)
    {
        lock (_gate) _drafts[id] = json;
        log?.Invoke($"draft {id} at {(clock ?? TimeProvider.System).GetUtcNow():O}");
        Changed?.Invoke();
    }

    /// <summary>Sends the person's answer for a draft and lets it go.</summary>
    public void Answer(string id, string answerJson)
    {
        bool had;
        lock (_gate) had = _drafts.Remove(id);
        if (!had) return;
        send(answerJson);
        Changed?.Invoke();
    }

    /// <summary>Lets every draft go.</summary>
    public void Clear()
    {
        lock (_gate) _drafts.Clear();
        Changed?.Invoke();
    }
}
