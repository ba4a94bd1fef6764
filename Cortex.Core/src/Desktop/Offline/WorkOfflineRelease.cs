namespace Cortex.Core.Desktop.Offline;

/// <summary>
/// What turning Work offline off does to the offline parts (the speech server and the voice
/// runtime): while Talk still runs on this PC they are brought back; otherwise they are released,
/// once nothing uses them, checked again every <see cref="Recheck"/> until Work offline returns.
/// </summary>
public sealed class WorkOfflineRelease(
    Func<bool> workOffline,
    Func<bool> talkOnThisPc,
    Func<bool> inUse,
    Func<Task> release,
    Action bringBack,
    Action<string> log,
    TimeProvider? time = null)
{
    /// <summary>How often parts kept because they were in use are looked at again.</summary>
    public static readonly TimeSpan Recheck = TimeSpan.FromSeconds(30);

    readonly TimeProvider clock = time ?? TimeProvider.System;
    int waiting;

    /// <summary>Work offline changed; only a change to off does anything.</summary>
    public void Changed()
    {
        if (workOffline()) return;
        if (talkOnThisPc())
        {
            log("[offline] work offline off: talk runs on this PC, parts kept");
            bringBack();
            return;
        }
        _ = ReleaseWhenFreeAsync();
    }

    async Task ReleaseWhenFreeAsync()
    {
        // One wait at a time: a second change to off while parts are held joins the first.
        if (Interlocked.Exchange(ref waiting, 1) == 1) return;
        try
        {
            while (inUse())
            {
                log("[offline] work offline off: parts in use, release waits");
                await Task.Delay(Recheck, clock).ConfigureAwait(false);
                if (workOffline()) return;
            }
            await release().ConfigureAwait(false);
        }
        catch (Exception e) when (e is not OutOfMemoryException)
        {
            log("[offline] release failed error=" + e.GetType().Name);
        }
        finally
        {
            Interlocked.Exchange(ref waiting, 0);
        }
    }
}
