#pragma warning disable CA1416
using Cortex.App.Modes.Tour;

namespace Cortex.App.Screens;

/// <summary>
/// The mode tours, frozen at chosen points for screenshots. A still cannot advance through a
/// one-shot beat, so each beat a state SHOWS is REPLAYED through the SAME store methods the live
/// run calls. StoreFor only applies events in order for the shot's state, on fixed demo data.
/// </summary>
internal static class TourCardScreens
{
    public const string Kind = "tour-card";
    /// <summary>
    /// Every name here needs a matching case below, or StoreFor returns null for it.
    /// </summary>
    public const string States =
        "dictation-hearing, dictation-typed, dictation-done, live-audio-done, talk-done, coding-done, " +
        "dictation-key-off, talk-off, talk-start, coding-off, coding-start, photo-booth-start, live-audio-pick, " +
        "dictation-hold, coding-change, talk-dropped, coding-dropped";

    /// A clock that stands still unless a shot advances it.
    private sealed class FixtureClock : TimeProvider
    {
        /// <summary>
        /// A fixed start instant, so every run renders the same times.
        /// </summary>
        private DateTimeOffset now = new(2026, 10, 30, 21, 32, 0, TimeSpan.Zero);
        public override DateTimeOffset GetUtcNow() => now;
        public void Advance(TimeSpan by) => now += by;
    }

    /// <summary>
    /// Heard and Typed form the cleanup pair: Typed is Heard without "um", "uh" and their commas,
    /// and the drop is built from the two.
    /// </summary>
    private const string Heard = "And, um, it works with no, uh, internet at all.";
    private const string Typed = "And it works with no internet at all.";

    /// <summary>Ingredients the running app supplies for real.</summary>
    private static readonly ModeTourContext Context = new(
        SignedIn: true, DictationKeyOn: true, LocalSpeechAnswers: true, MeetingRecording: false)
        { TalkOnThisPc = true, TalkAgentReady = true, DesktopControlOn = true };

    /// The notes beats' context: offline work on and a notes model loaded.
    private static readonly ModeTourContext Ready = Context with { WorkOffline = true, NotesModelReady = true };

    /// <summary>The store the running app would hold if <paramref name="state"/> were the
    /// moment: Start with the real beats, then each event the shot SHOWS, in order.</summary>
    public static ModeTourStore StoreFor(string state)
    {
        // A fresh clock per call keeps one shot's advances out of another's.
        var clock = new FixtureClock();
        ModeTourStore store;

        switch (state)
        {
            case "dictation-hearing": // held, and the first line shows what is heard
                store = new ModeTourStore(_ => { }, _ => { }, clock, null, null, () => true);
                store.Start(ModeTours.Dictation(Context));
                store.PressShows(ModeTourPress.Hold);
                store.Hearing(1, "So all of this runs right here", pressing: true);
                return store;
            case "dictation-typed": // cleaned: the second line typed with its cleanup drop
                store = new ModeTourStore(_ => { }, _ => { }, clock, null, null, () => true);
                store.Start(ModeTours.Dictation(Context));
                store.Typed(1, TimeSpan.FromMilliseconds(380),
                    "So all of this runs right here on this PC, with no internet.");
                store.Handle(ModeTourEvent.Accept);
                store.Handle(ModeTourEvent.DictationNext);
                store.Typed(2, TimeSpan.FromMilliseconds(420), Typed,
                    ModeTourCleanup.Dropped(Heard, Typed));
                return store;
            case "dictation-done": // the cleanup drop shows, the narration over: done
                store = new ModeTourStore(_ => { }, _ => { }, clock, null, null, () => true);
                store.Start(ModeTours.Dictation(Context));
                store.Typed(1, TimeSpan.FromMilliseconds(380),
                    "So all of this runs right here on this PC, with no internet.");
                store.Handle(ModeTourEvent.Accept);
                store.Handle(ModeTourEvent.DictationNext);
                store.Typed(2, TimeSpan.FromMilliseconds(420), Typed,
                    ModeTourCleanup.Dropped(Heard, Typed));
                // Narration finishes before the heart cue, as in the live order.
                foreach (var f in new[] { ModeTourEvent.DictationNarrated, ModeTourEvent.CueHeart })
                { store.Handle(f); }
                return store;
            case "live-audio-done": // the question answered, the lines settled
                store = new ModeTourStore(_ => { }, _ => { }, clock, () => true, null, null);
                store.Start(ModeTours.LiveAudio(Context));
                foreach (var f in new[] { ModeTourEvent.LiveAudioAsked, ModeTourEvent.UserSeen,
                    ModeTourEvent.LineRead, ModeTourEvent.AnswerRead, ModeTourEvent.NarrationDone,
                    ModeTourEvent.MeetingDrop, ModeTourEvent.Tick })
                {
                    store.Handle(f);
                    // Each event is followed by a jump of both read windows and a Tick, so the
                    // store acts on that time as passed before the next event arrives.
                    clock.Advance(ModeTours.LiveAudioReadFor + ModeTours.LiveAudioAnswerReadFor);
                    store.Tick();
                }
                return store;
            case "talk-done": // Talk narrated through to its end
                store = new ModeTourStore(_ => { }, _ => { }, clock, null, null, null);
                store.Start(ModeTours.Talk(Ready));
                // The repeats are intended: each entry replays one occurrence, so two agent lines
                // are narrated and two talk lines read.
                foreach (var f in new[] { ModeTourEvent.CueTalk, ModeTourEvent.AgentNarrated,
                    ModeTourEvent.AgentNarrated, ModeTourEvent.TalkLineRead, ModeTourEvent.TalkLineRead,
                    ModeTourEvent.TalkUserSeen, ModeTourEvent.TalkDone })
                { store.Handle(f); }
                return store;
            case "coding-done": // every click shown and dealt: the story has ended
                store = new ModeTourStore(_ => { }, _ => { }, clock, null, null, null);
                store.Start(ModeTours.Coding(Ready));
                foreach (var f in new[] { ModeTourEvent.CodingPlaying, ModeTourEvent.CodingSeen,
                    ModeTourEvent.CodingDone, ModeTourEvent.CodingNarrated, ModeTourEvent.CodingEnded })
                {
                    store.Handle(f);
                    // Same pattern as the live-audio case: each coding event gets a full play time
                    // and a Tick before the next one.
                    clock.Advance(ModeTours.CodingPlayFor);
                    store.Tick();
                }
                return store;
            case "coding-change": // a recorded change shows once its play time has passed
                store = new ModeTourStore(_ => { }, _ => { }, clock, null, null, null);
                store.Start(ModeTours.Coding(Ready));
                store.Handle(ModeTourEvent.CodingPlaying);
                store.Handle(ModeTourEvent.CodingSeen);
                clock.Advance(ModeTours.CodingPlayFor);
                // The clock only moves when a shot calls Advance, so a Tick is what lets the store
                // act on the moved time.
                store.Tick();
                return store;
            case "coding-dropped":
            case "talk-dropped": // a beat started and then dropped
                store = new ModeTourStore(_ => { }, _ => { }, clock, null, null, null);
                // Both dropped states share this setup; talk drops with BeatEnded, coding with
                // CodingDropped.
                var talk = state == "talk-dropped";
                store.Start(talk ? ModeTours.Talk(Ready) : ModeTours.Coding(Ready));
                store.Handle(talk ? ModeTourEvent.CueTalk : ModeTourEvent.CodingPlaying);
                store.Handle(talk ? ModeTourEvent.BeatEnded : ModeTourEvent.CodingDropped);
                return store;
        }

        // The establishing views: the tour started with the context that shapes its first line.
        ModeTour? tour = state switch
        {
            "dictation-key-off" => ModeTours.Dictation(Ready with { DictationKeyOn = false }),
            "dictation-hold" => ModeTours.Dictation(Ready),
            "talk-off" => ModeTours.Talk(Ready with { WorkOffline = false, TalkOnThisPc = false }),
            "talk-start" => ModeTours.Talk(Ready),
            "coding-off" => ModeTours.Coding(Ready with { WorkOffline = false }),
            "coding-start" => ModeTours.Coding(Ready),
            "photo-booth-start" => ModeTours.PhotoBooth(Ready),
            "live-audio-pick" => ModeTours.MeetingPick(Ready with { PodcastOn = true }),
            _ => null,
        };
        // An unknown state yields null, so callers must handle a missing store.
        if (tour is null) { return null; }

        // Started but fed no events, so the view shows only the first line the context selects.
        var idle = new ModeTourStore(_ => { }, _ => { }, clock, null, null, null);
        idle.Start(tour);
        return idle; // not fed: no line typed, nothing shown yet
    }
}
