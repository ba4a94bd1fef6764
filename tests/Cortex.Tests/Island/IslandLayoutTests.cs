/*
 * Checks the docked orb's geometry. It covers how big a card is, which way the card opens from the
 * orb and the taskbar edge, how it is held inside the screen, and how the taskbar room and host
 * rectangle come from the monitor and the work area. Each test starts from
 * DockedOrbTuning.Default, passes plain numbers to the static helpers or the DockedOrbLayout
 * constructor, and asserts exact pixel results.
 */
using Cortex.App.Island;

namespace Cortex.Tests.Island;

public class IslandLayoutTests
{
    /// <summary>
    /// A 1000 by 800 screen at the origin, shared by the layout tests; the home point asserted
    /// below sits on its horizontal centre, X 500.
    /// </summary>
    private static readonly IslandRect Screen = new(0, 0, 1000, 800);

    [Fact]
    public void A_card_opens_away_from_the_taskbar_and_turns_round_when_that_side_has_no_room()
    {
        var tuning = DockedOrbTuning.Default;
        // A non-full Answer card measured at 300 within an 800-high bound comes out 440 by 248
        // under the default tuning.
        var card = DockedOrbCardSize.For(IslandPanelContent.Answer, full: false, measured: 300, boundsHeight: 800, tuning);
        Assert.Equal(new IslandSize(440, 248), card);

        var home = tuning.Home(Screen, tuning.HomeSize, TaskbarEdge.Bottom);
        var above = new DockedOrbLayout(home, tuning.HomeSize, card, Screen, tuning, TaskbarEdge.Bottom);
        Assert.Equal(new IslandPoint(500, 774), home);
        Assert.Equal(DockedOrbFacing.Up, above.Faces);
        // Worked numbers: the panel's X of 280 is 500 - 440 / 2, so the card is centred on the
        // orb. Its bottom is 504 + 248 = 752, which is the Foot's Y, and Drop's 22 is 774 - 752,
        // the gap from the foot to the orb.
        Assert.Equal(new IslandRect(280, 504, 440, 248), above.Panel);
        Assert.Equal(new IslandPoint(500, 752), above.Foot);
        Assert.Equal(new IslandVector(0, 22), above.Drop);

        // Near the top edge there is no room above, so the card opens below the orb.
        var below = new DockedOrbLayout(new IslandPoint(500, 30), tuning.HomeSize, card, Screen, tuning, TaskbarEdge.Bottom);
        Assert.Equal(DockedOrbFacing.Down, below.Faces);
        // The card's top at 52 is 22 below the orb's Y of 30, the same gap as the Drop when it
        // opens upward.
        Assert.Equal(52, below.Panel.Y);
    }

    [Fact]
    public void A_card_held_against_a_screen_edge_is_kept_inside_it()
    {
        var tuning = DockedOrbTuning.Default;
        var layout = new DockedOrbLayout(new IslandPoint(40, 774), tuning.HomeSize, new IslandSize(440, 248), Screen, tuning, TaskbarEdge.Bottom);
        // Centred on X 40, a 440-wide panel would start at -180, so its X is held at EdgeInset
        // instead.
        Assert.Equal(tuning.EdgeInset, layout.Panel.X);
        // The foot stays under the orb, inside the panel's span.
        Assert.Equal(40, layout.Foot.X);
    }

    [Fact]
    public void The_taskbar_room_comes_from_the_work_area_gap_or_keeps_clear_of_a_hidden_taskbar()
    {
        var monitor = new IslandRect(0, 0, 1920, 1080);
        // The work area is 40 pixels shorter than the monitor at the bottom, so with no shell edge
        // given the edge is read as Bottom and the room is the work area itself.
        var shown = DockedOrbTaskbarRoom.For(monitor, new IslandRect(0, 0, 1920, 1040), shellEdge: null, autoHide: false);
        Assert.Equal(TaskbarEdge.Bottom, shown.Edge);
        Assert.Equal(new IslandRect(0, 0, 1920, 1040), shown.Room);

        var hidden = DockedOrbTaskbarRoom.For(monitor, monitor, TaskbarEdge.Left, autoHide: true);
        Assert.Equal(TaskbarEdge.Left, hidden.Edge);
        // Under auto-hide the work area equals the monitor and shows no gap, so the given Left
        // edge is used and 48 pixels are kept clear on that side.
        Assert.Equal(new IslandRect(48, 0, 1872, 1080), hidden.Room);

        // The host stands one device pixel in from a measured taskbar.
        var host = DockedOrbTaskbarRoom.Host(monitor, new IslandRect(0, 0, 1920, 1040), TaskbarEdge.Bottom, 1.25);
        // 1039.2 is 1040 - 1 / 1.25: one device pixel at a scale of 1.25 is 0.8 of a unit.
        Assert.Equal(1039.2, host.Height, 6);
    }
}
