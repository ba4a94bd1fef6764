/*
 * Checks that SingleInstance lets the first process claim a name and receive the arguments that
 * later launches forward to it. Each test uses a fresh GUID name so runs never meet each other's
 * instances.
 */
using Cortex.Windows.Shell;

namespace Cortex.Tests.Windows;

public sealed class SingleInstanceTests
{
    [Fact]
    public async Task A_second_launch_forwards_its_arguments_held_until_the_first_subscribes()
    {
        var name = "cortex-test-" + Guid.NewGuid().ToString("N");
        SingleInstance? first = null;
        // TryAcquire returns true and sets first when the name is free. A second claim returns
        // false and leaves its variable null.
        Assert.True(SingleInstance.TryAcquire(ref first, name));
        using (first)
        {
            first!.Listen();

            SingleInstance? second = null;
            Assert.False(SingleInstance.TryAcquire(ref second, name));
            Assert.Null(second);
            // Forwarded before App subscribes, as Program listens before App starts.
            Assert.True(await Task.Run(() => SingleInstance.Forward(["cortex://job/42"], name)));
            // The forwarded arguments were held while nothing was subscribed, and they are
            // expected once Activated gains a handler. RunContinuationsAsynchronously keeps the
            // test's continuation out of that handler.
            var received = new TaskCompletionSource<IReadOnlyList<string>>(TaskCreationOptions.RunContinuationsAsynchronously);
            first.Activated += args => received.TrySetResult(args);
            // The five-second bound makes a lost message fail the test instead of hanging it.
            Assert.Equal(["cortex://job/42"], await received.Task.WaitAsync(TimeSpan.FromSeconds(5)));
        }
    }

    [Fact]
    public void Forwarding_with_no_running_instance_fails()
    {
        // A fresh name has no listener, so Forward returns false.
        Assert.False(SingleInstance.Forward(["--smoke"], "cortex-test-" + Guid.NewGuid().ToString("N")));
    }
}
