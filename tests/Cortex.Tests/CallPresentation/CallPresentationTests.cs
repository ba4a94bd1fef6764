/*
 * Checks the call stage metrics: below some stage width the layout goes compact, which moves the
 * side buttons and widens the mode margins. The card width and the height of the card stream are
 * bounded by the column and a floor.
 */
using Cortex.App.Call;

namespace Cortex.Tests.CallPresentation;

public sealed class CallPresentationTests
{
    [Fact]
    public void A_narrow_stage_runs_compact_and_clears_the_side_buttons()
    {
        // At 1000 wide the side buttons sit 56 in from the right with no top offset.
        var wide = new CallStageMetrics(1000, 800);
        Assert.False(wide.Compact);
        Assert.Equal(new CallInsets(0, 0, 56, 0), wide.SideMargin);
        Assert.Equal(new CallInsets(20, 8, 20, 0), wide.ModeMargin);

        var narrow = new CallStageMetrics(360, 800);
        Assert.True(narrow.Compact);
        // At 360 wide the stage is compact. The side margin pulls up by 96, and the mode margin
        // grows to 60 on each side.
        Assert.Equal(new CallInsets(0, -96, 12, 0), narrow.SideMargin);
        Assert.Equal(new CallInsets(60, 8, 60, 0), narrow.ModeMargin);
        // The card never gets wider than the column, nor the card stream shorter than 160.
        Assert.Equal(narrow.Column, narrow.CardMaxWidth);
        // Even at a height of 200 the card stream keeps 160.
        Assert.Equal(160, new CallStageMetrics(360, 200).CardsMaxHeight);
    }
}
