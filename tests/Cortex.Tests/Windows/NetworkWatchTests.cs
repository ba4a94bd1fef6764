/*
 * Checks that NetworkWatch asks its probe on each Check and raises Changed only when the answer
 * differs from the last one.
 */
using Cortex.Core.Desktop.Offline;

namespace Cortex.Tests.Windows;

public sealed class NetworkWatchTests
{
    [Fact]
    public void A_change_is_raised_once_per_move_of_the_network()
    {
        var up = true;
        var heard = new List<bool>();
        using var watch = new NetworkWatch(() => up);
        watch.Changed += heard.Add;

        Assert.True(watch.IsUp);
        watch.Check();
        up = false;
        // Two checks while down raise a single false. The first check while up raises nothing
        // because IsUp already starts true.
        watch.Check();
        watch.Check();
        up = true;
        watch.Check();

        Assert.Equal([false, true], heard);
    }
}
