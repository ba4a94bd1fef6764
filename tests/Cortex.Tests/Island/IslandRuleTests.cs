/*
 * Pins the docked orb's small rules. These cover frame lateness, light and dark background bands,
 * glide pacing reports, hit regions, handing the keyboard back, timed holds, settling after a
 * screen change, flight curves, and the work ring and done line. Most are pure functions or small
 * stateful objects that take time as an explicit number, so every test passes its own clock
 * readings and none of them waits.
 */
using Cortex.App.Island;

namespace Cortex.Tests.Island;

public class IslandRuleTests
{
    [Fact]
    public void Empty_or_partial_readings_give_no_answer_rather_than_a_wrong_one()
    {
        // No ticks give an empty lateness list rather than a guess.
        Assert.Empty(DockedOrbLateness.Of([], vblank: null, period: 16.67));
        // A three-byte reading, shorter than the four-byte pixels used below, has no luminance.
        Assert.Null(DockedOrbBackgrounds.Luminance([1, 2, 3]));
        // Ending a pacing run that never began gives no report.
        Assert.Null(new DockedOrbPacing().End());
        // A midtone stays in whichever band it was.
        Assert.Equal(DockedOrbBackground.Dark, DockedOrbBackground.Dark.Next(DockedOrbBackgrounds.Luminance([128, 128, 128, 255])!.Value));
        // White read in BGRA order crosses from Dark to Light even with an alpha byte of 0.
        Assert.Equal(DockedOrbBackground.Light, DockedOrbBackground.Dark.Next(DockedOrbBackgrounds.LuminanceBgra([255, 255, 255, 0])!.Value));
    }

    [Fact]
    public void Lateness_is_measured_against_the_vblank_or_else_the_ticks_own_median()
    {
        // 9.67 is 3 - 10 + 16.67: the tick's offset from the vblank, brought into one period.
        Assert.Equal(9.67, DockedOrbLateness.Of([(0, 3)], vblank: 10, period: 16.67)[0], 6);
        // With no vblank, the ticks' median of 3 is the reference. 9 is 6 late, and the earlier
        // tick at 2 counts as 0 rather than as negative.
        Assert.Equal([0, 0, 6], DockedOrbLateness.Of([(0, 2), (0, 3), (0, 9)], vblank: null, period: 16.67));
    }

    [Fact]
    public void A_slow_frame_counts_as_a_hitch_and_its_dropped_frames()
    {
        var pacing = new DockedOrbPacing();
        pacing.Begin(DockedOrbPacing.Kind.Hop, DockedOrbPacing.Source.Window);
        // One frame's budget at 60 Hz, about 16.7 ms.
        var budget = 1 / 60.0;
        Assert.False(pacing.Frame(0, budget, 0, 0.001));
        Assert.False(pacing.Frame(budget, budget, budget, 0.001));
        // This frame comes 0.05 s after the last, about three budgets, so it is a hitch and two
        // frames are counted as dropped.
        Assert.True(pacing.Frame(budget + 0.05, budget, budget + 0.05, 0.002));
        var report = pacing.End()!;
        Assert.Equal((3, 1, 2, 60), (report.Frames, report.Hitches, report.Dropped, report.Hz));
        Assert.StartsWith("docked orb glide kind=hop source=window hz=60 frames=3", DockedOrbGlideLine.Format(report, dwm: null));
        // When a DWM span is given, its frame count of 120 is reported in place of the three
        // frames counted here.
        Assert.Contains("frames=120", DockedOrbGlideLine.Format(report, new DockedOrbDwmSpan(120, 0, 59.5, Frozen: false)));
    }

    [Fact]
    public void Nothing_takes_the_pointer_while_the_orb_crosses_screens()
    {
        // Positional inputs with the orb at (50,50) and size 40; while Crossing is set, no shape
        // takes the pointer at all.
        var inputs = new DockedOrbHits.Inputs(new IslandPoint(50, 50), 40, false, false, null, [new IslandRect(0, 0, 10, 10)], [], Crossing: true);
        Assert.Empty(DockedOrbHits.Region(inputs));
        var shapes = DockedOrbHits.Region(inputs with { Crossing = false, DrawnOnly = [new IslandRect(5, 5, 0, 9)] });
        Assert.Equal(2, shapes.Count);
        // The first shape is the orb's square. A radius of 26 around (50,50) spans 24 to 76, which
        // is 52 wide.
        Assert.Equal(new IslandRect(24, 24, 52, 52), shapes[0].Rect);
        // The radius for size 40 grows from 26 to 37 to 45 as the two flags turn on.
        Assert.Equal((26d, 37d, 45d), (DockedOrbHits.Radius(40, false, false), DockedOrbHits.Radius(40, true, false), DockedOrbHits.Radius(40, true, true)));
        // While flying with the card armed, the orb's own place does not take the pointer, but the
        // card's place does.
        Assert.False(DockedOrbHits.OrbTakes(DockedOrbPlace.Orb, flying: true, cardArmed: true, arcOpen: false, crossing: false));
        Assert.True(DockedOrbHits.OrbTakes(DockedOrbPlace.Card, flying: true, cardArmed: true, arcOpen: false, crossing: false));
    }

    [Fact]
    public void The_keyboard_goes_back_to_the_app_that_had_it()
    {
        var keyboard = new DockedOrbKeyboardReturn();
        // Saw records foreground 11 because it is not ours; Took, with ours set, leaves that
        // record alone.
        keyboard.Saw(foreground: 11, ours: false);
        keyboard.Took(foreground: 0, ours: true);
        Assert.Equal(11, keyboard.WasWith);
        // A return that never saw another app hands back 0.
        Assert.Equal(0, new DockedOrbKeyboardReturn().HandBack(ours: true));
        // HandBack returns the saved foreground and clears it, so WasWith reads 0 afterwards.
        Assert.Equal(11, keyboard.HandBack(ours: true));
        Assert.Equal(0, keyboard.WasWith);
    }

    [Fact]
    public void Holds_grow_at_once_and_shrink_or_darken_only_after_waiting()
    {
        var hold = new DockedOrbRegionHold(shrinkHold: 0.3, lightHold: 1.0);
        // Growing applies at once and returns no waits. The shrink and the darkening that follow
        // return their waits of 0.3 and 1.0 and keep the old size and light.
        Assert.Equal((null, null), hold.Look(40, lit: true, now: 0));
        Assert.Equal((0.3, 1.0), hold.Look(24, lit: false, now: 1));
        Assert.Equal((40d, true), (hold.Size, hold.Lit));
        hold.Look(24, lit: false, now: 1.26);
        Assert.Equal(24, hold.Size);
        // At 1.26 the one-second light wait started at 1 has not passed, so Lit still holds.
        Assert.True(hold.Lit);

        var screens = new ScreenChangeSettle();
        Assert.False(screens.IsSettling(0));
        screens.Changed(10);
        // A change at 10 keeps settling at 12.4 and has stopped by 12.5.
        Assert.True(screens.IsSettling(12.4));
        Assert.False(screens.IsSettling(12.5));
    }

    [Fact]
    public void A_flight_with_nowhere_to_go_stays_put_and_a_long_one_bows_no_more_than_its_cap()
    {
        var still = new DockedOrbFlight(new IslandPoint(5, 5), new IslandPoint(5, 5), 0, new IslandRect(0, 0, 100, 100));
        Assert.Equal(new IslandPoint(5, 5), still.Control);
        // Start and end are the same point, so the control point is that point and the duration
        // falls to Shortest.
        Assert.Equal(DockedOrbFlight.Shortest, still.Duration);

        var far = new DockedOrbFlight(new IslandPoint(0, 500), new IslandPoint(1000, 500), 2, new IslandRect(0, 0, 2000, 2000));
        // The control point sits at the midpoint's X and 80 above the line for this 1000-wide
        // flight, the bow's cap.
        Assert.Equal(new IslandPoint(500, 420), far.Control);
        // Times are absolute: at 1, before the flight's start time of 2, the position is still the
        // start point, and at End it is the end point.
        Assert.Equal(new IslandPoint(0, 500), far.PositionAt(1));
        Assert.Equal(new IslandPoint(1000, 500), far.PositionAt(far.End));
    }

    [Fact]
    public void The_work_ring_and_the_done_line_follow_their_rules()
    {
        // Waiting shows no ring, and Working under reduced motion shows a still ring in place of a
        // moving one.
        Assert.Equal(DockedOrbWork.Ring.None, DockedOrbWork.RingFor(IslandGlyphState.Waiting, reduceMotion: false));
        Assert.Equal(DockedOrbWork.Ring.Still, DockedOrbWork.RingFor(IslandGlyphState.Working, reduceMotion: true));
        Assert.Null(DockedOrbDoneLineContent.TaskDone(succeeded: false));
        // A done line with no mark but with text reads as Done.
        Assert.Equal(DockedOrbDoneMark.Done, DockedOrbDoneLineContent.From(new IslandDoneLine(IslandDoneMark.None, "Sent")).Mark);
    }
}
