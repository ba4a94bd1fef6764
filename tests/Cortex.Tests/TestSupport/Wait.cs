namespace Cortex.Tests;

internal static class Wait
{
    /// <summary>Waits for work finishing on another thread to show; fails after ten seconds, naming what it waited for.</summary>
    public static async Task Until(Func<bool> done, string what = "the work to finish")
    {
        var until = DateTime.UtcNow.AddSeconds(10);
        while (!done())
        {
            if (DateTime.UtcNow > until) throw new TimeoutException("never saw: " + what);
            await Task.Delay(10);
        }
    }
}
