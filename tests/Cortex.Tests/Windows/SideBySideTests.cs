/*
 * Checks SideBySide.Plan, which splits a 1920 by 1040 work area between Cortex and another window,
 * given a minimum width for that window.
 */
using Cortex.Core.Desktop.Rung0;
using Cortex.Windows.Shell;

namespace Cortex.Tests.Windows;

public sealed class SideBySideTests
{
    private static readonly AtomicRect Work = new(0, 0, 1920, 1040);

    [Fact]
    public void The_other_window_takes_the_wider_free_side_and_Cortex_moves_only_when_neither_has_room()
    {
        // Cortex spans x 100 to 700, leaving 1220 free on the right, so the other window takes the
        // whole right side and Cortex stays put.
        var roomRight = SideBySide.Plan(Work, new AtomicRect(100, 50, 600, 900), 480)!;
        Assert.Equal(new AtomicRect(700, 0, 1220, 1040), roomRight.Other);
        Assert.Equal(new AtomicRect(100, 50, 600, 900), roomRight.Cortex);

        // At 660 to 1260, both sides are 660 wide, under 700. Cortex therefore moves to x 1320,
        // and the other window gets the 1320 to its left.
        var centred = SideBySide.Plan(Work, new AtomicRect(660, 50, 600, 900), 700)!;
        Assert.Equal(new AtomicRect(1320, 50, 600, 900), centred.Cortex);
        Assert.Equal(new AtomicRect(0, 0, 1320, 1040), centred.Other);

        // A 1600-wide Cortex leaves only 320 free even if moved, so Plan returns null.
        Assert.Null(SideBySide.Plan(Work, new AtomicRect(0, 0, 1600, 900), 480));
    }
}
