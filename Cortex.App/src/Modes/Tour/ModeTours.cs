/*
 * Builds each mode's guided tour as data and decides which tours can be offered right now. Shelf
 * reads a ModeTourContext and sorts each mode by whether its speech server answers, is still being
 * checked, or is missing. Only for a mode that runs does it call that tour's builder and wrap the
 * result in a TourOffer with an enabled flag and a note. Each builder (Dictation, LiveAudio,
 * Podcast, Coding, Talk, PhotoBooth) returns a ModeTour of ordered steps, each with the events it
 * waits for, its reactions to other events and its actions. The context's flags decide which
 * optional opening steps appear. Starting swaps the plain live audio offer for MeetingPick when
 * the Podcast sample and the meeting card are both on.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Cortex.App.Modes.Tour;

/// <summary>The product's own tours, one per mode.</summary>
public static class ModeTours
{
    /// <summary>
    /// Tour ids are the strings Shelf, Starting and RecordsMeeting compare against, so renaming one
    /// changes which tour those checks match.
    /// </summary>
    public const string DictationId = "dictation";
    public const string LiveAudioId = "live-audio";
    // The Podcast sample's arc, and the picker that offers it beside the plain
    // meeting.
    public const string PodcastId = "live-audio-podcast";
    /// <summary>
    /// Id of the one-step picker built by MeetingPick. RecordsMeeting does not list it, because the
    /// picker itself records nothing until a choice leads into one of the two arcs.
    /// </summary>
    public const string MeetingPickId = "live-audio-pick";
    /// <summary>
    /// Talk's tour and the photo booth's tour both run under CortexMode.Talk, but each keeps its
    /// own id here.
    /// </summary>
    public const string TalkId = "talk";
    public const string CodingId = "coding";
    public const string PhotoBoothId = "photo-booth";
    /// <summary>
    /// The Notepad file name is built into both trouble lines, so the user is told exactly which
    /// window to close.
    /// </summary>
    public const string NotepadFile = "Assistant tour.txt";
    /// <summary>How long the live audio arc keeps each description on screen
    /// at least, and how long the coding steps hold after they're met.</summary>
    public static readonly TimeSpan LiveAudioReadFor = TimeSpan.FromSeconds(8);
    /// <summary>
    /// Used as HeldAfterMet on the question step of both the standup and the Podcast arcs, so the
    /// answer stays readable for 8 seconds before the notes step.
    /// </summary>
    public static readonly TimeSpan LiveAudioAnswerReadFor = TimeSpan.FromSeconds(8);
    /// <summary>
    /// Held after the first game is written, giving 12 seconds to watch it play before the tour
    /// moves on to changing it.
    /// </summary>
    public static readonly TimeSpan CodingPlayFor = TimeSpan.FromSeconds(12);
    /// <summary>
    /// Held after the rule change and after the restyle, 8 seconds each.
    /// </summary>
    public static readonly TimeSpan CodingLookFor = TimeSpan.FromSeconds(8);
    /// <summary>How long the photo booth's tour watches the new photo.</summary>
    public static readonly TimeSpan PhotoLookFor = TimeSpan.FromSeconds(10);

    /// <summary>Tours offered right now, first offer first.</summary>
    public static IReadOnlyList<TourOffer> Offered(ModeTourContext c) =>
        Shelf(c).Offers;

    /// <summary>The shelf: offers, plus the modes whose tour can't run and why,
    /// plus the modes still checking for a speech server.</summary>
    public static TourShelf Shelf(ModeTourContext c)
    {
        // Computed once and shared by every offer below. When it is non-null, no offer is enabled,
        // and it is also handed to TourShelf as the shelf-wide reason.
        var noLine = Blocked(c);
        var offers = new List<TourOffer>();
        var checking = new HashSet<CortexMode>();
        // Keyed by TourPart so gaps can be grouped and sorted. The local Offer function below only
        // ever files names under SpeechServer.
        var hidden = new Dictionary<TourPart, List<string>>();
        // Sorts one mode onto the shelf. The offer factory is invoked only when the footing is
        // Runs, so tours for checking or missing modes are never built. A checking mode lands in
        // the checking set, and anything else adds its display name to the speech-server gap.
        void Offer(CortexMode mode, string name, Footing footing, Func<TourOffer> offer)
        {
            switch (footing)
            {
                case Footing.Runs: offers.Add(offer()); break;
                case Footing.Checking: checking.Add(mode); break;
                default:
                    if (!hidden.TryGetValue(TourPart.SpeechServer, out var names))
                        hidden[TourPart.SpeechServer] = names = [];
                    // A mode with no speech server is listed by name, for example "Dictation", and
                    // is neither offered nor reported as checking.
                    names.Add(name);
                    break;
            }
        }
        // Dictation has no readiness of its own. Its note is the Notepad trouble line, which is
        // passed whether or not a block line exists, unlike Coding, Talk and the booth.
        Offer(CortexMode.Dictate, "Dictation", OnSpeechServer(c.LocalSpeechAnswers),
            () => new TourOffer(Dictation(c), noLine is null, TroubleLine(c.Trouble)));
        // When the recorder is off, live audio is skipped entirely: it is not offered, not counted
        // as checking, and not listed as a gap.
        if (c.MeetingRecorderOn)
            Offer(CortexMode.Meeting, "Live audio", OnSpeechServer(c.LocalSpeechAnswers), () =>
            {
                // The model check comes before the card check, so with both missing the user sees
                // only the download line. Unlike Coding and Talk, this note is kept even when
                // noLine blocks the offer.
                var readiness =
                    !c.NotesModelReady ? "Download the offline model in Offline settings first" :
                    !c.MeetingCardOn ? "Turn on Desktop Control with the orb docked first" : null;
                return new TourOffer(LiveAudio(c), noLine is null && readiness is null, readiness);
            });
        Offer(CortexMode.Coding, "Coding", OnSpeechServer(c.LocalSpeechAnswers), () =>
        {
            // An active call is reported before the missing model, and the readiness note is
            // dropped whenever noLine already explains why the offer is off.
            var readiness =
                c.CallActive ? "End the call first" :
                !c.NotesModelReady ? "Download the offline model in Offline settings first" : null;
            return new TourOffer(Coding(c), noLine is null && readiness is null,
                noLine is null ? readiness : null);
        });
        // Talk's footing can be Runs even without a local speech server, when its runtime agent is
        // ready and hears itself.
        Offer(CortexMode.Talk, "Talk", TalkFooting(c), () =>
        {
            // Desktop Control has to be on unless the tour turns on Work
            // offline; talking on the runtime needs no offline model.
            var readiness =
                c.CallActive ? "End the call first" :
                !c.DesktopControlOn && !TalkTurnsOnWorkOffline(c) ? "Turn on Desktop Control first" :
                !TalksOnRuntime(c) && !c.NotesModelReady ? "Download the offline model in Offline settings first" : null;
            return new TourOffer(Talk(c), noLine is null && readiness is null, noLine is null ? readiness : null);
        });
        // The photo booth uses the speech-server footing but files itself under CortexMode.Talk,
        // so while checking it shares Talk's entry in the checking set.
        var booth = OnSpeechServer(c.LocalSpeechAnswers);
        // The booth is left out entirely only when its speech server is still being checked while
        // Talk already runs on its runtime. For example, LocalSpeechAnswers null with
        // TalkAgentReady and RuntimeHearsItself true gives booth Checking and Talk Runs, so the
        // booth is neither offered nor marked as checking.
        if (booth != Footing.Checking || TalkFooting(c) != Footing.Runs)
            Offer(CortexMode.Talk, "Photo booth", booth, () =>
            {
                var readiness =
                    c.CallActive ? "End the call first" :
                    c.CameraPresent == false ? "Connect a camera to use the photo booth" :
                    !c.CameraAllowed ? "Turn on camera access in Windows Settings first" : null;
                // A readiness line wins over the download note. With no readiness issue and
                // BoothDownloadBytes of 0, the note is null. With a positive byte count, the note
                // comes from ModeTourText.PhotoBoothDownloadNote.
                var note = readiness ?? (c.BoothDownloadBytes > 0 ? ModeTourText.PhotoBoothDownloadNote(c.BoothDownloadBytes) : null);
                return new TourOffer(PhotoBooth(c), noLine is null && readiness is null,
                    noLine is null ? note : null);
            });
        // While any mode is still checking, no gaps are listed yet.
        var gaps = checking.Count > 0 ? (IReadOnlyList<TourGap>)[]
            : [.. hidden.OrderBy(part => part.Key)
                .Select(part => new TourGap(part.Key, part.Value))];
        // The offers keep the order in which Offer was called: Dictation, Live audio, Coding,
        // Talk, then Photo booth, skipping any that did not run.
        return new TourShelf(offers, noLine)
        {
            Checking = checking,
            Gaps = gaps,
            TourRunning = c.TourRunning,
        };
    }

    /// <summary>Where a mode's tour stands on its speech server.</summary>
    private enum Footing { Runs, Checking, NoSpeechServer }

    /// <summary>
    /// A null answer means the speech server has not replied yet, so the mode is reported as
    /// checking rather than as missing.
    /// </summary>
    private static Footing OnSpeechServer(bool? answers) => answers switch
    {
        true => Footing.Runs,
        null => Footing.Checking,
        false => Footing.NoSpeechServer,
    };

    /// <summary>
    /// The runtime path needs both the agent ready and RuntimeHearsItself. If either is false, Talk
    /// falls back to the same speech-server footing as the other modes.
    /// </summary>
    private static Footing TalkFooting(ModeTourContext c) =>
        TalksOnRuntime(c) && c.RuntimeHearsItself ? Footing.Runs : OnSpeechServer(c.LocalSpeechAnswers);

    /// <summary>
    /// Compared with true so that both null and false count as not running Talk on the runtime.
    /// </summary>
    private static bool TalksOnRuntime(ModeTourContext c) => c.TalkAgentReady == true;

    // Whether Talk's tour starts with a step that turns on Work offline.
    private static bool TalkTurnsOnWorkOffline(ModeTourContext c) =>
        TalksOnRuntime(c) ? !c.TalkOnThisPc : !c.WorkOffline;

    /// <summary>
    /// Checked in order: signed out first, then a running tour, then a meeting recording, so only
    /// the first matching reason is shown.
    /// </summary>
    private static string? Blocked(ModeTourContext c)
    {
        // One tour at a time, and a meeting recording holds the hardware, so
        // either line says why the tour links are off.
        if (!c.SignedIn) return "Sign in to take a tour";
        if (c.TourRunning) return "End the current tour to start another";
        if (c.MeetingRecording) return "Finish the current meeting to take a tour";
        return null;
    }

    /// <summary>
    /// Only the two Notepad problems produce a line. Any other ModeTourTrouble value gives null, so
    /// Dictation's offer carries no note.
    /// </summary>
    private static string? TroubleLine(ModeTourTrouble trouble) => trouble switch
    {
        ModeTourTrouble.NotepadDidNotOpen =>
            $"Notepad didn't open. Close {NotepadFile} if it's open, then try again.",
        ModeTourTrouble.NotepadLeftOpen =>
            $"Close {NotepadFile} in Notepad, then try again.",
        _ => null,
    };

    /// <summary>Dictation's tour: turning on the key if needed, a hold,
    /// hands-free on, then hands-free off, all typed into Notepad. The
    /// hands-free line and the closing line mention the fillers only when
    /// cleanup is on.</summary>
    public static ModeTour Dictation(ModeTourContext c)
    {
        // Shared by all three Dictation steps. It fires on Copied, when the dictated words went to
        // the clipboard instead of into Notepad.
        var trouble = new ModeTourReaction("Your words went to the clipboard. Click in Notepad, then try again.",
            ModeTourAction.None, null);
        // Shared across the steps as the reaction to SpeechDown.
        var noSpeechServer = new ModeTourReaction("Local speech isn't running.",
            ModeTourAction.None, null);
        var steps = new List<ModeTourStep>();
        // The key step comes first only when the dictation key is off. It opens Notepad on
        // arrival, so the hold step below must not open it again.
        if (!c.DictationKeyOn)
            steps.Add(new ModeTourStep(
                "Dictation listens while you hold Right Alt. Turn it on to start.",
                [ModeTourEvent.DictationKeyOn])
            {
                Action = ModeTourAction.TurnOnDictationKey,
                ActionLabel = "Turn on Right Alt",
                Target = ModeTourTarget.Notepad,
                OnArrival = ModeTourAction.OpenNotepad,
            });
        // Given to the hold step for both hands-free events, so tapping instead of holding is
        // explained rather than counted as done.
        var hands = new ModeTourReaction("That's hands-free, which comes next. Tap Right Alt to stop it, then hold Right Alt while you talk.",
            ModeTourAction.None, null);
        // The argument is built before Add runs, so steps.Count here counts only the earlier
        // steps. It is 0 when the key was already on, and only then does this step open Notepad
        // itself.
        steps.Add(new ModeTourStep(
            "Hold Right Alt and say:", [ModeTourEvent.HoldDictated])
        {
            Say = "So all of this runs right here on this PC, with no internet.",
            Target = ModeTourTarget.Notepad,
            OnArrival = steps.Count == 0 ? ModeTourAction.OpenNotepad : ModeTourAction.None,
            Reactions = new Dictionary<ModeTourEvent, ModeTourReaction>
            {
                [ModeTourEvent.Copied] = trouble,
                [ModeTourEvent.SpeechDown] = noSpeechServer,
                [ModeTourEvent.HandsFreeStarted] = hands,
                [ModeTourEvent.HandsFreeDictated] = hands,
            },
            Nudges =
            [
                new ModeTourNudge(ModeTourText.NudgeAfter, "Hold the Alt key to the right of the space bar while you talk."),
                new ModeTourNudge(ModeTourText.StrongerNudgeAfter, "Hold Right Alt, say a sentence, then let go."),
            ],
        });
        // Waits for both HandsFreeStarted and HandsFreeDictated. A plain hold during this step
        // gets its own reaction, telling the user to tap instead.
        steps.Add(new ModeTourStep(
            c.CleanupOn
                ? "Tap Right Alt for hands-free, then say anything, ums and uhs included. It types as you talk, without them."
                : "Tap Right Alt for hands-free, then say anything. It types as you talk.",
            [ModeTourEvent.HandsFreeStarted, ModeTourEvent.HandsFreeDictated])
        {
            Target = ModeTourTarget.Notepad,
            Reactions = new Dictionary<ModeTourEvent, ModeTourReaction>
            {
                [ModeTourEvent.Copied] = trouble,
                [ModeTourEvent.SpeechDown] = noSpeechServer,
                [ModeTourEvent.HoldDictated] = new ModeTourReaction(
                    "That was a hold. Now tap Right Alt once, let go, and talk.", ModeTourAction.None, null),
            },
        });
        // Only HandsFreeStopped is waited for; until then, hands-free keeps typing into Notepad.
        steps.Add(new ModeTourStep(
            "Tap Right Alt to stop hands-free. Until then, it keeps typing what it hears.",
            [ModeTourEvent.HandsFreeStopped])
        {
            Target = ModeTourTarget.Notepad,
            Reactions = new Dictionary<ModeTourEvent, ModeTourReaction>
            {
                [ModeTourEvent.Copied] = trouble,
                [ModeTourEvent.SpeechDown] = noSpeechServer,
            },
        });
        // The closing line mentions the fillers only when CleanupOn is true, matching the
        // hands-free step's wording.
        var done = c.CleanupOn
            ? "Dictation works in any text field, not just Notepad. Hold Right Alt to talk, or tap it for hands-free. The fillers come out either way."
            : "Dictation works in any text field, not just Notepad. Hold Right Alt to talk, or tap it for hands-free.";
        // The tour is tied to CortexMode.Dictate with DictationId, so Shelf files it as the
        // Dictation offer.
        return new ModeTour(DictationId, CortexMode.Dictate, "Dictation", steps, done);
    }

    /// <summary>Live audio's tour: the recording notice if it hasn't been
    /// seen, a sample meeting transcribed as it plays, a pause for you to
    /// speak, a question to the assistant once it ends, then the notes.</summary>
    public static ModeTour LiveAudio(ModeTourContext c)
    {
        // The same reaction object is used by every step that lists RecordingDropped, including
        // the question step's own dictionary.
        var stopped = new ModeTourReaction("The recording stopped. End the tour to start over.",
            ModeTourAction.None, null);
        // This one dictionary instance is handed as Reactions to several steps below.
        var dropped = new Dictionary<ModeTourEvent, ModeTourReaction>
        {
            [ModeTourEvent.RecordingDropped] = stopped,
        };
        var steps = new List<ModeTourStep>();
        // When the recording notice has already been seen, this step is left out and the sample
        // step below starts the meeting itself.
        if (!c.MeetingDisclosed)
            steps.Add(new ModeTourStep(
                "The assistant asks before it records a meeting. Choose Record on its note to begin.",
                [ModeTourEvent.RecordingStarted])
            {
                Target = ModeTourTarget.MeetingView,
                OnArrival = ModeTourAction.StartMeeting,
            });
        // Without the notice, this step starts the sample itself and waits for
        // the recording too.
        steps.Add(new ModeTourStep(
            "A sample meeting is playing in the card. The assistant hears its sound and writes each line as it's said.",
            steps.Count == 0
                ? [ModeTourEvent.RecordingStarted, ModeTourEvent.TurnsSeparated]
                : [ModeTourEvent.TurnsSeparated])
        {
            Target = ModeTourTarget.Island,
            OnArrival = steps.Count == 0 ? ModeTourAction.PlayOpeningTurns : ModeTourAction.None,
            Reactions = dropped,
            ShownAtLeast = LiveAudioReadFor,
        });
        // Done on SamplePaused. OnSkip ends the sample, so skipping here does not leave it
        // playing.
        steps.Add(new ModeTourStep(
            "Each turn gets its own line as it's said. Voices from the meeting show as Others, and yours as You.",
            [ModeTourEvent.SamplePaused])
        {
            Target = ModeTourTarget.Island,
            Reactions = dropped,
            ShownAtLeast = LiveAudioReadFor,
            OnSkip = ModeTourAction.EndSample,
        });
        // Opens the mic on arrival. The line to say is shown as an example, and the nudge accepts
        // anything the user adds.
        steps.Add(new ModeTourStep(
            "The meeting's paused for you. Maya asked for your update, so answer out loud.",
            [ModeTourEvent.YouSpoke])
        {
            Say = "I'll send the demo video to customers by Wednesday.",
            Target = ModeTourTarget.Island,
            OnArrival = ModeTourAction.OpenMic,
            Reactions = dropped,
            Nudges = [new ModeTourNudge(
                ModeTourText.NudgeAfter, "Say anything you'd add to the meeting. It shows up as You.")],
        });
        // Resumes the sample on arrival and waits for SampleEnded. Like the earlier sample steps,
        // skipping ends the sample.
        steps.Add(new ModeTourStep(
            "There's your line, marked You. The assistant keeps it with everyone else's.",
            [ModeTourEvent.SampleEnded])
        {
            Target = ModeTourTarget.Island,
            OnArrival = ModeTourAction.ResumeSample,
            Reactions = dropped,
            ShownAtLeast = LiveAudioReadFor,
            OnSkip = ModeTourAction.EndSample,
        });
        // Once the sample is over, the mic opens for a question; the answer
        // shows at the top of the transcript before the notes.
        steps.Add(new ModeTourStep(
            "The meeting's over. Ask the assistant about it. Its answer shows at the top of the transcript.",
            [ModeTourEvent.MeetingAnswered])
        {
            Say = "Hey Cortex, what did they decide?",
            Target = ModeTourTarget.Island,
            OnArrival = ModeTourAction.OpenMic,
            HeldAfterMet = LiveAudioAnswerReadFor,
            MetLine = "That's the assistant's answer, from the meeting itself. The notes are next. Say \"next\" to go now.",
            NextLabel = "See the notes",
            Reactions = new Dictionary<ModeTourEvent, ModeTourReaction>
            {
                [ModeTourEvent.AskUnanswered] = new(
                    "The assistant couldn't answer that one. Try again, starting with \"Hey Cortex\".", ModeTourAction.None, null),
                [ModeTourEvent.RecordingDropped] = stopped,
            },
            Nudges =
            [
                new ModeTourNudge(ModeTourText.NudgeAfter, "Start with \"Hey Cortex\", then ask your question."),
                new ModeTourNudge(ModeTourText.StrongerNudgeAfter, "The assistant only answers questions that start with \"Hey Cortex\"."),
            ],
        });
        // Ends the meeting on arrival and waits for NotesWritten. The tour's own EndsWhenCardGoes
        // and DoneTarget below then govern the finish.
        steps.Add(new ModeTourStep(
            "The assistant ends the recording and writes the meeting's notes on this PC.",
            [ModeTourEvent.NotesWritten])
        {
            Target = ModeTourTarget.Island,
            OnArrival = ModeTourAction.EndMeeting,
        });
        // EndsWhenCardGoes is set for this arc and the Podcast arc, and DoneTarget points the
        // closing text at the notes summary.
        return new ModeTour(LiveAudioId, CortexMode.Meeting, "Live audio", steps,
            "These are the meeting's notes, written on this PC: the summary, action items and transcript. Your own meetings' notes stay in Notes. This sample's are deleted when you leave the page.")
        {
            EndsWhenCardGoes = true,
            DoneTarget = ModeTourTarget.NotesSummary,
        };
    }

    /// <summary>Whether the tour with this id records a meeting: the plain
    /// live audio arc or the Podcast one.</summary>
    public static bool RecordsMeeting(string? id) => id is LiveAudioId or PodcastId;

    /// <summary>The arc a start begins. A card's Meeting page that can offer
    /// the Podcast sample offers both through one picker; everywhere else the
    /// offered arc is the one that runs.</summary>
    public static ModeTour Starting(ModeTour offered, ModeTourContext c)
    {
        // Only a live audio offer is ever swapped. For example, a LiveAudio offer with PodcastOn
        // true but MeetingCardOn false runs unchanged, and any other tour id returns the offer as
        // given.
        if (offered.Id != LiveAudioId || !c.PodcastOn || !c.MeetingCardOn)
            return offered;
        // MeetingPick rebuilds both arcs from the same context rather than reusing the offered
        // tour.
        return MeetingPick(c);
    }

    /// <summary>Live audio's tour as it's offered when the Podcast sample can
    /// play: a single step picking the standup meeting or the podcast, each
    /// choice leading into its own arc.</summary>
    public static ModeTour MeetingPick(ModeTourContext c) => new(
        Id: MeetingPickId,
        Mode: CortexMode.Meeting,
        Name: "Live audio",
        Steps:
        [
            new ModeTourStep(
                "Pick a meeting for the assistant to record. It takes notes on either one on this PC.", [])
            {
                // The picker's single step waits for no events; choosing an option leads into the
                // full tour carried by that choice.
                Target = ModeTourTarget.MeetingView,
                Choices =
                [
                    new ModeTourChoice("Option 1: Standup Meeting", LiveAudio(c))
                    {
                        // Preview differs per choice: Voices for the standup and Clip for the
                        // podcast.
                        Detail = "Teammates plan a launch.",
                        Preview = ModeTourPreview.Voices,
                    },
                    new ModeTourChoice("Option 2: Podcast Recording", Podcast(c))
                    {
                        Detail = "Podcast interview with a Deepgram Data Engineer.",
                        Preview = ModeTourPreview.Clip,
                    },
                ],
            },
        ],
        Done: "These are the meeting's notes, written on this PC: the summary, action items and transcript. Your own meetings' notes stay in Notes. This sample's are deleted when you leave the page.");

    /// <summary>Live audio's tour run on the Podcast sample: the clip
    /// transcribed as it plays, what the assistant makes of it, a question
    /// about it, then the notes.</summary>
    public static ModeTour Podcast(ModeTourContext c)
    {
        // Same reaction and shared dictionary as the standup arc, kept separately so this arc
        // builds on its own.
        var stopped = new ModeTourReaction("The recording stopped. End the tour to start over.",
            ModeTourAction.None, null);
        var dropped = new Dictionary<ModeTourEvent, ModeTourReaction>
        {
            [ModeTourEvent.RecordingDropped] = stopped,
        };
        var steps = new List<ModeTourStep>();
        // This step starts the Podcast meeting, not the standup, and is added only when the notice
        // has not been seen.
        if (!c.MeetingDisclosed)
            steps.Add(new ModeTourStep(
                "The assistant asks before it records a meeting. Choose Record on its note to begin.",
                [ModeTourEvent.RecordingStarted])
            {
                Target = ModeTourTarget.MeetingView,
                OnArrival = ModeTourAction.StartPodcastMeeting,
            });
        // Without the notice, this step starts the podcast itself and waits for
        // the recording too.
        steps.Add(new ModeTourStep(
            "A podcast is playing beside the meeting. Speech-to-text runs on this PC, so each line shows as it's said and the sound never leaves it.",
            steps.Count == 0
                ? [ModeTourEvent.RecordingStarted, ModeTourEvent.TurnsSeparated]
                : [ModeTourEvent.TurnsSeparated])
        {
            Target = ModeTourTarget.Island,
            OnArrival = steps.Count == 0 ? ModeTourAction.PlayAnalysisTurns : ModeTourAction.None,
            Reactions = dropped,
            ShownAtLeast = LiveAudioReadFor,
        });
        // Unlike the standup arc, there is no pause for the user to speak, so this step runs until
        // SampleEnded. OnSkip ends the sample.
        steps.Add(new ModeTourStep(
            "The assistant works out what it's hearing. A meeting gets meeting notes; a podcast like this gets who's on it and its key points, filling in above the transcript as it plays, and a how-to gets steps.",
            [ModeTourEvent.SampleEnded])
        {
            Target = ModeTourTarget.Island,
            Reactions = dropped,
            ShownAtLeast = LiveAudioReadFor,
            OnSkip = ModeTourAction.EndSample,
        });
        // The answer holds the step until it lands, and shows in the meeting
        // before the notes.
        steps.Add(new ModeTourStep(
            "The podcast's over. Talk back: ask the assistant about what you just heard. Its answer shows in the meeting.",
            [ModeTourEvent.MeetingAnswered])
        {
            Say = "Hey Cortex, what was the podcast about and what role did the person speaking say they had?",
            Target = ModeTourTarget.Island,
            OnArrival = ModeTourAction.OpenMic,
            HeldAfterMet = LiveAudioAnswerReadFor,
            MetLine = "That's the assistant's answer, from the meeting itself. The notes are next. Say \"next\" to go now.",
            NextLabel = "See the notes",
            Reactions = new Dictionary<ModeTourEvent, ModeTourReaction>
            {
                [ModeTourEvent.AskUnanswered] = new(
                    "The assistant couldn't answer that one. Try again, starting with \"Hey Cortex\".", ModeTourAction.None, null),
                [ModeTourEvent.RecordingDropped] = stopped,
            },
            Nudges =
            [
                new ModeTourNudge(ModeTourText.NudgeAfter, "Start with \"Hey Cortex\", then ask your question."),
                new ModeTourNudge(ModeTourText.StrongerNudgeAfter, "The assistant only answers questions that start with \"Hey Cortex\"."),
            ],
        });
        // Same ending as the standup arc: end the meeting on arrival and wait for NotesWritten.
        steps.Add(new ModeTourStep(
            "The assistant ends the recording and writes notes that fit what it heard, on this PC.",
            [ModeTourEvent.NotesWritten])
        {
            Target = ModeTourTarget.Island,
            OnArrival = ModeTourAction.EndMeeting,
        });
        // Uses PodcastId, which RecordsMeeting accepts just like LiveAudioId.
        return new ModeTour(PodcastId, CortexMode.Meeting, "Live audio", steps,
            "These are the podcast's notes, written on this PC in the shape of what the assistant heard, with the transcript. Your own recordings' notes stay in Notes. This sample's are deleted when you leave the page.")
        {
            EndsWhenCardGoes = true,
            DoneTarget = ModeTourTarget.NotesSummary,
        };
    }

    /// <summary>Modes the tours teach.</summary>
    public static readonly IReadOnlySet<CortexMode> Taught = new HashSet<CortexMode>
    {
        CortexMode.Dictate,
        CortexMode.Meeting,
        CortexMode.Talk,
        CortexMode.Coding,
    };

    /// <summary>Coding's tour: turn on Work offline if needed, start Coding,
    /// ask for a game, then change a rule through the model, change the look
    /// instantly, and undo.</summary>
    public static ModeTour Coding(ModeTourContext c)
    {
        // Used by every Coding step after the start step, as the reaction to CodingDropped.
        var stopped = new ModeTourReaction("Coding stopped listening. Start Coding again to carry on, or end the tour.",
            ModeTourAction.None, null);
        // Reaction to GameNotWritten on the game, rule and look steps, asking the user to repeat
        // the request.
        var noGame = new ModeTourReaction("The model didn't write a game that time. Say it again.", ModeTourAction.None, null);
        // Used on the rule and look steps when a brand-new game is made instead of a change.
        var anotherGame = new ModeTourReaction("That's a new game. Now change a rule in it.",
            ModeTourAction.None, null);
        // A change needs a game first; undo needs a change.
        ModeTourEvent[] changed = [ModeTourEvent.GameChanged, ModeTourEvent.BallAdded, ModeTourEvent.GameRestyled];
        // Any of these events, or a newly made game, proves that a game exists. The rule and look
        // steps therefore take the wider set, and undo takes only the changes.
        ModeTourEvent[] fresh = [ModeTourEvent.GameMade, .. changed];
        var steps = new List<ModeTourStep>();
        // The Work offline step is added only when Work offline is off, and it has a button rather
        // than an arrival action.
        if (!c.WorkOffline)
            steps.Add(new ModeTourStep(
                "Coding writes games with the model on this PC with Work offline on, which also lets the assistant open and arrange your apps.",
                [ModeTourEvent.WorkOfflineOn])
            {
                Action = ModeTourAction.TurnOnWorkOffline,
                ActionLabel = "Turn on Work offline",
                Target = ModeTourTarget.CodingView,
            });
        // WarmCoding runs on arrival, before the user presses Start Coding.
        steps.Add(new ModeTourStep(
            "Start Coding. The game opens beside the assistant.", [ModeTourEvent.CodingStarted])
        {
            Action = ModeTourAction.StartCoding,
            ActionLabel = "Start Coding",
            Target = ModeTourTarget.CodingView,
            OnArrival = ModeTourAction.WarmCoding,
        });
        // Done only on GameMade. Any change event here means a game was already open, so each gets
        // the same start-fresh reaction.
        steps.Add(new ModeTourStep(
            "Ask for a game:", [ModeTourEvent.GameMade])
        {
            Say = "Make breakout with donut bricks.",
            MetLine = "Written on this PC. It plays itself until you press a key, then the arrow keys move the paddle.",
            HeldAfterMet = CodingPlayFor,
            NextLabel = "Change it",
            Reactions = new Dictionary<ModeTourEvent, ModeTourReaction>
            {
                [ModeTourEvent.GameChanged] = new(
                    "That changed the game already here. Ask for a new one to start fresh.", ModeTourAction.None, null),
                [ModeTourEvent.BallAdded] = new(
                    "That changed the game already here. Ask for a new one to start fresh.", ModeTourAction.None, null),
                [ModeTourEvent.GameRestyled] = new(
                    "That changed the game already here. Ask for a new one to start fresh.", ModeTourAction.None, null),
                [ModeTourEvent.GameNotWritten] = noGame,
                [ModeTourEvent.CodingDropped] = stopped,
            },
        });
        // Done only on BallAdded. Needs is the fresh set, so a game that was made or changed
        // earlier satisfies it. A plain GameChanged does not complete the step and is explained
        // instead.
        steps.Add(new ModeTourStep(
            "Now change a rule:", [ModeTourEvent.BallAdded])
        {
            Say = "Add a second ball.",
            MetLine = "The model rewrote the game. The lines it changed are lit on the left.",
            HeldAfterMet = CodingLookFor,
            NextLabel = "Next",
            Needs = fresh,
            Reactions = new Dictionary<ModeTourEvent, ModeTourReaction>
            {
                [ModeTourEvent.GameChanged] = new(
                    "That changed the game but added no ball. Say it again.", ModeTourAction.None, null),
                [ModeTourEvent.GameRestyled] = new(
                    "That change was instant. Now ask for a new rule.", ModeTourAction.None, null),
                [ModeTourEvent.GameMade] = anotherGame,
                [ModeTourEvent.GameNotWritten] = noGame,
                [ModeTourEvent.CodingDropped] = stopped,
            },
        });
        // Done only on GameRestyled. A model-made change, GameChanged or BallAdded, is answered
        // with a hint to say just "Make it night".
        steps.Add(new ModeTourStep(
            "Change the look:", [ModeTourEvent.GameRestyled])
        {
            Say = "Make it night.",
            MetLine = "That one skipped the model: the look, the speed, the lives and the paddle change at once.",
            HeldAfterMet = CodingLookFor,
            NextLabel = "Next",
            Needs = fresh,
            Reactions = new Dictionary<ModeTourEvent, ModeTourReaction>
            {
                [ModeTourEvent.GameChanged] = new(
                    "The model made that one. Say just \"Make it night\" for an instant change.", ModeTourAction.None, null),
                [ModeTourEvent.BallAdded] = new(
                    "The model made that one. Say just \"Make it night\" for an instant change.", ModeTourAction.None, null),
                [ModeTourEvent.GameMade] = anotherGame,
                [ModeTourEvent.GameNotWritten] = noGame,
                [ModeTourEvent.CodingDropped] = stopped,
            },
        });
        // Needs only the change events, so undo cannot be the first thing after a fresh game. This
        // step sets no HeldAfterMet or MetLine.
        steps.Add(new ModeTourStep(
            "Take it back:", [ModeTourEvent.GameUndone])
        {
            Say = "Undo that.",
            Needs = changed,
            Reactions = new Dictionary<ModeTourEvent, ModeTourReaction>
            {
                [ModeTourEvent.CodingDropped] = stopped,
            },
        });
        // DoneSkipped gives the closing text in the present tense, used in place of the
        // finished-tour line.
        return new ModeTour(CodingId, CortexMode.Coding, "Coding", steps,
            "The assistant wrote that game and changed it as you asked, all on this PC.")
        {
            DoneSkipped = "The assistant writes games and changes them as you ask, all on this PC.",
        };
    }

    /// <summary>Talk's tour: Work offline if needed, one call, a question (and
    /// a follow-up when Talk runs on the runtime), then two apps opened and
    /// snapped side by side.</summary>
    public static ModeTour Talk(ModeTourContext c)
    {
        // One CallDropped reaction shared by every Talk step after the call starts.
        var needsCall = new Dictionary<ModeTourEvent, ModeTourReaction>
        {
            [ModeTourEvent.CallDropped] = new(
                "The call dropped. Start Talk again to carry on, or end the tour.", ModeTourAction.None, null),
        };
        var steps = new List<ModeTourStep>();
        // TalkTurnsOnWorkOffline decides this step. For example, on the runtime with TalkOnThisPc
        // false the step is added even if Work offline is already on, while off the runtime it is
        // added only when Work offline is off.
        if (TalkTurnsOnWorkOffline(c))
            steps.Add(new ModeTourStep(
                "Talk runs on this PC with Work offline on. A call's speech, answers and voice all run here, and the assistant can open and arrange your apps.",
                [ModeTourEvent.WorkOfflineOn])
            {
                Action = ModeTourAction.TurnOnWorkOffline,
                ActionLabel = "Turn on Work offline",
                Target = ModeTourTarget.CallView,
            });
        steps.Add(new ModeTourStep(
            "Start a Talk call. The assistant listens and answers out loud.", [ModeTourEvent.CallStarted])
        {
            Action = ModeTourAction.StartTalk,
            ActionLabel = "Start Talk",
            Target = ModeTourTarget.CallView,
        });
        // One Answered event completes this step. The follow-up below waits for its own separate
        // Answered.
        steps.Add(new ModeTourStep(
            "Ask a question:", [ModeTourEvent.Answered])
        {
            Say = "What does an NPU do, in two sentences?",
            Target = ModeTourTarget.CallView,
            Reactions = needsCall,
        });
        // The follow-up question is asked only when Talk runs on the runtime.
        if (TalksOnRuntime(c))
            steps.Add(new ModeTourStep(
                "Ask a follow-up:", [ModeTourEvent.Answered])
            {
                Say = "Say that like I'm five.",
                Target = ModeTourTarget.CallView,
                Reactions = needsCall,
            });
        // AppOpened is listed twice, once for each of the two lines in Says.
        ModeTourEvent[] open = [ModeTourEvent.AppOpened, ModeTourEvent.AppOpened];
        steps.Add(new ModeTourStep(
            "Open two apps. Each one opens without the assistant saying anything.", open)
        {
            Says = ["Open Notepad", "Open Slack"],
            Reactions = needsCall,
        });
        // Needs AppOpened, so snapping needs an opened app. It waits for both the left and the
        // right snap.
        steps.Add(new ModeTourStep(
            "Snap them side by side.", [ModeTourEvent.SnappedLeft, ModeTourEvent.SnappedRight])
        {
            Says = ["Snap Notepad to the left", "Snap Slack to the right"],
            Needs = [ModeTourEvent.AppOpened],
            Reactions = needsCall,
        });
        // The Talk tour keeps CortexMode.Talk and TalkId, separate from the photo booth tour,
        // which shares the mode.
        return new ModeTour(TalkId, CortexMode.Talk, "Talk", steps,
            "The assistant heard you, answered and moved your apps, all on this PC.")
        {
            DoneSkipped = "The assistant hears you, answers and moves your apps, all on this PC.",
        };
    }

    /// <summary>The photo booth's own tour: Work offline and the vision
    /// download if needed, the camera turned on, a greeting, a closer look at
    /// what you're wearing, a fun question, then a photo with its caption.</summary>
    public static ModeTour PhotoBooth(ModeTourContext c)
    {
        // The photo booth's CallDropped reaction. The open and photo steps pick out its one entry
        // by index.
        var dropped = new Dictionary<ModeTourEvent, ModeTourReaction>
        {
            [ModeTourEvent.CallDropped] = new(
                "The photo booth stopped listening. End the tour to start over.", ModeTourAction.None, null),
        };
        var steps = new List<ModeTourStep>();
        // ReadyPhotoBooth runs on arrival here and on the model step, so preparing the booth
        // starts as early as the tour allows.
        if (!c.WorkOffline)
            steps.Add(new ModeTourStep(
                "The photo booth runs on this PC with Work offline on. Listening, answers and the voice all run here, and the assistant can open and arrange your apps.",
                [ModeTourEvent.WorkOfflineOn])
            {
                Action = ModeTourAction.TurnOnWorkOffline,
                ActionLabel = "Turn on Work offline",
                Target = ModeTourTarget.CallView,
                OnArrival = ModeTourAction.ReadyPhotoBooth,
            });
        // The one-time vision download; the tour holds this step until the
        // model is here.
        if (!c.BoothModelReady)
            steps.Add(new ModeTourStep(
                "The photo booth sees you with vision support, a one-time download that runs on this PC. It's on its way, and the tour goes on once it's here.",
                [ModeTourEvent.BoothModelReady])
            {
                Target = ModeTourTarget.CallView,
                OnArrival = ModeTourAction.ReadyPhotoBooth,
                Reactions = new Dictionary<ModeTourEvent, ModeTourReaction>
                {
                    [ModeTourEvent.BoothModelFailed] = new(
                        "Vision support didn't download. Check your connection, then retry.",
                        ModeTourAction.ReadyPhotoBooth,
                        "Retry"),
                },
            });
        // Waits for both BoothOpened and CallStarted. It starts the booth on arrival only when it
        // is the first step; otherwise the Turn on the camera button does it.
        steps.Add(new ModeTourStep(
            "The photo booth opens beside the assistant with your camera on. The camera is on only while the booth is open. Photos you take are kept on this PC, and the next visitors see one only if you say yes. Say \"delete that\" to remove yours, or clear them in Settings. Nothing is sent anywhere.",
            [ModeTourEvent.BoothOpened, ModeTourEvent.CallStarted])
        {
            Action = ModeTourAction.StartPhotoBooth,
            ActionLabel = "Turn on the camera",
            Target = ModeTourTarget.CallView,
            OnArrival = steps.Count == 0 ? ModeTourAction.StartPhotoBooth : ModeTourAction.None,
            Reactions = new Dictionary<ModeTourEvent, ModeTourReaction>
            {
                [ModeTourEvent.CameraShut] = new(
                    "Your camera's privacy shutter is closed. Open it and the booth starts.", ModeTourAction.None, null),
                [ModeTourEvent.CameraRefused] = new(
                    "The camera didn't turn on. Close any app using it and check camera access in Windows Settings, then end the tour and try again.", ModeTourAction.None, null),
                [ModeTourEvent.BoothHeld] = new(
                    "A call, a recording or dictation has the mic. End it and the photo booth starts.", ModeTourAction.None, null),
                [ModeTourEvent.CallDropped] = dropped[ModeTourEvent.CallDropped],
            },
        });
        // A single Answered event, the assistant's greeting back, completes this step.
        steps.Add(new ModeTourStep(
            "Say hi. The assistant greets you back.", [ModeTourEvent.Answered])
        {
            Say = "Hi, how are you?",
            Target = ModeTourTarget.PhotoBooth,
            Reactions = dropped,
        });
        // Waits for LookedCloser and Answered. MetEarlier lists LookedCloser, which the photo step
        // below also does with PhotoTaken.
        steps.Add(new ModeTourStep(
            "Now ask what you're wearing. It takes a fresh, closer look and names what it sees.",
            [ModeTourEvent.LookedCloser, ModeTourEvent.Answered])
        {
            Say = "What am I wearing?",
            MetEarlier = new[] { ModeTourEvent.LookedCloser },
            Target = ModeTourTarget.PhotoBooth,
            Reactions = dropped,
        });
        // Like the greeting, one Answered completes this step, whichever of the suggested lines is
        // said.
        steps.Add(new ModeTourStep(
            "Now something fun. Try \"Hype me up!\", \"Pep talk for my meeting\" or:", [ModeTourEvent.Answered])
        {
            Say = "What's my vibe?",
            Target = ModeTourTarget.PhotoBooth,
            Reactions = dropped,
        });
        // Done on PhotoTaken and held for PhotoLookFor, 10 seconds. Only CallDropped gets a
        // reaction here.
        steps.Add(new ModeTourStep(
            "Ask for a photo. It counts down, takes it, writes a caption and asks if it can go on the wall for the next visitors.",
            [ModeTourEvent.PhotoTaken])
        {
            MetEarlier = new[] { ModeTourEvent.PhotoTaken },
            Say = "Take my photo.",
            MetLine = "Your photo is kept on this PC with its caption, and on the wall for the next visitors only if you say yes. Say \"delete that\" to remove it, or clear them in Settings, under Privacy.",
            HeldAfterMet = PhotoLookFor,
            NextLabel = "Next",
            Target = ModeTourTarget.PhotoBooth,
            Reactions = new Dictionary<ModeTourEvent, ModeTourReaction>
            {
                [ModeTourEvent.CallDropped] = dropped[ModeTourEvent.CallDropped],
            },
        });
        // Runs under CortexMode.Talk, and sets Pill to "Photo booth", a field no other tour here
        // sets.
        return new ModeTour(PhotoBoothId, CortexMode.Talk, "Photo booth", steps,
            "The assistant saw what you were wearing, talked with you and took your photo, all on this PC. Nothing was sent anywhere.")
        {
            DoneSkipped = "The assistant sees what you're wearing, talks with you and takes your photo, all on this PC. Nothing is sent anywhere.",
            Pill = "Photo booth",
        };
    }
}
