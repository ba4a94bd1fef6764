namespace Cortex.Core.CallKey;

/// <summary>
/// A dictation start the key sent and has not yet seen arrive. It is waited for
/// <see cref="WaitFor"/>; after that it is given up.
/// </summary>
public sealed class DictationKeyStart(TimeProvider time)
{
    /// <summary>How long a start on its way is waited for.</summary>
    public static readonly TimeSpan WaitFor = TimeSpan.FromSeconds(8);

    private DateTimeOffset? startedAt;

    /// <summary>A start was sent.</summary>
    public void Started() => startedAt = time.GetUtcNow();

    /// <summary>The start arrived, or the call it was for went away.</summary>
    public void Ended() => startedAt = null;

    /// <summary>
    /// Whether a start is still on its way: sent, not yet seen (dictation is off), and inside
    /// <see cref="WaitFor"/>.
    /// </summary>
    public bool Holds(bool dictating) =>
        !dictating && startedAt is { } at && time.GetUtcNow() - at < WaitFor;
}
