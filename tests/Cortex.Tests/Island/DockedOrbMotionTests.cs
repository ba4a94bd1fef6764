/*
 * Checks the motion of the docked orb in a 1000 by 800 room with a bottom taskbar.
 * DockedOrbTrack.Build turns a start point and a target frame into timed steps and fades, and
 * DockedOrbSweep bounds the window that follows a flight. SpringMotion samples eased progress, and
 * DockedOrbCardToss poses a card leaving and returning to the orb.
 */
using Cortex.App.Island;

namespace Cortex.Tests.Island;

public class DockedOrbMotionTests
{
    private static readonly IslandRect Room = new(0, 0, 1000, 800);

    /// <summary>
    /// A frame aimed at the home place, with the reduced-motion flag set by the caller.
    /// </summary>
    private static DockedOrbGlide.Frame Home(bool reduceMotion = false) =>
        new(DockedOrbPlace.Home, 10, 0, Room, 24, default, reduceMotion, null, TaskbarEdge.Bottom);

    [Fact]
    public void The_orb_flies_home_on_a_curve_and_lands_exactly_there()
    {
        var track = DockedOrbTrack.Build(new DockedOrbGlide(new IslandPoint(100, 100)), Home(), scale: 1, DockedOrbTuning.Default);

        Assert.True(track.Moves);
        Assert.True(track.Flies);
        Assert.True(track.Settles);
        Assert.Equal(new IslandPoint(100, 100), track.Steps[0].Center);
        // Home for this room is (500, 774), centred across the 1000 width, and the last sample
        // lands exactly there.
        Assert.Equal(new IslandPoint(500, 774), track.Final.Center);
        Assert.Equal(new IslandPoint(500, 774), track.CenterAt(track.Duration));
        // The duration may exceed Longest by at most one StepTime.
        Assert.InRange(track.Duration, DockedOrbFlight.Shortest, DockedOrbFlight.Longest + DockedOrbTrack.StepTime);
        Assert.Empty(track.Fades);
        // The window that follows the flight covers where the orb is now and where it goes next.
        var span = DockedOrbSweep.Span(track, track.Duration / 2);
        Assert.True(span.Width > 0 && span.Height > 0);
        // At the end of the flight the sweep window no longer needs to look again.
        Assert.False(DockedOrbSweep.LooksAgain(track, track.Duration));
    }

    [Fact]
    public void With_motion_reduced_the_orb_hops_home_out_of_sight()
    {
        var tuning = DockedOrbTuning.Default;
        var track = DockedOrbTrack.Build(new DockedOrbGlide(new IslandPoint(100, 100)), Home(reduceMotion: true), 1, tuning);

        Assert.False(track.Flies);
        Assert.True(track.Steps[0].Hidden);
        Assert.Equal(new IslandPoint(500, 774), track.Final.Center);
        Assert.Equal(2, track.Fades.Count);
        // The orb fades out at the start over HopFade, moves while hidden, then fades back to
        // opacity 1.
        Assert.Equal(new DockedOrbTrack.Fade(0, 0, tuning.HopFade), track.Fades[0]);
        Assert.Equal(1, track.Fades[1].Opacity);
    }

    [Fact]
    public void An_orb_already_home_does_not_move()
    {
        // Starting at the home point, the track has a single step and no movement.
        var track = DockedOrbTrack.Build(new DockedOrbGlide(new IslandPoint(500, 774)), Home(), 1, DockedOrbTuning.Default);
        Assert.False(track.Moves);
        Assert.Single(track.Steps);
    }

    [Fact]
    public void An_orb_put_down_past_the_edge_eases_back_inside_the_room()
    {
        var frame = new DockedOrbGlide.Frame(DockedOrbPlace.Orb, 0, 0, Room, 24, default, false, null, TaskbarEdge.Bottom);
        var track = DockedOrbTrack.Build(new DockedOrbGlide(new IslandPoint(5, 5)), frame, 1, DockedOrbTuning.Default);

        Assert.False(track.Flies);
        // Edge inset 12 plus half the orb.
        Assert.Equal(new IslandPoint(24, 24), track.Final.Center);
        // Off the home place, the orb comes to rest asleep.
        Assert.True(track.Final.Asleep);
    }

    [Fact]
    public void The_island_springs_end_exactly_where_their_duration_runs_out()
    {
        Assert.Equal(0, SpringMotion.Grow.Sample(0, 0.45));
        // Each spring reaches 1 at progress 1, to twelve decimal places.
        Assert.Equal(1, SpringMotion.Grow.Sample(1, 0.45), 12);
        Assert.Equal(1, SpringMotion.Shrink.Sample(1, 0.36), 12);
        // A bouncy spring overshoots on the way.
        Assert.Contains(Enumerable.Range(0, 101), i => SpringMotion.Appear.Sample(i / 100.0, 0.4) > 1);
        // Without a duration the progress is the answer.
        Assert.Equal(0.3, SpringMotion.Grow.Sample(0.3, 0));
    }

    [Fact]
    public void The_card_toss_runs_from_inside_the_orb_out_to_rest()
    {
        var layout = new DockedOrbLayout(new IslandPoint(500, 774), 24, new IslandSize(440, 248), Room, DockedOrbTuning.Default, TaskbarEdge.Bottom);
        var toss = DockedOrbCardToss.For(layout);
        // The foot is the card's bottom centre: half of 440 across and the full 248 down.
        Assert.Equal(new IslandPoint(220, 248), toss.Foot);

        var frames = DockedOrbCardToss.Frames(DockedOrbCardLeg.Out);
        // The outward toss has 55 frames, starts at a pose offset (0, 22) from rest, and ends at
        // Rest.
        Assert.Equal(55, frames.Count);
        Assert.Equal(new DockedOrbTossPose(0.12, 1, 0, 0), frames[0].Pose);
        Assert.Equal(DockedOrbTossPose.Rest, frames[^1].Pose);
        Assert.Equal(new IslandVector(0, 22), toss.Offset(frames[0].Pose));
        // The way back starts at rest and sinks the card into the orb.
        Assert.Equal(DockedOrbTossPose.Rest, DockedOrbCardToss.Pose(DockedOrbCardLeg.Back, 0));
        // By time 2 on the way back, the card has fully sunk.
        Assert.Equal(1, DockedOrbCardToss.Pose(DockedOrbCardLeg.Back, 2).Sink);
    }
}
