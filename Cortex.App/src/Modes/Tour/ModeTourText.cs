using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Cortex.App.Shared;

namespace Cortex.App.Modes.Tour;

/// <summary>All words the tours show, in one place so a translator or a lawyer finds
/// them without reading code.</summary>
public static class ModeTourText
{
    public const string TakeTour = "Take the tour";
    public const string TourComingSoon = "Tour coming soon";
    public const string SignInFirst = "Sign in to take a tour";
    public const string FinishMeetingFirst = "Finish the current meeting to take a tour";
    public const string EndTourFirst = "End the current tour to start another";
    // The tour opens Notepad and waits for the window, from new or from a running
    // instance, so each sad path has to say what is true and what to do next.
    public const string NotepadDidNotOpen =
        "Notepad didn't open. Close Assistant tour.txt if it's open, then try again.";
    public const string NotepadLeftOpen = "Close Assistant tour.txt in Notepad, then try again.";
    public const string SetUp = "Set up";
    public const string CleanupCaption = "Cleaned up";
    public const string Heard = "Heard on this PC";
    public const string OrbGlows = "It glows blue while you dictate";
    // Appended to a caption when the assistant was offline, so the trust is visible.
    private const string NoInternet = ", with no internet connection";

    public const string Next = "Next:";
    public const string Key = "Right Alt";
    public const string End = "End tour";
    public const string Skip = "Skip";
    public const string SkipName = "Skip this step";
    public const string Done = "Done";

    // Shared by Talk, Coding and the photo booth.
    public const string TurnOnWorkOffline = "Turn on Work offline";

    public const string DictationName = "Dictation";
    public const string DictationKeyOff =
        "Dictation listens while you hold Right Alt. Turn it on to start.";
    public const string DictationTurnOnKey = "Turn on Right Alt";
    public const string DictationHold = "Hold Right Alt and say:";
    public const string DictationHoldSay =
        "So all of this runs right here on this PC, with no internet.";
    public const string DictationHoldNudge = "Hold the Alt key to the right of the space bar while you talk.";
    public const string DictationHoldNudgeStronger =
        "Hold Right Alt, say a sentence, then let go.";
    // The fillers disappear. That is the point being taught.
    public const string DictationHandsFree =
        "Tap Right Alt for hands-free, then say anything, ums and uhs included. "
        + "It types as you talk, without them.";
    /// <summary>The same lesson with cleanup off, where the words come through as spoken
    /// and nothing should be said about fillers coming out.</summary>
    public const string DictationHandsFreeRaw =
        "Tap Right Alt for hands-free, then say anything. It types as you talk.";
    /// <summary>Said when a tap turns on hands-free on the step which asks for a hold.</summary>
    public const string DictationHandsFreeTooSoon =
        "That's hands-free, which comes next. Tap Right Alt to stop it, "
        + "then hold Right Alt while you talk.";
    /// <summary>Said when a held press ran longer than a really slow tap.</summary>
    public const string DictationHeldNotTapped =
        "That was a hold. Now tap Right Alt once, let go, and talk.";
    public const string DictationCopied =
        "Your words went to the clipboard. Click in Notepad, then try again.";
    public const string SpeechDown = "Local speech isn't running.";
    // The goal of the whole tour: dictation works anywhere, not just here.
    public const string DictationDone =
        "Dictation works in any text field, not just Notepad. "
        + "Hold Right Alt to talk, or tap it for hands-free. The fillers come out either way.";
    public const string DictationDoneRaw =
        "Dictation works in any text field, not just Notepad. "
        + "Hold Right Alt to talk, or tap it for hands-free.";
    public const string DictationStopHandsFree =
        "Tap Right Alt to stop hands-free. Until then, it keeps typing what it hears.";

    public const string NotesModelMissing = "Download the offline model in Offline settings first";

    public const string MeetingCardOff =
        "Turn on Desktop Control with the orb docked first";
    public const string LiveAudioName = "Live audio";
    public const string LiveAudioNotice =
        "The assistant asks before it records a meeting. Choose Record on its note to begin.";
    public const string LiveAudioListen =
        "A sample meeting is playing in the card. The assistant hears its sound "
        + "and writes each line as it's said.";
    /// <summary>The turns, in both directions: the voices of the meeting and yours.</summary>
    public const string LiveAudioTurns =
        "Each turn gets its own line as it's said. Voices from the meeting "
        + "show as Others, and yours as You.";
    public const string LiveAudioYourTurn =
        "The meeting's paused for you. Maya asked for your update, so answer out loud.";
    public const string LiveAudioYourTurnSay =
        "I'll send the demo video to customers by Wednesday.";
    public const string LiveAudioYourTurnNudge =
        "Say anything you'd add to the meeting. It shows up as You.";
    public const string LiveAudioYourLine =
        "There's your line, marked You. The assistant keeps it with everyone else's.";
    public const string LiveAudioAsk =
        "The meeting's over. Ask the assistant about it. Its answer shows at the top of the transcript.";
    public const string LiveAudioAnswered =
        "That's the assistant's answer, from the meeting itself. The notes are next. Say \"next\" to go now.";
    public const string LiveAudioSeeNotes = "See the notes";
    public const string LiveAudioWriting =
        "The assistant ends the recording and writes the meeting's notes on this PC.";

    public const string SayLead = "Try something like:";
    public const string LiveAudioAskSay = "Hey Cortex, what did they decide?";
    public const string LiveAudioAskNudge = "Start with \"Hey Cortex\", then ask your question.";
    public const string LiveAudioAskNudgeStronger =
        "The assistant only answers questions that start with \"Hey Cortex\".";
    public const string LiveAudioStopped = "The recording stopped. End the tour to start over.";
    public const string LiveAudioUnanswered =
        "The assistant couldn't answer that one. Try again, starting with \"Hey Cortex\".";

    /// <summary>The meeting the assistant records on this point.</summary>
    public const string MeetingPick =
        "Pick a meeting for the assistant to record. It takes notes on either one on this PC.";
    public const string MeetingPickStandup = "Option 1: Standup Meeting";
    public const string MeetingPickPodcast = "Option 2: Podcast Recording";
    public const string MeetingPickStandupDetail = "Teammates plan a launch.";
    public const string MeetingPickPodcastDetail = "Podcast interview with a Deepgram Data Engineer.";
    public const string ClipTitle = "Podcast";

    public const string SampleClipTitle = "Sample meeting";
    public const string SampleClipCaption =
        "A sample meeting. The assistant hears its sound, as it would a meeting's.";
    public const string ClipCaption =
        "A sample recording. The assistant hears its sound, as it would a meeting's.";
    public const string PodcastListen =
        "A podcast is playing beside the meeting. Speech-to-text runs on this PC, so each line "
        + "shows as it's said and the sound never leaves it.";
    public const string PodcastTurns =
        "The assistant works out what it's hearing. A meeting gets meeting notes; a podcast "
        + "like this gets who's on it and its key points, filling in above the transcript as "
        + "it plays, and a how-to gets steps.";
    public const string PodcastAsk =
        "The podcast's over. Talk back: ask the assistant about what you just heard. "
        + "Its answer shows in the meeting.";
    public const string PodcastAskSay =
        "Hey Cortex, what was the podcast about and what role did the person speaking say they had?";
    public const string PodcastWriting =
        "The assistant ends the recording and writes notes that fit what it heard, on this PC.";
    public const string PodcastDone =
        "These are the podcast's notes, written on this PC in the shape of what the assistant "
        + "heard, with the transcript. Your own recordings' notes stay in Notes. This sample's "
        + "are deleted when you leave the page.";
    public const string LiveAudioDone =
        "These are the meeting's notes, written on this PC: the summary, action items and "
        + "transcript. Your own meetings' notes stay in Notes. This sample's are deleted "
        + "when you leave the page.";

    // Talk: the live call and the step that starts it.
    public const string TalkName = "Talk";
    public const string DesktopControlOff = "Turn on Desktop Control first";
    public const string EndCallFirst = "End the call first";
    public const string TalkOff =
        "Talk runs on this PC with Work offline on. A call's speech, answers and voice all "
        + "run here, and the assistant can open and arrange your apps.";
    /// <summary>
    /// This aliases TurnOnWorkOffline, as do CodingTurnOn and PhotoBoothTurnOn. Changing that one
    /// string changes all three buttons together.
    /// </summary>
    public const string TalkTurnOn = TurnOnWorkOffline;
    public const string TalkStart = "Start a Talk call. The assistant listens and answers out loud.";
    public const string TalkStartButton = "Start Talk";
    public const string TalkAsk = "Ask a question:";
    public const string TalkAskSay = "What does an NPU do, in two sentences?";
    public const string TalkFollowUp = "Ask a follow-up:";
    public const string TalkFollowUpSay = "Say that like I'm five.";
    public const string TalkOpen = "Open two apps. Each one opens without the assistant saying anything.";
    public const string TalkOpenNotepad = "Open Notepad";
    public const string TalkOpenSlack = "Open Slack";
    public const string TalkSnap = "Snap them side by side.";
    public const string TalkSnapNotepad = "Snap Notepad to the left";
    public const string TalkSnapSlack = "Snap Slack to the right";
    // Said when a call the trainee had started drops.
    public const string TalkCallDropped = "The call dropped. Start Talk again to carry on, or end the tour.";
    public const string TalkDone =
        "The assistant heard you, answered and moved your apps, all on this PC.";
    public const string TalkDoneSkipped =
        "The assistant hears you, answers and moves your apps, all on this PC.";

    // Coding: makes a runnable game on the point and changes it as the trainee asks.
    public const string CodingName = "Coding";
    public const string CodingOff =
        "Coding writes games with the model on this PC with Work offline on, which also "
        + "lets the assistant open and arrange your apps.";
    public const string CodingTurnOn = TurnOnWorkOffline;
    public const string CodingStart = "Start Coding. The game opens beside the assistant.";
    public const string CodingStartButton = "Start Coding";
    public const string CodingAsk = "Ask for a game:";
    public const string CodingAskSay = "Make breakout with donut bricks.";
    public const string CodingMade =
        "Written on this PC. It plays itself until you press a key, "
        + "then the arrow keys move the paddle.";
    public const string CodingMadeNext = "Change it";
    public const string CodingChange = "Now change a rule:";
    public const string CodingChangeSay = "Add a second ball.";
    public const string CodingChanged =
        "The model rewrote the game. The lines it changed are lit on the left.";
    public const string CodingNoBall = "That changed the game but added no ball. Say it again.";
    public const string CodingRestyle = "Change the look:";
    public const string CodingRestyleSay = "Make it night.";
    public const string CodingRestyled =
        "That one skipped the model: the look, the speed, the lives and the "
        + "paddle change at once.";
    public const string CodingUndo = "Take it back:";
    public const string CodingUndoSay = "Undo that.";
    public const string CodingNext = "Next";
    public const string CodingNotWritten = "The model didn't write a game that time. Say it again.";
    public const string CodingOldGame = "That changed the game already here. Ask for a new one to start fresh.";
    public const string CodingNewGame = "That's a new game. Now change a rule in it.";
    public const string CodingWasInstant = "That change was instant. Now ask for a new rule.";
    public const string CodingByModel = "The model made that one. Say just \"Make it night\" for an instant change.";
    public const string CodingDropped = "Coding stopped listening. Start Coding again to carry on, or end the tour.";
    public const string CodingDone =
        "The assistant wrote that game and changed it as you asked, all on this PC.";
    public const string CodingDoneSkipped =
        "The assistant writes games and changes them as you ask, all on this PC.";

    // Photo booth: sees the person on the point, greets them, comments on their
    // outfit, and takes a photo.
    public const string PhotoBoothName = "Photo booth";
    public const string PhotoBoothPill = "Photo booth";
    public const string PhotoBoothNoCamera = "Connect a camera to use the photo booth";
    public const string PhotoBoothCameraOff = "Turn on camera access in Windows Settings first";
    public const string PhotoBoothOff =
        "The photo booth runs on this PC with Work offline on. Listening, "
        + "answers and the voice all run here, and the assistant can open and "
        + "arrange your apps.";
    public const string PhotoBoothTurnOn = TurnOnWorkOffline;
    public const string PhotoBoothModel =
        "The photo booth sees you with vision support, a one-time download that "
        + "runs on this PC. It's on its way, and the tour goes on once it's here.";
    public const string PhotoBoothModelFailed =
        "Vision support didn't download. Check your connection, then retry.";
    public const string Retry = "Retry";
    public const string PhotoBoothStart =
        "The photo booth opens beside the assistant with your camera on. "
        + "The camera is on only while the booth is open. Photos you take are "
        + "kept on this PC, and the next visitors see one only if you say yes. "
        + "Say \"delete that\" to remove yours, or clear them in Settings. "
        + "Nothing is sent anywhere.";
    public const string PhotoBoothStartButton = "Turn on the camera";
    public const string PhotoBoothShutter = "Your camera's privacy shutter is closed. Open it and the booth starts.";
    public const string PhotoBoothHeld = "A call, a recording or dictation has the mic. End it and the photo booth starts.";
    public const string PhotoBoothCameraRefused =
        "The camera didn't turn on. Close any app using it and check camera access "
        + "in Windows Settings, then end the tour and try again.";
    public const string PhotoBoothHi = "Say hi. The assistant greets you back.";
    public const string PhotoBoothHiSay = "Hi, how are you?";
    public const string PhotoBoothWearing =
        "Now ask what you're wearing. It takes a fresh, closer look and names what it sees.";
    public const string PhotoBoothWearingSay = "What am I wearing?";
    public const string PhotoBoothFun =
        "Now something fun. Try \"Hype me up!\", \"Pep talk for my meeting\" or:";
    public const string PhotoBoothFunSay = "What's my vibe?";
    public const string PhotoBoothPhoto =
        "Ask for a photo. It counts down, takes it, writes a caption and asks if it can go on the wall "
        + "for the next visitors.";
    public const string PhotoBoothPhotoSay = "Take my photo.";
    public const string PhotoBoothTaken =
        "Your photo is kept on this PC with its caption, and on the wall for the "
        + "next visitors only if you say yes. Say \"delete that\" to remove it, or "
        + "clear them in Settings, under Privacy.";
    public const string PhotoBoothDropped = "The photo booth stopped listening. End the tour to start over.";
    public const string PhotoBoothDone =
        "The assistant saw what you were wearing, talked with you and took your "
        + "photo, all on this PC. Nothing was sent anywhere.";
    public const string PhotoBoothDoneSkipped =
        "The assistant sees what you're wearing, talks with you and takes your "
        + "photo, all on this PC. Nothing is sent anywhere.";

    /// <summary>Voice control lands on the focused button, so each button has to say
    /// what it starts.</summary>
    public static string StartA11y(string name) => "Start the " + name + " tour";

    /// <summary>A greyed button has to say why: "Start the Talk tour, Turn on Work offline".</summary>
    public static string StartA11y(string name, string reason) =>
        StartA11y(name) + ", " + reason;

    /// <summary>A tour with a pill is named by its pill first; the reason, when there is
    /// one, follows.</summary>
    /// <param name="tour">The tour, with its pill or without one.</param>
    /// <param name="reason">What its row says when the tour is off, or empty.</param>
    public static string StartA11y(ModeTour tour, string reason)
    {
        var pill = tour.Pill;
        // With a pill this gives "Photo booth: start the Photo booth tour", and without one it
        // gives "Start the Talk tour".
        var who = pill is null ? StartA11y(tour.Name) : pill + ": start the " + tour.Name + " tour";
        // A null or empty reason adds nothing, so the name never ends in a stray ", ".
        return reason is { Length: > 0 } ? who + ", " + reason : who;
    }

    /// <summary>What a point which needs a part offers when the part is not here:
    /// "The Talk and Coding tours need the speech server on this PC".</summary>
    public static string Needs(IReadOnlyList<string> tours, TourPart part)
    {
        // At least one name is required, because an empty list reaches tours[^1] and throws. Two
        // names give "Talk and Coding", and three give "Talk, Coding and Photo booth" with no
        // comma before "and".
        var names = tours.Count == 1
            ? tours[0]
            : string.Join(", ", tours.Take(tours.Count - 1)) + " and " + tours[^1];
        // With one tour this reads "The Talk tour needs the speech server on this PC".
        return $"The {names} {(tours.Count == 1 ? "tour needs" : "tours need")} {PartName(part)} on this PC";
    }

    public static string SetUpA11y(TourPart part) => "Set up " + PartName(part);

    /// <summary>
    /// Only LocalSpeech has a name here. Any other part throws, and so do Needs and SetUpA11y when
    /// given it.
    /// </summary>
    private static string PartName(TourPart part) => part switch
    {
        TourPart.LocalSpeech => "the speech server",
        _ => throw new ArgumentOutOfRangeException(nameof(part), part, null),
    };

    /// <summary>The guide's name with the point it's on. Not a sentence, so "· 1 of 4".</summary>
    public static string Title(string name, int step, int count) => $"{name} · {step} of {count}";
    public static string DoneTitle(string name) => name + " · Done";

    /// <summary>
    /// Any other press state has no label and returns null, so callers have to allow for null.
    /// </summary>
    public static string PressLabel(ModeTourPress press) => press switch
    {
        ModeTourPress.Holding => "Listening",
        ModeTourPress.HandsFree => "Hands-free on",
        ModeTourPress.Typing => "Typing",
        _ => null,
    };

    public static string Typed(TimeSpan after, bool cleanedUp, bool noInternet)
    {
        var how = cleanedUp ? "Cleaned up and typed" : "Typed";
        var offline = noInternet ? NoInternet : "";
        // For example: "Cleaned up and typed in 0.4 s on this PC, with no internet connection."
        return $"{how} in {Seconds(after)} on this PC{offline}.";
    }

    /// <summary>What the caption says: what is being heard, then what was typed or
    /// what the cleanup did to it.</summary>
    public static string SaidSpoken(ModeTourSaid line)
    {
        // Until words have landed, the caption shows what is heard so far instead of a result.
        if (line.Landed is not { } landed)
            return "Hearing: " + line.Heard;
        // Any dropped word switches the whole caption to the cleanup score. Otherwise it reads
        // back exactly what landed, joined with single spaces.
        return landed.Any(word => word.Dropped)
            ? CleanupSpoken(landed)
            : "Typed: " + string.Join(" ", landed.Select(word => word.Text));
    }

    /// <summary>One word the cleanup caught: what left, or what it became, so a fix is
    /// the word they said with an arrow to the one which landed.</summary>
    public static string ScoreLabel(ModeTourWord word)
    {
        var fix = word.Fix;
        // A word with no fix was removed. For example, "Um," gives "−um", and "went" fixed to
        // "gone" gives "went → gone".
        return fix is null
            ? "−" + Bare(word.Text)
            : Bare(word.Text) + " → " + Bare(fix);
    }

    /// <summary>
    /// Trailing punctuation and case are stripped so the label shows the word, not how it sat in
    /// the sentence. Lowering uses the current culture.
    /// </summary>
    private static string Bare(string word) =>
        word.Trim().TrimEnd(',', '.', '!', '?', ';', ':').ToLower(System.Globalization.CultureInfo.CurrentCulture);

    /// <summary>The figures a trainee came to see, as the words they will repeat.</summary>
    public static IReadOnlyList<(string Value, string Label)> RecapFigures(ModeTourRecap recap)
    {
        var shown = new List<(string Value, string Label)>();
        // The average is shown only when there is one, so a run with no timing has no blank
        // figure.
        if (recap.Average is { } time)
            shown.Add((Seconds(time), "Avg. after you stop"));
        // When any fillers were cut, that count replaces the word count. With none, the figure
        // falls back to words typed, so there are always at least two figures.
        shown.Add(recap.FillersCut > 0
            ? (Number(recap.FillersCut), recap.FillersCut == 1 ? "Filler cut" : "Fillers cut")
            : (Number(recap.Words), recap.Words == 1 ? "Word typed" : "Words typed"));
        // Fixes appear only when there were some.
        if (recap.Fixes > 0)
            shown.Add((Number(recap.Fixes), recap.Fixes == 1 ? "Grammar fix" : "Grammar fixes"));
        // The singular label reuses DictationName, so it matches the tour's own name.
        shown.Add((Number(recap.Dictations), recap.Dictations == 1 ? DictationName : "Dictations"));
        return shown;
    }

    /// <summary>The privacy line, naming the missing internet connection when there was
    /// none. Named so the two ways of saying it cannot drift apart.</summary>
    public static string RecapVoice(bool noInternet) =>
        noInternet
            ? "No internet connection, and your voice never left this PC."
            : "Your voice never left this PC.";

    /// <summary>
    /// For example: "0.4 s avg. after you stop, 3 fillers cut, 2 dictations. Your voice never left
    /// this PC." Labels are lowered for the spoken form.
    /// </summary>
    public static string RecapSpoken(ModeTourRecap recap) =>
        string.Join(", ", RecapFigures(recap).Select(
            figure => figure.Value + " " + figure.Label.ToLowerInvariant()))
        + ". " + RecapVoice(recap.NoInternet);

    static string Number(int n) => n.ToString(System.Globalization.CultureInfo.CurrentCulture);

    /// <summary>One place for a timing, so the tours cannot show "30.2 s" and "0.3".
    /// The floor is for the 0.0 an instant split would print; the invariant culture
    /// keeps the point whatever the operating system's locale says.</summary>
    static string Seconds(TimeSpan span) =>
        Math.Max(0.1, Math.Round(span.TotalSeconds, 1))
            .ToString("0.0", System.Globalization.CultureInfo.InvariantCulture) + " s";

    /// <summary>The line with each key name picked out, so the card can show it as the
    /// same kind of key cap as the one on the keyboard. The sentence still has to read
    /// whole, which is why this splits on the writing and not the other way round.</summary>
    public static IReadOnlyList<ModeTourTextPart> Parts(string line)
    {
        var parts = new List<ModeTourTextPart>();
        var start = 0;
        // The search is ordinal, so only the exact casing "Right Alt" becomes a key cap and "right
        // alt" stays plain text.
        var at = line.IndexOf(Key, StringComparison.Ordinal);
        while (at >= 0)
        {
            // Empty text pieces are skipped, so a line opening with the key, or two keys in a row,
            // yields no blank part. For example, "Hold Right Alt and say:" gives "Hold ", the key,
            // then " and say:".
            if (at > start)
                parts.Add(new ModeTourTextPart(line[start..at], false));
            parts.Add(new ModeTourTextPart(Key, true));
            start = at + Key.Length;
            at = line.IndexOf(Key, start, StringComparison.Ordinal);
        }
        // An empty line gives an empty list rather than one empty part.
        if (start < line.Length)
            parts.Add(new ModeTourTextPart(line[start..], false));
        return parts;
    }

    /// <summary>The score, spoken: the words that were dropped, then the ones that were
    /// fixed and what they became.</summary>
    public static string CleanupSpoken(IReadOnlyList<ModeTourWord> words)
    {
        // A word with a fix counts only as fixed, even if it is also marked dropped, so no word
        // appears in both lists.
        var dropped = words.Where(word => word.Dropped && word.Fix is null)
            .Select(word => word.Text).ToList();
        var fixed_ = words.Where(word => word.Fix is not null)
            .Select(word => word.Text + " to " + word.Fix).ToList();
        // For example: "Cleaned up. Dropped: um uh Fixed: went to gone". With both lists empty the
        // caption stays "Cleaned up."
        var caption = "Cleaned up.";
        if (dropped.Count > 0)
            caption += " Dropped: " + string.Join(" ", dropped);
        if (fixed_.Count > 0)
            caption += " Fixed: " + string.Join(", ", fixed_);
        return caption;
    }

    /// <summary>A choice read out as its label, then its detail when it has one.</summary>
    public static string ChoiceSpoken(ModeTourChoice choice) =>
        choice.Detail is { } detail ? choice.Label + ". " + detail : choice.Label;

    /// <summary>The download's progress, and that it resumes if it stops.</summary>
    public static string PhotoBoothDownloading(string progress) =>
        progress + ". It carries on where it left off if it stops.";

    public static string PhotoBoothDownloadNote(long bytes) =>
        Cortex.Core.Desktop.Offline.PhotoBooth.VisionSupportText.OneTime(bytes);

    /// <summary>How long the trainee is given before a first nudge.</summary>
    public static readonly TimeSpan NudgeAfter = TimeSpan.FromSeconds(10);

    /// <summary>When the second, stronger nudge is said.</summary>
    public static readonly TimeSpan StrongerNudgeAfter = TimeSpan.FromSeconds(25);

    /// <summary>The three people the standup demo is spoken by.</summary>
    public static readonly IReadOnlyList<string> StandupVoices = ["Maya", "Daniel", "Priya"];
}

/// <summary>The clip playing on the point, and how it ended.</summary>
public sealed class TourClipStage : ObservableObject
{
    string? title = "Podcast";
    string? caption = ModeTourText.ClipCaption;
    string? video;

    bool paused;
    bool held;
    TourClipEnd? finished;

    /// <summary>What is playing, or null when nothing is.</summary>
    public string? Video
    {
        get => video;
        private set
        {
            // Setting the same path raises nothing, which lets Show be called again for the
            // current clip without a full refresh.
            if (video == value)
                return;
            video = value;
            RaiseAll();
        }
    }

    /// <summary>
    /// IsShowing follows Video alone, so a paused or finished clip still counts as showing until
    /// Hide.
    /// </summary>
    public bool IsShowing => Video is not null;

    /// <summary>Whether the clip has reported playing at all this round.</summary>
    public bool HasStarted { get; private set; }

    public string? Title
    {
        get => title;
        private set => Set(ref title, value);
    }

    public string? Caption
    {
        get => caption;
        private set => Set(ref caption, value);
    }

    public bool Paused
    {
        get => paused;
        private set => Set(ref paused, value);
    }

    public bool Held
    {
        get => held;
        private set => Set(ref held, value);
    }

    /// <summary>The clip began, as opposed to being accepted.</summary>
    public event Action? Started;

    /// <summary>The clip played through.</summary>
    public event Action? Ended;

    /// <summary>The clip stopped without finishing, with the reason.</summary>
    public event Action<string>? Failed;

    /// <summary>Show a clip. A different location starts over; the same one keeps
    /// whether it started and how it ended. <paramref name="title"/>,
    /// <paramref name="caption"/> and <paramref name="held"/> are set on every call.</summary>
    public void Show(string path, string? title = null, string? caption = null, bool held = false)
    {
        Title = title ?? ModeTourText.ClipTitle;
        Caption = caption ?? ModeTourText.ClipCaption;
        // Every Show unpauses, including a Show of the clip already playing.
        Paused = false;
        Held = held;
        // The same path keeps its start flag and stored outcome. Showing an ended clip again
        // therefore lets FinishedAsync answer with that end at once.
        if (Video != path)
        {
            // These are reset before Video changes, so whatever the Video setter raises reads the
            // new clip's state rather than the old one's.
            HasStarted = false;
            finished = null;
        }
        Video = path;
    }

    public void Hide()
    {
        // This also clears the stored outcome. Afterwards FinishedAsync answers NeverStarted until
        // a clip reports playing again.
        HasStarted = false;
        finished = null;
        Paused = false;
        Held = false;
        // Video is cleared last, so the change it raises comes after every other field is already
        // reset.
        Video = null;
    }

    public void Pause() => Paused = true;

    public void Resume() => Paused = false;

    public void PlaybackStarted()
    {
        // This stays true until Hide or a Show with a different path. A repeated report only
        // raises Started again.
        HasStarted = true;
        Started?.Invoke();
    }

    // Only the first settles one: a clip whose end and abandonment arrive
    // together, or an error following an end, would otherwise settle twice,
    // and a timer waits on a task which may be settled exactly once.
    public void PlaybackEnded()
    {
        // Only the stored outcome keeps the first answer. The event below still fires on every
        // call, and FinishedAsync relies on TrySetResult to ignore the later ones.
        finished ??= TourClipEnd.Ended;
        Ended?.Invoke();
    }

    public void PlaybackFailed(string why)
    {
        // A failure after an end is still raised to listeners, but it leaves the stored Ended in
        // place.
        finished ??= TourClipEnd.Failed;
        Failed?.Invoke(why);
    }

    /// <summary>How a clip ended, for a timer waiting on one.</summary>
    /// <param name="giveUp">Completes if the wait is abandoned.</param>
    public async Task<TourClipEnd> FinishedAsync(Task giveUp)
    {
        // A stored outcome wins over everything else. A clip which already ended or failed answers
        // at once, before any handlers are attached.
        if (finished is { } ended)
            return ended;
        // Without a start report there is nothing to wait for, because a clip which never began
        // cannot end. Returning NeverStarted keeps the caller from sitting out the whole wait.
        if (!HasStarted)
            return TourClipEnd.NeverStarted;
        // Continuations run asynchronously so that a caller of PlaybackEnded or PlaybackFailed
        // does not go on to run the waiting timer's code inside its own event call.
        var done = new TaskCompletionSource<TourClipEnd>(
            TaskCreationOptions.RunContinuationsAsynchronously);
        // TrySetResult rather than SetResult, because Ended and Failed can both fire during one
        // wait. Only the first may complete the task, and a second SetResult would throw.
        void PlayedOut() => done.TrySetResult(TourClipEnd.Ended);
        void Broke(string _) => done.TrySetResult(TourClipEnd.Failed);
        Ended += PlayedOut;
        Failed += Broke;
        try
        {
            // PlaybackEnded may have run between the check above and these
            // handlers landing, which would otherwise leave this waiting out
            // its whole timeout for an answer which already arrived.
            if (finished is { } raced)
                return raced;
            var any = await Task.WhenAny(done.Task, giveUp).ConfigureAwait(false);
            // When WhenAny returns done.Task, that task has already completed, so Result does not
            // block. If giveUp finishes first the answer is TookTooLong, even when the clip
            // settles a moment later.
            return any == done.Task ? done.Task.Result : TourClipEnd.TookTooLong;
        }
        finally
        {
            // The handlers come off on every path, including the early return from the race check.
            // Without this, repeated waits would pile handlers onto the stage.
            Ended -= PlayedOut;
            Failed -= Broke;
        }
    }
}

/// <summary>A tour as the booth offers it: whether it can start and, when it can't, why.</summary>
public sealed record TourOffer(ModeTour Tour, bool Enabled, string Reason);

/// <summary>A part the device does not have, with the tours which need it, said as
/// one line.</summary>
public sealed record TourGap(TourPart Part, IReadOnlyList<string> Tours)
{
    /// <summary>
    /// Needs requires Tours to hold at least one name.
    /// </summary>
    public string Line => ModeTourText.Needs(Tours, Part);
}
