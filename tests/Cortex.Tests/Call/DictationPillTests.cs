/*
 * Tests the dictation pill: where it sits on a display, how tall its bars may be, and how the
 * spring moves a bar to its target. SpringFollower keeps the bar's current value and moves it one
 * step per frame toward Target.
 */
using Cortex.App.Call;
using Cortex.App.Island;

namespace Cortex.Tests.Call;

public class DictationPillTests
{
    [Fact]
    public void The_pill_sits_centred_just_above_the_work_area()
    {
        var display = new IslandDisplay("d1", new IslandRect(0, 0, 1920, 1080), new IslandRect(0, 0, 1920, 1040), 1.5);
        // The work area is 1040 high on a 1080 display. The x is (1920−64)/2 = 928, and the bottom
        // edge 1014+24 = 1038 sits just above 1040.
        Assert.Equal(new IslandRect(928, 1014, 64, 24), DictationPillLayout.Frame(display));
        // Levels below the range give the rest height, and levels above it give the peak height.
        Assert.Equal(DictationPillLayout.BarRest, DictationPillLayout.BarHeight(-1));
        Assert.Equal(DictationPillLayout.BarPeak, DictationPillLayout.BarHeight(2));
    }

    [Fact]
    public void A_bar_springs_past_its_target_and_settles_there()
    {
        var bar = new SpringFollower(0.3, 0.6, DictationPillLayout.BarRest) { Target = DictationPillLayout.BarPeak };
        var peak = 0.0;
        // 120 steps of 1/60 s simulate two seconds of frames.
        for (var frame = 0; frame < 120; frame++)
            peak = Math.Max(peak, bar.Step(1.0 / 60));

        Assert.True(peak > DictationPillLayout.BarPeak);
        Assert.Equal(DictationPillLayout.BarPeak, bar.Value, 2);

        // Snap jumps straight to a value, so the next step stays at rest.
        bar.Snap(DictationPillLayout.BarRest);
        Assert.Equal(DictationPillLayout.BarRest, bar.Step(1.0 / 60));
    }
}
