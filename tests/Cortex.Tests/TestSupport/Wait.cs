namespace Cortex.Tests;

internal static class Wait
{
    /// <summary>Waits for work finishing on another thread to show; fails after ten seconds, naming what it waited for.</summary>
    public static Task Until(Func<bool> done, string what = "the work to finish") => Until(() => Task.FromResult(done()), what);

    /// <summary>Asks again until the answer shows (a server keeps a call once its line has closed).</summary>
    public static async Task Until(Func<Task<bool>> done, string what = "the work to finish")
    {
        var until = DateTime.UtcNow.AddSeconds(10);
        while (!await done())
        {
            if (DateTime.UtcNow > until) throw new TimeoutException("never saw: " + what);
            await Task.Delay(10);
        }
    }
}
