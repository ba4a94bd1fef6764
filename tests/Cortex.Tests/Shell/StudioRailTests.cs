/*
 * Checks StudioRailViewModel, the sidebar that maps Studio pages onto shell destinations and, for
 * settings pages, onto leaves of the Personalize tree. The gates and the hub's pages decide which
 * rows exist. The rail follows the shell rather than the reverse, so navigating the shell directly
 * also updates the crumbs. A locked rail reaches only Home and the demo settings.
 */
using Cortex.App.Pages.Personalize.Tree;
using Cortex.App.Shell.Studio;
using Cortex.App.ViewModels;
using Cortex.Tests.CallSession;

namespace Cortex.Tests.Shell;

/// <summary>The Studio rail over the shell and the Personalize tree.</summary>
public sealed class StudioRailTests
{
    /// <summary>
    /// Island and desktop control are on, while CortexComputer and Developer are off, so the rail
    /// is expected to list no rows for the latter two.
    /// </summary>
    private static readonly StudioGates Gates = new(Island: true, CortexComputer: false, new PersonalizeTreeGates(DesktopControl: true, Developer: false));

    [Fact]
    public async Task A_press_moves_the_shell_and_the_rail_follows_the_page_shown()
    {
        await using var rig = new CallRig();
        var shell = ShellNavigationTests.Shell(rig);
        var tree = new PersonalizeTreeViewModel(shell.Personalize, Gates.Tree);
        var rail = new StudioRailViewModel(shell, tree, Gates);
        var opened = new List<StudioPage>();
        rail.Opened += opened.Add;

        Assert.Equal(StudioPage.Home, rail.Current);
        rail.Open(StudioPage.Activity);
        Assert.Equal((ShellDestination.Recent, StudioPage.Activity), (shell.Destination, rail.Current));
        Assert.True(rail.Rows.Single(row => row.Page == StudioPage.Activity).IsSelected);

        rail.Open(StudioPage.ModesAndKeys);
        Assert.Equal((ShellDestination.Personalize, true, StudioPage.ModesAndKeys), (shell.Destination, tree.IsActive, rail.Current));
        // Crumbs start with the rail page's title and gain the detail's kind once a detail opens
        // over that page.
        Assert.Equal(["Modes & Tours"], rail.DetailCrumbs());
        shell.Open(new Cortex.App.Shared.NavTarget("note", "n1"));
        Assert.Equal(["Modes & Tours", "note"], rail.DetailCrumbs());

        // PendingCount feeds the Activity row's count text.
        shell.PendingCount = 3;
        Assert.Equal("3", rail.Rows.Single(row => row.Page == StudioPage.Activity).Count);
        // SubmitSearch opens the best-matching page for a query and reports whether it found one.
        // Opened records only the rail's own opens, so the direct shell navigation above adds
        // nothing to the list.
        Assert.True(rail.SubmitSearch("act"));
        Assert.Equal(StudioPage.Activity, rail.Current);
        Assert.Equal([StudioPage.Activity, StudioPage.ModesAndKeys, StudioPage.Activity], opened);
        Assert.DoesNotContain(rail.Rows, row => row.Page is StudioPage.CortexComputer or StudioPage.Developer or StudioPage.Account);
        // Rows whose leaf the hub gives no page are not listed; Account opens the You leaf folded under it, before its own.
        Assert.DoesNotContain(rail.Rows, row => row.Page is StudioPage.Voice or StudioPage.Everyday or StudioPage.Apps);
        // Account is reached through its own property, not through Rows, and opens the personal
        // key the hub has a page for.
        rail.Open(rail.Account!.Page);
        Assert.Equal(("personal", StudioPage.Account), (shell.Personalize.OpenKey, rail.Current));
    }

    [Fact]
    public async Task A_locked_rail_opens_only_home_and_the_demo_settings_and_alone_asks_to_leave()
    {
        await using var rig = new CallRig();
        var shell = ShellNavigationTests.Shell(rig);
        // No tree is given, and the rail still works with home, activity and demo pages.
        var rail = new StudioRailViewModel(shell, null, Gates);
        var leaves = 0;
        rail.LeaveRequested += () => leaves++;

        // While unlocked, RequestLeave raises nothing and DemoSettings is refused, leaving the
        // rail on Home.
        rail.RequestLeave();
        rail.Open(StudioPage.DemoSettings);
        Assert.Equal(StudioPage.Home, rail.Current);

        // With the rail locked and the demo allowing only Home, both Activity and search fail and
        // the shell stays Home. DemoSettings opens and shows the demo settings, and only in this
        // state does RequestLeave raise LeaveRequested.
        shell.DemoAllows = (to, _) => to == ShellDestination.Home;
        rail.IsLocked = true;
        rail.Open(StudioPage.Activity);
        Assert.False(rail.SubmitSearch("act"));
        Assert.Equal(ShellDestination.Home, shell.Destination);
        rail.Open(StudioPage.DemoSettings);
        Assert.Equal((StudioPage.DemoSettings, true), (rail.Current, shell.ShowsDemoSettings));
        rail.RequestLeave();
        Assert.Equal(1, leaves);
    }
}
