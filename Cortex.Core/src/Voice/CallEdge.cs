namespace Cortex.Core.Voice;

/// <summary>
/// Who answers the current call, as it moves: undecided (null), this PC's edge (true) or the cloud
/// (false). Each change is raised once.
/// </summary>
public sealed class CallEdge
{
    private readonly object _gate = new();
    private bool? _answering;

    public bool? Answering
    {
        get { lock (_gate) return _answering; }
    }

    /// <summary>Raised with the new answer on each change.</summary>
    public event Action<bool?>? Changed;

    /// <summary>Moves to <paramref name="answering"/>; nothing happens when it is already there.</summary>
    public void Advance(bool? answering)
    {
        lock (_gate)
        {
            if (_answering == answering) return;
            _answering = answering;
        }
        Changed?.Invoke(answering);
    }
}
