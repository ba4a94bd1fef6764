using Cortex.App.Island;

namespace Cortex.Tests.Island;

public class IslandSettingsTests
{
    [Fact]
    public void The_pin_is_saved_through_the_docked_orb_wrapper_and_cleared_by_following()
    {
        var store = new MemoryStore();
        var saved = new KeyValueIslandSettings(store);
        var docked = new DockedOrbIslandSettings(saved) { PinnedDisplayId = "display-2" };
        Assert.Equal("display-2", new KeyValueIslandSettings(store).PinnedDisplayId);
        docked.PinnedDisplayId = null;
        Assert.False(store.Values.ContainsKey(KeyValueIslandSettings.PinnedDisplayKey));
        store.SetString(KeyValueIslandSettings.TopEdgeKey, "false");
        Assert.False(saved.AtTopEdge);
    }
}
