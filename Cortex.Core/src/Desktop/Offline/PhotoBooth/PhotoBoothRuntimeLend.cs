namespace Cortex.Core.Desktop.Offline.PhotoBooth;

/// <summary>
/// The voice runtime lent to the photo booth: reserved when the booth asks for the card, released
/// when memory is short, and given back when the booth closes. A return that comes while the
/// release is still running brings the runtime back once the release is done.
/// </summary>
public sealed class PhotoBoothRuntimeLend
{
    private readonly object gate = new();
    private bool held;
    private bool lent;
    private bool releasing;
    private Action? back;

    /// <summary>Whether the booth holds the runtime: the voice runtime must not be started.</summary>
    public bool Held
    {
        get { lock (gate) return held; }
    }

    /// <summary>The booth asks for the card: the runtime is held from now on.</summary>
    public void Reserve()
    {
        lock (gate) held = true;
    }

    /// <summary>
    /// Lends the runtime: holds it and runs <paramref name="release"/>. When the booth has already
    /// closed by the time the release is done, <paramref name="back"/> brings it back at once.
    /// </summary>
    public async Task LendAsync(Func<Task<bool>> release, Action back, Action<string> log)
    {
        lock (gate)
        {
            held = true;
            releasing = true;
            this.back = back;
        }
        bool released;
        try
        {
            released = await release().ConfigureAwait(false);
        }
        catch (Exception e) when (e is not OutOfMemoryException)
        {
            log($"[photo-booth] voice runtime release failed error={e.GetType().Name}");
            released = false;
        }
        Action? now = null;
        lock (gate)
        {
            releasing = false;
            lent = released;
            // Returned while the release ran: nobody is left to bring it back but this.
            if (!held && released)
            {
                now = this.back;
                lent = false;
            }
            this.back = null;
        }
        log($"[photo-booth] voice runtime lent released={(released ? 1 : 0)}");
        now?.Invoke();
    }

    /// <summary>
    /// The booth gives the runtime back: true when it had been released and should be brought back
    /// now. A release still running brings it back itself when done.
    /// </summary>
    public bool Return()
    {
        lock (gate)
        {
            held = false;
            if (releasing)
                return false;
            var wasLent = lent;
            lent = false;
            return wasLent;
        }
    }
}
