using Cortex.Core.Desktop.Offline.PhotoBooth;
using Step = Cortex.Core.Desktop.Offline.PhotoBooth.PhotoBoothVisitStep;

namespace Cortex.Tests.PhotoBoothEvent;

/// <summary>The rules the event mode follows its visitors, its failing parts and its speech server by.</summary>
public sealed class PhotoBoothEventRuleTests
{
    private readonly ManualTime time = new();
    private readonly List<string> log = [];

    private void Wait(double seconds) => time.Advance(TimeSpan.FromSeconds(seconds));

    [Fact]
    public void A_visit_is_greeted_nudged_noticed_gone_and_ended_and_a_second_one_runs_out_of_time_with_someone_still_there()
    {
        var visitors = new PhotoBoothVisitors(time, faceGated: true);
        var steps = new List<Step>();
        visitors.Step += steps.Add;

        // Behind the face gate, a far face is told once and begins nothing; a close one begins the visit.
        visitors.Face(new PhotoBoothFaces(1, 0.02));
        visitors.Face(new PhotoBoothFaces(1, 0.03));
        Assert.Equal(PhotoBoothVisit.Idle, visitors.State);
        visitors.Face(new PhotoBoothFaces(1, 0.2));
        Wait(1);
        visitors.Tick(false, false);
        Wait(0.5);
        visitors.Tick(false, false);
        Assert.Equal([Step.FaceFar, Step.Began, Step.Greet], steps);

        // Twenty seconds of quiet bring one nudge, not while the call is paused, and sound starts the quiet over.
        Wait(8.5);
        visitors.Overheard();
        Wait(19);
        visitors.Tick(false, false);
        Wait(1);
        visitors.Tick(idlePaused: true, talking: false);
        Assert.Equal(Step.Greet, steps[^1]);
        visitors.Tick(false, false);
        Wait(1);
        visitors.Tick(false, false);
        Assert.Equal(Step.Nudge, steps[^1]);
        Assert.Equal(TimeSpan.FromSeconds(21), visitors.Quiet);

        // Out of the frame: noticed after 3 s, gone after 15 s; the goodbye then ends the visit.
        visitors.Face(new PhotoBoothFaces(1, 0.2));
        visitors.Face(PhotoBoothFaces.None);
        Wait(2.9);
        visitors.Tick(false, false);
        Assert.Equal(Step.Nudge, steps[^1]);
        Wait(0.1);
        visitors.Tick(false, false);
        Wait(12);
        visitors.Tick(false, false);
        visitors.Leaving();
        Assert.Equal(PhotoBoothVisit.Leaving, visitors.State);
        visitors.Left();
        Assert.Equal([Step.FaceFar, Step.Began, Step.Greet, Step.Nudge, Step.FaceLost, Step.Gone, Step.VisitorEnded], steps);
        Assert.Equal((PhotoBoothVisit.Idle, PhotoBoothVisitEnd.Goodbye), (visitors.State, visitors.Ended));
        Wait(20);
        Assert.Equal(TimeSpan.FromSeconds(20), visitors.AttractFor);

        // A line typed at the booth begins a visit (no greeting: they spoke first); four minutes
        // end it, but not mid-talk; someone still in the frame when it ends is the next face.
        steps.Clear();
        visitors.Heard(typed: true);
        visitors.Face(new PhotoBoothFaces(2, 0.01));
        Wait(240);
        visitors.Tick(false, talking: true);
        Assert.Equal([Step.Began], steps);
        visitors.Tick(false, false);
        visitors.Left();
        Assert.Equal([Step.Began, Step.TimeUp, Step.VisitorEnded], steps);
        Assert.Equal(PhotoBoothVisitEnd.Overstayed, visitors.Ended);
        Assert.Equal(2, visitors.Visitors);
    }

    [Fact]
    public void A_failed_part_is_retried_after_2_4_8_16_then_30_s_the_most_basic_one_is_shown_and_each_comes_back_once()
    {
        var supervisor = new PhotoBoothSupervisor(time, log.Add);
        supervisor.Failed(PhotoBoothPart.Model, "load_failed");
        var tries = new List<double>();
        for (var second = 1; second <= 90; second++)
        {
            Wait(1);
            if (supervisor.Due().Contains(PhotoBoothPart.Model))
                tries.Add(second);
            // Failing again while down keeps the schedule.
            supervisor.Failed(PhotoBoothPart.Model, "load_failed");
        }
        Assert.Equal([2, 6, 14, 30, 60, 90], tries);
        Assert.Equal(6, supervisor.Attempts(PhotoBoothPart.Model));

        supervisor.Failed(PhotoBoothPart.Listening, "audio_lost");
        Assert.Equal(PhotoBoothTrouble.Engine, supervisor.Trouble);
        Wait(1);
        supervisor.Failed(PhotoBoothPart.Display, "failed");
        Assert.Equal(PhotoBoothTrouble.Camera, supervisor.Trouble);
        Assert.Equal([PhotoBoothPart.Model, PhotoBoothPart.Listening, PhotoBoothPart.Display], supervisor.Downs);
        Assert.Equal(PhotoBoothSupervisor.ErrorsKept, supervisor.LastErrors.Count);
        Assert.Equal("display: failed", supervisor.LastErrors[^1]);

        supervisor.Recovered(PhotoBoothPart.Display);
        supervisor.Recovered(PhotoBoothPart.Model);
        supervisor.Recovered(PhotoBoothPart.Model);
        Assert.Equal(PhotoBoothTrouble.Listening, supervisor.Trouble);
        Assert.Equal(2, supervisor.Recoveries);
        Assert.Equal(0, supervisor.Attempts(PhotoBoothPart.Model));
        Assert.Contains("[photo-booth] part recovered part=model attempts=6 down_s=91", log);
    }

    [Fact]
    public void The_speech_server_is_restarted_only_between_visitors_not_again_within_5_min_and_never_after_3_failures_in_a_row()
    {
        var restart = new PhotoBoothSpeechServerRestart(time);
        var visitors = new PhotoBoothVisitors(time, faceGated: false);
        string? Due(bool bloated = true, int attempts = 0) => restart.Due(true, visitors.AttractFor, bloated, attempts);

        Assert.Null(restart.Shown(startingIt: false));
        Assert.Equal("No restarts yet", restart.Shown(startingIt: true));
        Wait(19);
        Assert.Null(Due());
        Wait(1);
        Assert.Null(restart.Due(hasScript: false, visitors.AttractFor, true, 9));
        Assert.Null(Due(bloated: false, attempts: PhotoBoothSpeechServerRestart.UnansweredTries - 1));
        Assert.Equal("unanswered", Due(bloated: false, attempts: PhotoBoothSpeechServerRestart.UnansweredTries));
        // A visitor at the booth holds it off, however bloated.
        visitors.Face(new PhotoBoothFaces(1, 0.3));
        Wait(60);
        Assert.Null(Due());
        visitors.Left();
        Wait(20);
        Assert.Equal("bloated", Due());

        restart.Started("bloated");
        Assert.Null(Due());
        Assert.Equal("Restarting the speech server now", restart.Shown(true));
        Assert.False(restart.Finished(PhotoBoothRestartOutcome.Failed));
        Wait(299);
        Assert.Null(Due());
        Wait(1);
        Assert.Equal("bloated", Due());

        // A restart that ran starts the count of failures over; three failing in a row give up, once.
        var gaveUp = new List<bool>();
        foreach (var outcome in new[] { PhotoBoothRestartOutcome.Ran, PhotoBoothRestartOutcome.DidNotAnswer, PhotoBoothRestartOutcome.Failed, PhotoBoothRestartOutcome.Failed, PhotoBoothRestartOutcome.Failed })
        {
            restart.Started("bloated");
            gaveUp.Add(restart.Finished(outcome));
            Wait(300);
        }
        Assert.Equal([false, false, false, true, false], gaveUp);
        Assert.True(restart.GaveUp);
        Wait(3600);
        Assert.Null(Due(attempts: 9));
        Assert.Equal("6 so far; the last 65 min ago, and the script failed", restart.Shown(true));
    }

    [Fact]
    public async Task The_voice_runtime_given_back_mid_release_comes_back_when_the_release_ends_and_only_a_finished_release_is_returned_later()
    {
        var lend = new PhotoBoothRuntimeLend();
        var backs = 0;
        void Back() => backs++;

        lend.Reserve();
        Assert.True(lend.Held);
        Assert.False(lend.Return());
        Assert.False(lend.Held);

        // Given back while the release still runs: the caller brings nothing back, the release does when done.
        var release = new TaskCompletionSource<bool>();
        var lending = lend.LendAsync(() => release.Task, Back, log.Add);
        Assert.True(lend.Held);
        Assert.False(lend.Return());
        Assert.Equal(0, backs);
        release.SetResult(true);
        await lending;
        Assert.Equal(1, backs);
        Assert.False(lend.Return());

        // Released, then given back: the caller brings it back, once.
        await lend.LendAsync(() => Task.FromResult(true), Back, log.Add);
        Assert.True(lend.Return());
        Assert.False(lend.Return());

        // A release that failed or did not free it leaves nothing to bring back, whenever the return comes.
        await lend.LendAsync(() => throw new IOException("runtime busy"), Back, log.Add);
        Assert.False(lend.Return());
        var refused = new TaskCompletionSource<bool>();
        lending = lend.LendAsync(() => refused.Task, Back, log.Add);
        Assert.False(lend.Return());
        refused.SetResult(false);
        await lending;
        Assert.Equal(1, backs);
        Assert.Contains("[photo-booth] voice runtime release failed error=IOException", log);
    }
}
