namespace Cortex.Tests;

internal static class Wait
{
    /// <summary>Waits for work finishing on another thread to show; fails after five seconds.</summary>
    public static async Task Until(Func<bool> done)
    {
        var until = DateTime.UtcNow.AddSeconds(5);
        while (!done())
        {
            Assert.True(DateTime.UtcNow < until, "timed out");
            await Task.Delay(10);
        }
    }
}
