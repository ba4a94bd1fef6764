/*
 * Checks the rules the tours rest on, timed with a hand-advanced clock. ModeTourStore refuses a
 * skip just as a step appears, ends a running tour when another starts, and defers ending on a
 * call end through its later callback. It also nudges after silence and replaces a dropped call's
 * step with a reaction line. The other tests cover ModeTourIdle and the booth's busy spell,
 * ModeTourCleanup's word marks, ModeTourKeyterms following the store, and the shelf of offers.
 */
using Cortex.App.Call;
using Cortex.App.Modes;
using Cortex.App.Modes.Tour;
using Cortex.Core.Desktop.Offline.PhotoBooth;

namespace Cortex.Tests.Modes;

/// <summary>The rules the tours rest on: skipping, ending, nudges, idleness, what was lost, keyterms, the shelf.</summary>
public sealed class ModeTourRuleTests
{
    /// <summary>
    /// A manual clock, advanced by hand, so every timing threshold can be hit exactly.
    /// </summary>
    private readonly ManualTime clock = new();
    private readonly List<string> log = [];

    /// <summary>
    /// A context with everything on and no meeting recording, so every tour can be offered.
    /// </summary>
    private static readonly ModeTourContext Ready = new(SignedIn: true, DictationKeyOn: true, LocalSpeechAnswers: true, MeetingRecording: false)
    {
        WorkOffline = true,
        DesktopControlOn = true,
    };

    /// <summary>
    /// Builds a store over the log and clock, with an optional callback that receives deferred
    /// work.
    /// </summary>
    private ModeTourStore Store(Action<Action>? later = null) => new(_ => { }, log.Add, clock, later: later);

    [Fact]
    public void A_skip_is_ignored_as_the_step_appears_then_passes_the_steps_that_need_what_never_happened()
    {
        var store = Store();
        store.Start(ModeTours.Coding(Ready));
        store.Handle(ModeTourEvent.CodingStarted);
        // A skip within JustShownFor of the step appearing is refused.
        Assert.False(store.Skip());

        clock.Advance(ModeTourStore.JustShownFor);
        // Once that time has passed, the skip goes past the steps that needed what never happened
        // and ends with the skipped line.
        Assert.True(store.Skip());

        Assert.True(store.IsDone);
        Assert.Equal(ModeTourText.CodingDoneSkipped, store.Line);
    }

    [Fact]
    public void Starting_a_tour_ends_the_one_walking_and_a_call_end_ends_a_tour_one_beat_later()
    {
        var deferred = new List<Action>();
        var store = Store(deferred.Add);
        var ended = new List<ModeTourEndWhy>();
        store.Ended += ended.Add;
        store.Start(ModeTours.Coding(Ready));
        store.Start(ModeTours.Talk(Ready));
        // Starting Talk ends the running Coding tour with TryAnother.
        Assert.Equal([ModeTourEndWhy.TryAnother], ended);

        store.PersonEnded(CallEndSource.Voice);
        // The call end is only queued, so the tour keeps running until the deferred action runs.
        Assert.True(store.IsRunning);
        deferred.Single()();

        Assert.False(store.IsRunning);
        Assert.Equal(CallEndSource.Voice, store.LastEndBy);
        Assert.Equal(ModeTourEndWhy.CallEnded, ended[^1]);
    }

    [Fact]
    public void A_silent_step_nudges_then_nudges_harder_and_a_drop_is_said_in_place_of_the_step()
    {
        var store = Store();
        store.Start(ModeTours.Dictation(Ready));
        // At NudgeAfter the first nudge shows, and at StrongerNudgeAfter the stronger one.
        clock.Advance(ModeTourText.NudgeAfter);
        store.Tick();
        Assert.Equal(ModeTourText.DictationHoldNudge, store.ReactionLine);
        clock.Advance(ModeTourText.StrongerNudgeAfter - ModeTourText.NudgeAfter);
        store.Tick();
        Assert.Equal(ModeTourText.DictationHoldNudgeStronger, store.ReactionLine);

        store.Start(ModeTours.Talk(Ready with { WorkOffline = false }));
        store.Handle(ModeTourEvent.WorkOfflineOn);
        store.Handle(ModeTourEvent.CallStarted);
        store.Handle(ModeTourEvent.CallDropped);
        // A dropped call's line takes the step's place, and Skip is hidden.
        Assert.Equal(ModeTourText.TalkCallDropped, store.ReactionLine);
        Assert.False(store.ShowsSkip);
    }

    [Fact]
    public void The_reader_is_idle_after_a_quiet_while_unless_something_is_working()
    {
        var idle = new ModeTourIdle(clock);
        clock.Advance(TimeSpan.FromSeconds(ModeTourIdle.IdleSeconds));
        Assert.True(idle.IsIdle);

        idle.Busy(true);
        clock.Advance(TimeSpan.FromMinutes(5));
        // While busy, no amount of quiet makes the reader idle.
        Assert.False(idle.IsIdle);
        idle.Busy(false);
        // Clearing busy restarts the wait, so the reader is not idle at once.
        Assert.False(idle.IsIdle);
        clock.Advance(TimeSpan.FromSeconds(ModeTourIdle.IdleSeconds));
        Assert.True(idle.IsIdle);
    }

    [Fact]
    public void Letting_go_of_the_booth_call_ends_its_busy_spell_so_the_idle_wait_runs_again()
    {
        var idle = new ModeTourIdle(clock);
        // The booth runs its callbacks inline.
        var booth = new ModeTourBooth(idle, run => run());
        // The socket factory throws if it is ever opened, and the audio device is silent.
        booth.Attach(new PhotoBoothCall(
            new PhotoBoothSocket(new PhotoBoothParts(() => throw new InvalidOperationException("never opened"), new Uri("ws://127.0.0.1/"))),
            new Cortex.Core.Voice.SilentAudioDevice()));
        idle.Busy(true);

        // Detaching ends the busy spell, so the idle wait runs again.
        booth.Detach();
        clock.Advance(TimeSpan.FromSeconds(ModeTourIdle.IdleSeconds));

        Assert.True(idle.IsIdle);
    }

    [Fact]
    public void Cleanup_marks_the_words_that_never_landed_with_what_landed_instead_and_nothing_when_all_arrived()
    {
        var words = ModeTourCleanup.Dropped("um I went there", "I gone there.");

        Assert.Equal(
            new ModeTourWord[] { new("um", true), new("I", false), new("went", true, "gone"), new("there", false) },
            words!);
        Assert.Equal("Cleaned up. Dropped: um Fixed: went to gone", ModeTourText.CleanupSpoken(words!));
        // Identical words give null, and so does empty raw text.
        Assert.Null(ModeTourCleanup.Dropped("I went there", "I went there."));
        Assert.Null(ModeTourCleanup.Dropped("", "anything"));
    }

    [Fact]
    public void Keyterms_hold_only_for_the_running_tour_and_its_own_ear()
    {
        var store = Store();
        var keyterms = new ModeTourKeyterms();
        keyterms.Follow(store, log.Add);
        store.Start(ModeTours.Coding(Ready));

        // The Coding tour's keyterms are set on the Commands ear only.
        Assert.Equal(["breakout", "donut bricks"], keyterms.On(ModeTourEar.Commands).Terms);
        Assert.Empty(keyterms.On(ModeTourEar.Press).Terms);
        Assert.Contains(log, line => line.StartsWith("[tour] keyterms=tour:coding", StringComparison.Ordinal));
        store.End(ModeTourEndWhy.EndTour);
        // Ending the tour clears them.
        Assert.Empty(keyterms.On(ModeTourEar.Commands).Terms);
    }

    [Fact]
    public void The_shelf_offers_each_tour_blocks_all_while_a_meeting_records_and_names_a_missing_speech_server()
    {
        var shelf = ModeTours.Shelf(Ready);
        // The five tours are offered in this order, all enabled.
        Assert.Equal(["dictation", "live-audio", "coding", "talk", "photo-booth"], shelf.Offers.Select(offer => offer.Tour.Id));
        Assert.All(shelf.Offers, offer => Assert.True(offer.Enabled));
        // Two tours are listed for Talk mode.
        Assert.Equal(2, shelf.AllFor(CortexMode.Talk).Count);

        var recording = ModeTours.Shelf(Ready with { MeetingRecording = true });
        // A recording meeting blocks the shelf and disables every offer.
        Assert.Equal(ModeTourText.FinishMeetingFirst, recording.Blocked);
        Assert.DoesNotContain(recording.Offers, offer => offer.Enabled);

        var noSpeech = ModeTours.Shelf(Ready with { LocalSpeechAnswers = false });
        // With no local speech server, no offer remains and one gap line names all five tours.
        Assert.Empty(noSpeech.Offers);
        Assert.Equal("The Dictation, Live audio, Coding, Talk and Photo booth tours need the speech server on this PC",
            noSpeech.GapFor(TourPart.SpeechServer)!.Line);
        // An unknown speech answer (null) reports no gap.
        Assert.Empty(ModeTours.Shelf(Ready with { LocalSpeechAnswers = null }).Gaps);
    }
}
