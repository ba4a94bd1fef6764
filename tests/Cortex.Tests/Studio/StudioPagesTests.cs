/*
 * Checks how the Studio rail is built from its pages: their order and grouping under the product's
 * gates, how the shell's destination selects a row, captions that name the bound keys, and the
 * frame width. TapKeys is static, so the caption test restores it when it ends.
 */
using Cortex.App.Pages.Personalize.Tree;
using Cortex.App.Shell.Studio;
using Cortex.App.ViewModels;
using Cortex.Core.CallKey;

namespace Cortex.Tests.Studio;

public class StudioPagesTests
{
    /// <summary>
    /// The full rail in order with every gate open. DemoSettings is never one of the rows.
    /// </summary>
    private static readonly StudioPage[] Shipped =
    [
        StudioPage.Home, StudioPage.Activity, StudioPage.ModesAndKeys,
        StudioPage.Apps, StudioPage.Voice, StudioPage.Island, StudioPage.Everyday,
        StudioPage.CortexComputer, StudioPage.Desktop, StudioPage.Dictation, StudioPage.Privacy,
        StudioPage.Developer, StudioPage.Account,
    ];

    [Fact]
    public void Rail_rows_follow_the_groups_and_the_seam_maps_back_to_them()
    {
        var everything = new StudioGates(Island: true, CortexComputer: true, new PersonalizeTreeGates(true, true));
        Assert.Equal(Shipped, StudioPages.Rows(everything));
        Assert.DoesNotContain(StudioPage.DemoSettings, StudioPages.Rows(everything));
        Assert.Equal("This Computer", StudioPages.GroupTitle(StudioPages.Group(StudioPage.Privacy)));

        // What the shell is showing selects the rail row that leads there.
        Assert.Equal(StudioPage.Activity, StudioPages.Current(ShellDestination.Recent, null));
        // The demo-settings flag selects its own row even though the destination is Home.
        Assert.Equal(StudioPage.DemoSettings, StudioPages.Current(ShellDestination.Home, null, demoSettings: true));
        Assert.Equal(StudioPage.Account, StudioPages.Current(ShellDestination.Personalize, PersonalizeLeaf.You));
        // Personalize with no leaf selects no row.
        Assert.Null(StudioPages.Current(ShellDestination.Personalize, null));
        // Every page that has a leaf must map back from that leaf to the same page.
        foreach (var page in Shipped)
        {
            if (StudioPages.Leaf(page) is { } leaf) Assert.Equal(page, StudioPages.From(leaf));
        }
    }

    [Fact]
    public void Gated_pages_leave_the_rail_when_the_product_does_not_ship_them()
    {
        // With CortexComputer and both personalize gates off, the gated pages leave the rail while
        // Privacy stays.
        var bare = new StudioGates(Island: true, CortexComputer: false, new PersonalizeTreeGates(false, false));
        var rows = StudioPages.Rows(bare);

        Assert.DoesNotContain(StudioPage.Island, rows);
        Assert.DoesNotContain(StudioPage.CortexComputer, rows);
        Assert.DoesNotContain(StudioPage.Desktop, rows);
        Assert.DoesNotContain(StudioPage.Developer, rows);
        Assert.Contains(StudioPage.Privacy, rows);
    }

    [Fact]
    public void Captions_name_the_keys_bound_now()
    {
        // While TapKeys answers null, the caption falls back to Right Alt.
        Assert.Equal("Type with your voice in any app: hold or tap Right Alt", StudioPages.Caption(StudioPage.Dictation));
        // Of the three keys in this binding, the caption names the second, F9.
        StudioPages.TapKeys = () => new TapKeyBinding(
            new("test", 1, "Right Ctrl"), new("test", 2, "F9"), new("test", 3, "Right Shift"));
        try
        {
            Assert.Equal("Type with your voice in any app: hold or tap F9", StudioPages.Caption(StudioPage.Dictation));
            Assert.Null(StudioPages.Caption(StudioPage.Home));
        }
        finally
        {
            // Restored because TapKeys is static and would otherwise leak into other tests.
            StudioPages.TapKeys = () => null;
        }
    }

    [Fact]
    public void Frame_width_never_runs_negative_or_past_its_cap()
    {
        // A width of 10 clamps to 0, 4000 is capped at 1000, and 800 comes back 48 narrower, as
        // 752.
        Assert.Equal(0, StudioPages.FrameWidth(10));
        Assert.Equal(1000, StudioPages.FrameWidth(4000));
        Assert.Equal(752, StudioPages.FrameWidth(800));
    }
}
