/*
 * Checks DownloadPace: the first reading has no rate or time left. After 4 seconds and 10,000,000
 * bytes the rate is 2,500,000 bytes per second, so the remaining 50,000,000 bytes take 20 seconds.
 */
using Cortex.App.Settings;

namespace Cortex.Tests.Offline;

public class DownloadPaceTests
{

    [Fact]
    public void Rate_and_time_left_come_from_recent_progress()
    {
        var clock = new ManualTime();
        var pace = new DownloadPace(clock);

        Assert.Equal((null, null), pace.Read(0, 60_000_000));
        clock.Advance(TimeSpan.FromSeconds(4));
        Assert.Equal((2_500_000, TimeSpan.FromSeconds(20)), pace.Read(10_000_000, 60_000_000));
    }
}
