namespace Cortex.App.Modes.Tour;

/// <summary>
/// How long since the reader last did anything the tour counts as doing something. Any
/// input restarts the wait.
/// </summary>
/// <remarks>
/// Input, speech and work are reported by the watchers; while something is busy the
/// reader is never idle.
/// </remarks>
public sealed class ModeTourIdle(TimeProvider time)
{
    /// <summary>How long is too long to wait.</summary>
    public const int IdleSeconds = 45;

    private TimeProvider time = time;
    /// <summary>
    /// The wait starts from construction, not from the first input.
    /// </summary>
    private DateTimeOffset lastActive = time.GetUtcNow();

    /// <summary>True once that many seconds have passed with nothing counted and nothing working.</summary>
    public bool IsIdle => !busy && time.GetUtcNow() - lastActive >= TimeSpan.FromSeconds(IdleSeconds);

    /// <summary>The reader did something — a recorded keypress or pointer, or anything else counted.</summary>
    public void Input() => Active(time.GetUtcNow());

    /// <summary>Input recorded a while ago; counts only when later than the last activity.</summary>
    public void Input(TimeSpan ago)
    {
        var at = time.GetUtcNow();
        // Negative ages and input older than the last activity are ignored. Example: with the last
        // activity 10 s ago, input 4 s ago moves it forward, while input 12 s ago changes nothing.
        if (ago < TimeSpan.Zero || ago >= at - lastActive) return;
        lastActive = at - ago;
    }

    /// <summary>She spoke, or the microphone measured her doing so.</summary>
    public void Voice() => Active(time.GetUtcNow());

    /// <summary>Something is working — not idle. The wait restarts when the work ends.</summary>
    public void Busy(bool isBusy)
    {
        // The 45 s wait counts from when the work ended, not from the last input before it.
        if (busy && !isBusy) lastActive = time.GetUtcNow();
        busy = isBusy;
    }

    /// <summary>A fresh screen — the wait starts over.</summary>
    public void Reset() { busy = false; lastActive = time.GetUtcNow(); }

    /// <summary>
    /// Activity never moves backward in time.
    /// </summary>
    private void Active(DateTimeOffset at) { if (at > lastActive) lastActive = at; }

    private bool busy;
}
