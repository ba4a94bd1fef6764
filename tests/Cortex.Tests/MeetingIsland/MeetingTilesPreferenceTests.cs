using Cortex.App.Island;
using Cortex.Core.Desktop;

namespace Cortex.Tests.MeetingIsland;

public class MeetingTilesPreferenceTests
{

    [Fact]
    public void Hiding_your_tile_is_kept_for_the_next_launch()
    {
        var store = new MemoryStore();

        new MeetingTilesPreference(store).Hidden = true;

        Assert.True(new MeetingTilesPreference(store).Hidden);
    }

    [Fact]
    public void An_unset_or_unreadable_value_reads_as_shown()
    {
        var store = new MemoryStore();
        var preference = new MeetingTilesPreference(store);

        Assert.False(preference.Hidden);
        store.SetString(MeetingTilesPreference.Key, "yes");
        Assert.False(preference.Hidden);
    }
}
