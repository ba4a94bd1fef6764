/*
 * Checks the fan of mode chips that opens from the docked orb. It covers where the chips sit, how
 * keys and pointer move focus and pick, the opening spring and closing stagger, and the hint text
 * on each chip. DockedOrbModeArc does the geometry and DockedOrbModeArcChips holds focus and pick
 * state. DockedOrbModeArcTravel and DockedOrbModeArcMotion supply the animation frames and delays.
 */
using Cortex.App.Island;
using Cortex.App.Modes;

namespace Cortex.Tests.Island;

public class DockedOrbModeArcTests
{
    private static readonly IslandRect Screen = new(0, 0, 1000, 800);

    [Fact]
    public void The_modes_fan_out_away_from_the_taskbar_and_turn_round_at_the_screen_edge()
    {
        // An orb at the bottom centre with the taskbar below faces up with no shift. The middle of
        // five chips sits straight above at offset (0, −88.32), and chip 0 lies left of chip 4.
        var above = new DockedOrbModeArc(5, new IslandPoint(500, 774), Screen, TaskbarEdge.Bottom);
        Assert.Equal(DockedOrbFacing.Up, above.Faces);
        Assert.Equal(default, above.Shift);
        Assert.Equal(0, above.ChipCenter(2).X, 9);
        Assert.Equal(-88.32, above.ChipCenter(2).Y, 9);
        Assert.True(above.ChipCenter(0).X < above.ChipCenter(4).X);

        // Near the top edge the fan opens below, and the caption moves under the middle chip.
        var nearTop = new DockedOrbModeArc(5, new IslandPoint(500, 30), Screen, TaskbarEdge.Bottom);
        Assert.True(nearTop.OpensBelow);
        Assert.True(nearTop.CaptionCenter.Y > nearTop.ChipCenter(2).Y);
    }

    [Fact]
    public void The_arrows_step_round_the_chips_and_a_pick_is_taken_once()
    {
        var chips = new DockedOrbModeArcChips(5, pickable: index => index != 3);
        Assert.Equal(DockedOrbArcKey.Next, DockedOrbArcKeys.FromVirtualKey(DockedOrbArcKeys.RightArrow));
        // Up means nothing for the default facing but steps back when the fan faces left.
        Assert.Null(DockedOrbArcKeys.FromVirtualKey(DockedOrbArcKeys.UpArrow));
        Assert.Equal(DockedOrbArcKey.Previous, DockedOrbArcKeys.FromVirtualKey(DockedOrbArcKeys.UpArrow, DockedOrbFacing.Left));

        // Focus wraps: Previous from the start goes to the last chip, 4, and Next from there
        // returns to 0.
        chips.Press(DockedOrbArcKey.Previous);
        Assert.Equal(4, chips.Focused);
        chips.Press(DockedOrbArcKey.Next);
        Assert.Equal(0, chips.Focused);
        chips.Hover(3, inside: true);
        // Chip 3 is not pickable, so the Pick key with it hovered yields nothing, and index 9 is
        // out of range.
        Assert.Null(chips.Press(DockedOrbArcKey.Pick));
        Assert.False(chips.Pick(9));
        Assert.True(chips.Pick(1));
        // After a pick, further keys do nothing, no caption shows, and the picked chip stays lit.
        Assert.Null(chips.Press(DockedOrbArcKey.Next));
        Assert.Null(chips.Captioned);
        Assert.True(chips.Lit(1));
    }

    [Fact]
    public void The_fan_opens_on_its_spring_and_folds_the_picked_chip_first()
    {
        var frames = DockedOrbModeArcTravel.OpenFrames();
        Assert.Equal((0d, 0d), frames[0]);
        Assert.Equal(1, frames[^1].Position, 12);
        Assert.Equal(DockedOrbModeArcMotion.ClosedScale, DockedOrbModeArcTravel.Scale(0, new DockedOrbModeArcMotion(false)));
        // Reduced motion skips the scale-up and starts at full size.
        Assert.Equal(1, DockedOrbModeArcTravel.Scale(0, new DockedOrbModeArcMotion(ReduceMotion: true)));

        var delays = new DockedOrbModeArcMotion(false).CloseDelays(4, picked: 1);
        // The picked chip folds at once, then the others follow 0.022 apart: chip 3, then 2, then
        // 0.
        Assert.Equal([0.066, 0, 0.044, 0.022], delays.Select(delay => Math.Round(delay, 3)));
        Assert.All(new DockedOrbModeArcMotion(true).CloseDelays(4, picked: 1), delay => Assert.Equal(0, delay));
    }

    [Fact]
    public void A_chip_hint_says_what_the_mode_needs_before_how_to_call_it()
    {
        var info = new ModeInfo(CortexMode.Desktop, "Desktop", "Acts on this PC", "Say “Take over”", "Ctrl+D", "D", "Take over");
        // A ready mode joins its voice phrase and shortcut with a middle dot, while other states
        // show what is missing instead.
        Assert.Equal("Say “Take over” · Ctrl+D", DockedOrbModeArc.HowTo(new ModeRow(info, ModeState.Ready, ModeSetup.None)));
        Assert.Equal("Not offline yet", DockedOrbModeArc.HowTo(new ModeRow(info, ModeState.NotOfflineYet, ModeSetup.DesktopControl)));
        Assert.Equal("Needs Desktop Control", DockedOrbModeArc.HowTo(new ModeRow(info, ModeState.NeedsSetup, ModeSetup.DesktopControl)));
        Assert.True(DockedOrbModeArcChips.Fans(CortexMode.Desktop));
        Assert.False(DockedOrbModeArcChips.Fans(CortexMode.Coding));
    }
}
