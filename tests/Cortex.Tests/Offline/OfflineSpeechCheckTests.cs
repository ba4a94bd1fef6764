/*
 * Tests OfflineSpeechCheck, which runs a probe for local speech paths and publishes Paths and
 * IsRunning. A probe that throws rethrows, leaves every path false and raises one change. A probe
 * still running past the 20 ms wait shows a not-hearing result. A later run takes over, so the
 * slow probe's late answer is not written.
 */
using Cortex.App.Settings;
using Cortex.Core.Desktop.Offline;

namespace Cortex.Tests.Offline;

public class OfflineSpeechCheckTests
{
    [Fact]
    public async Task A_failed_probe_leaves_a_definite_nothing_heard()
    {
        int changes = 0;
        var check = new OfflineSpeechCheck(() => throw new IOException("no mic"), () => changes++);

        await Assert.ThrowsAsync<IOException>(check.RunAsync);

        Assert.Equal(new LocalSpeechPaths(false, false, false, null), check.Paths);
        Assert.False(check.IsRunning);
        Assert.Equal(1, changes);
    }

    [Fact]
    public async Task A_slow_probe_shows_nothing_heard_until_it_answers_and_a_stale_run_cannot_write()
    {
        var slow = new TaskCompletionSource<LocalSpeechPaths>();
        var answers = new Queue<Task<LocalSpeechPaths>>([slow.Task, Task.FromResult(new LocalSpeechPaths(true, false, false))]);
        var check = new OfflineSpeechCheck(() => answers.Dequeue(), () => { }, TimeSpan.FromMilliseconds(20));

        var first = check.RunAsync();
        // After the 20 ms wait on the slow probe, Paths becomes a not-hearing value while
        // IsRunning stays true.
        await Wait.Until(() => check.Paths is not null);
        Assert.Equal((false, true), (check.Paths!.Hears, check.IsRunning));

        await check.AgainAsync();
        // The first run's answer arrives after the second run has finished, and Paths keeps the
        // second run's answer.
        slow.SetResult(new LocalSpeechPaths(false, true, true, true));
        await first;

        Assert.Equal(new LocalSpeechPaths(true, false, false), check.Paths);
        Assert.False(check.IsRunning);
    }
}
