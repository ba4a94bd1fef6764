/*
 * Checks how the docked orb roams across one 1920 by 1080 primary display whose work area stops at
 * 1040. DockedOrbFront.Pick chooses the front app window from a window stack.
 * DockedOrbRoam.DestinationFor turns that window into a spot and point on a display.
 * DockedOrbRoamSettle holds a destination back until it has stayed put.
 */
using Cortex.App.Island;

namespace Cortex.Tests.Island;

public class DockedOrbRoamTests
{
    private static readonly IslandDisplay Display = new("D1", new IslandRect(0, 0, 1920, 1080), new IslandRect(0, 0, 1920, 1040), 1, IsPrimary: true);

    [Fact]
    public void The_orb_sits_beside_a_small_front_window_and_goes_home_when_one_fills_the_screen()
    {
        var tuning = DockedOrbTuning.Default;
        var small = new DockedOrbRoam.Window(7, "42", new IslandRect(100, 100, 800, 600));
        // Beside the 800 by 600 window at (100, 100), the point is centred on it at x 500 (100 +
        // 400), with y 728.
        var beside = DockedOrbRoam.DestinationFor(small, [Display], "D1", TaskbarEdge.Bottom, tuning);
        Assert.Equal(new DockedOrbRoam.Destination(new DockedOrbRoam.Spot(7), "D1", new IslandPoint(500, 728)), beside);

        var full = new DockedOrbRoam.Window(8, "43", new IslandRect(0, 0, 1920, 1040));
        // A window filling the work area sends the orb home, centred at x 960 and 32 above the
        // 1040 work-area bottom, giving 1008.
        var home = DockedOrbRoam.DestinationFor(full, [Display], "D1", TaskbarEdge.Bottom, tuning);
        Assert.Equal(DockedOrbRoam.Spot.Home, home!.Value.Spot);
        Assert.Equal(new IslandPoint(960, 1008), home.Value.Point);
        Assert.Equal("home", home.Value.Spot.SpotName());
    }

    [Fact]
    public void A_new_destination_lands_only_once_it_has_held_still()
    {
        var settle = new DockedOrbRoamSettle();
        var first = new DockedOrbRoam.Destination(new DockedOrbRoam.Spot(1), "D1", new IslandPoint(100, 100));
        var second = first with { Point = new IslandPoint(400, 100) };

        Assert.False(settle.Update(first, TimeSpan.Zero));
        // A quick lap to another window restarts the wait.
        Assert.False(settle.Update(second, TimeSpan.FromSeconds(0.2)));
        Assert.False(settle.Update(second, TimeSpan.FromSeconds(0.5)));
        // The second destination first came at 0.2 s; it has not landed at 0.5 s but has at 0.55
        // s, so the hold needed is more than 0.3 s and at most 0.35 s.
        Assert.True(settle.Update(second, TimeSpan.FromSeconds(0.55)));
        Assert.Equal(second, settle.Settled);
        // The same place again is no move.
        Assert.False(settle.Update(second with { Point = new IslandPoint(401, 100) }, TimeSpan.FromSeconds(2), atOnce: true));
    }

    [Fact]
    public void The_roam_picks_the_front_apps_window_and_passes_over_shells_and_slivers()
    {
        var stack = new[]
        {
            new DockedOrbFront.Candidate(1, 10, new IslandRect(0, 0, 40, 40), false, false),
            new DockedOrbFront.Candidate(2, 11, new IslandRect(0, 0, 1920, 1040), false, true),
            new DockedOrbFront.Candidate(3, 12, new IslandRect(0, 0, 600, 400), false, false),
            new DockedOrbFront.Candidate(4, 13, new IslandRect(50, 50, 600, 400), false, false),
        };
        // With foregroundPid 13, the candidate whose second number is 13 wins. With an unknown
        // pid, the first ordinary window, 3, is taken, passing over the 40 by 40 sliver and the
        // full-screen candidate flagged true.
        Assert.Equal(4, DockedOrbFront.Pick(stack, foreground: 99, foregroundPid: 13, false, [Display], except: 0)!.Id);
        Assert.Equal(3, DockedOrbFront.Pick(stack, foreground: 99, foregroundPid: 77, false, [Display], except: 0)!.Id);
        // When the foreground is the shell there is no pick at all.
        Assert.Null(DockedOrbFront.Pick(stack, 99, 13, foregroundIsShell: true, [Display], 0));
    }

    [Fact]
    public void Without_a_front_window_or_any_display_the_roam_has_no_answer_or_goes_home()
    {
        var tuning = DockedOrbTuning.Default;
        // No window and no display give no destination.
        Assert.Null(DockedOrbRoam.DestinationFor(null, [], "D1", TaskbarEdge.Bottom, tuning));
        var offScreen = new DockedOrbRoam.Window(5, "1", new IslandRect(5000, 5000, 100, 100));
        var home = DockedOrbRoam.DestinationFor(offScreen, [Display], "gone", TaskbarEdge.Top, tuning);
        // A window off every display, on an unknown display id, still goes home on D1, and with a
        // top taskbar home sits 32 below the top.
        Assert.Equal(new IslandPoint(960, 32), home!.Value.Point);
        // An unknown display id leaves all displays allowed.
        Assert.Equal([Display], DockedOrbRoamTriggers.Allowed([Display], "gone"));
    }
}
