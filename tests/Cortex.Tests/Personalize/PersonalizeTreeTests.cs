/*
 * Tests how the Personalize tree follows the hub: opening a leaf key fills up to three page slots
 * for that leaf, opening a screen shows it alone under the current leaf, and opening another key
 * or leaf switches to it.
 */
using Cortex.App.Pages.Personalize;
using Cortex.App.Pages.Personalize.Tree;

namespace Cortex.Tests.Personalize;

/// <summary>The Personalize tree's pages: a leaf with the pages beside it, and a screen opened from a leaf.</summary>
public sealed class PersonalizeTreeTests
{
    /// <summary>
    /// A page that does nothing but remember the key the hub created it for, so assertions can tell
    /// which screen sits in each slot.
    /// </summary>
    private sealed class Screen(string key) : PersonalizeViewModel(null)
    {
        public string Key { get; } = key;
        protected override void Subscribe() { }
        protected override void Unsubscribe() { }
        public override void Refresh() { }
    }

    [Fact]
    public void A_screen_opened_from_a_leaf_shows_alone_under_that_leaf_until_a_leaf_is_opened_again()
    {
        var hub = new PersonalizeHubViewModel(key => new Screen(key));
        var tree = new PersonalizeTreeViewModel(hub, new PersonalizeTreeGates(DesktopControl: true, Developer: true));

        hub.Open(PersonalizeTree.LeafKey(PersonalizeLeaf.You));
        Assert.Equal((PersonalizeLeaf.You, false), (tree.Page.Leaf, tree.Page.HostsScreen));
        // The You leaf places personal, preferences and notifications in its main, second and
        // third slots.
        Assert.Equal(["personal", "preferences", "notifications"],
            new[] { tree.Page.Main, tree.Page.Second, tree.Page.Third }.Select(page => ((Screen)page!).Key));

        tree.OpenScreenCommand.Execute("places");
        Assert.Equal((true, PersonalizeLeaf.You, true), (tree.IsActive, tree.Selection, tree.Page.HostsScreen));
        Assert.Equal("places", ((Screen)tree.Page.Main!).Key);

        // Opening mcp-connections through the hub selects the McpConnections leaf.
        hub.Open("mcp-connections");
        Assert.Equal((PersonalizeLeaf.McpConnections, "mcp-connections"), (tree.Page.Leaf, ((Screen)tree.Page.Main!).Key));

        hub.Open(PersonalizeTree.LeafKey(PersonalizeLeaf.Developer));
        Assert.Equal((PersonalizeLeaf.Developer, false), (tree.Page.Leaf, tree.Page.HostsScreen));
    }
}
