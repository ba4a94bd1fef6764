using Cortex.App.Pages.Notes;
using Cortex.App.ViewModels;
using Cortex.Core.Sessions.Notetake;
using Cortex.Wire.Meetings;

namespace Cortex.App.Island;

/// <summary>A question put to Cortex during the meeting, and its answer once there is one.</summary>
public sealed record IslandMeetingAsk(string Question, bool Heard, string? Answer)
{
    /// <summary>Whether the answer is still being worked out.</summary>
    public bool Thinking => Answer == null;

    /// <summary>How the question reached Cortex: typed, or heard aloud.</summary>
    public string Tag => Heard ? "Asked aloud" : "You asked";

    /// <summary>The answer, or a placeholder while it is still being worked out.</summary>
    public string AnswerText => Answer ?? "Thinking…";
}

/// <summary>
/// The meeting island's drawn picture: which window it takes (`Island.Live`), the short words its status line
/// gives while it is doing one of them, and the say-back strip's lines.
/// As drawn, the debug plug is a recording line, with the input's level crawling along it,
/// and labelled Cortex's say-back lines for as long as they are run.
/// </summary>
public static class IslandMeeting
{
    /// <summary>How many recent says-back lines a widget draws (the island's strip takes the last two).</summary>
    public const int LinesShown = 2;

    /// <summary>How many recent things the person said the expanded island's own say-back keeps.</summary>
    /// <remarks>
    /// Deliberately more than fits on screen at once: the column scrolls, which is the island's one
    /// scroll (`GlassExtractionList` carries the shared way). Two rows used to be all there was room
    /// for, and scrolling those two through every line you said read as though the transcript had
    /// lost its place. Coming back to the window after a while, nothing has been lost.
    /// </remarks>
    public const int SaidShown = 200;

    /// <summary>Characters kept when a row is the side pill: roughly the island's width.</summary>
    /// <remarks>The pill's designed width ran to forty, but the second line of warning text decided
    /// its height, and Windows (the island's real home in both entry points, the Dev diagnostics
    /// rail still straddles Windows and macOS) was too slow clearing the old taller shape to hand
    /// it the shorter one.</remarks>
    public const int PillTailChars = 34;

    /// <summary>
    /// Which picture the live state draws.
    /// </summary>
    /// <param name="state">The notetake's state.</param>
    /// <param name="finishing">Whether the meeting is being closed by Cortex itself.</param>
    public static IslandMeetingPhase Phase(NotetakeState state, bool finishing)
    {
        // The order decides ties. Finishing beats every other flag, and Reconnecting beats Failed,
        // so a state that is both reads as reconnecting. Starting also covers a connection whose
        // mode is not active yet.
        if (finishing || state.StoppedByVoice) return IslandMeetingPhase.Finishing;
        if (state.Reconnecting) return IslandMeetingPhase.Reconnecting;
        if (state.Failed) return IslandMeetingPhase.Failed;
        if (!state.Connected || !state.ModeActive) return IslandMeetingPhase.Starting;
        return state.MicMuted ? IslandMeetingPhase.MicOff : IslandMeetingPhase.Recording;
    }

    /// <summary>The status line the island shows while it is not just recording.</summary>
    /// <remarks>
    /// Recording says what Cortex is doing about the meeting instead: which action it is working on (the same phrases the chat pane uses) or
    /// that it is idle, so it never stares at "Recording" through silence.
    /// </remarks>
    public static string Status(IslandMeetingPhase phase, NotetakeState state, MeetingActivity activity = MeetingActivity.Listening) => phase switch
    {
        IslandMeetingPhase.Starting => "Connecting…",
        IslandMeetingPhase.MicOff => "Mic off",
        IslandMeetingPhase.Reconnecting => state.HeldSeconds > 0
            ? NotetakeCopy.ReconnectingHolding(state.HeldSeconds)
            : "Reconnecting…",
        IslandMeetingPhase.Finishing => state.Local ? "Writing the notes on this PC…" : "Saving the notes…",
        IslandMeetingPhase.Failed => state.Error ?? "Couldn't start recording the meeting",
        _ => MeetingActivities.Label(activity) ?? "Listening",
    };

    /// <summary>The tone the phase is drawn in: the recording well, a warning, or quiet.</summary>
    public static IslandMeetingTone Tone(IslandMeetingPhase phase) => phase switch
    {
        IslandMeetingPhase.Recording or IslandMeetingPhase.Failed => IslandMeetingTone.Recording,
        IslandMeetingPhase.Reconnecting => IslandMeetingTone.Warning,
        _ => IslandMeetingTone.Quiet,
    };

    /// <summary>Whether the dot people read as broadcasting should beat behind the title.</summary>
    public static bool Pulses(IslandMeetingPhase phase) => phase == IslandMeetingPhase.Recording;

    /// <summary>
    /// The says-back strip's words: the last transcribed turns followed by what is being said now.
    /// </summary>
    /// <remarks>
    /// The live tail rides at the end as its own turn, labelled whoever is saying it, so the
    /// line completes as the person speaks instead of arriving in one piece after a pause.
    /// </remarks>
    public static IReadOnlyList<IslandMeetingLine> Lines(
        IReadOnlyList<TranscriptEntry> transcript,
        IReadOnlyList<TranscriptEntry>? saying = null)
    {
        // One slot beyond LinesShown leaves room for the live tail before the final trim.
        var lines = new List<IslandMeetingLine>(LinesShown + 1);
        // This walks newest to oldest and stops once LinesShown rows qualify, so a long transcript
        // is never read in full.
        for (var i = transcript.Count - 1;
             i >= 0 && lines.Count < LinesShown;
             i--)
        {
            var row = transcript[i];
            // Cortex's own turns and asks put to it are left out of the echo.
            if (!IsSaid(row) || IsCortex(row) || NotesCallSession.IsAsk(row)) continue;
            // Inserting at the front keeps the result oldest first.
            lines.Insert(0, Line(row));
        }

        foreach (var row in saying ?? [])
        {
            // Live rows are only checked for being spoken text. Cortex and ask rows are not
            // filtered here.
            if (!IsSaid(row)) continue;
            var line = Line(row);
            // Continues the turn already shown, so one sentence does not become two voices.
            if (lines.Count > 0 && lines[^1].Tag == line.Tag)
                lines[^1] = lines[^1] with { Words = lines[^1].Words + " " + line.Words };
            else
                lines.Add(line);
        }

        // A live turn with a new tag can make three lines. The oldest is dropped, leaving the
        // newest LinesShown.
        return lines.Count <= LinesShown ? lines : lines.GetRange(lines.Count - LinesShown, LinesShown);
    }

    /// <summary>
    /// The expanded island's own say-back: the last <see cref="SaidShown"/> things said, oldest first.
    /// </summary>
    /// <remarks>
    /// The say-back strip in the collapsed island keeps its two lines, but the
    /// expanded window is where a meeting is read back, and two lines showed whatever a long monologue
    /// had last caught up with. Scrolling back is how the person hears the part they did not hear, and
    /// nothing here moved when the island opened: this is the transcript's own say-back, and the window
    /// only scrolls to its end once, when it appeared.
    /// </remarks>
    public static IReadOnlyList<IslandMeetingSaid> Said(
        IReadOnlyList<TranscriptEntry> transcript,
        IReadOnlyList<TranscriptEntry>? saying = null)
    {
        // Same walk as Lines, but capped at SaidShown.
        var said = new List<IslandMeetingSaid>();
        for (var i = transcript.Count - 1;
             i >= 0 && said.Count < SaidShown;
             i--)
        {
            var row = transcript[i];
            if (!IsSaid(row) || IsCortex(row) || NotesCallSession.IsAsk(row)) continue;
            said.Insert(0, SaidLine(row));
        }

        // Nothing is trimmed after the live rows, so each live row with a new tag can push the
        // count past SaidShown.
        foreach (var row in saying ?? [])
        {
            if (!IsSaid(row)) continue;
            var line = SaidLine(row);
            if (said.Count > 0 && said[^1].Tag == line.Tag)
                said[^1] = said[^1] with { Words = said[^1].Words + " " + line.Words };
            else
                said.Add(line);
        }

        return said;
    }

    /// <summary>
    /// The same words grouped so one voice is one line: consecutive rows from one speaker that
    /// are not Cortex (or all say-back) join into a single "Tag  Words" entry in transcript order.
    /// </summary>
    /// <remarks>The expanded island shows this, not a row per detected span, so its line height is square.</remarks>
    public static IReadOnlyList<IslandMeetingSaid> Turns(IReadOnlyList<IslandMeetingSaid> said, int count = 2)
    {
        // Same-speaker runs collapse from the end. Tags A, A, B with count 2 give [A "a1 a2", B].
        var turns = new List<IslandMeetingSaid>(count);
        var walked = said.Count - 1;
        while (walked >= 0 && turns.Count < count)
        {
            var turn = said[walked];
            var merged = turn.Words;
            walked--;
            // A run needs both the same Tag and the same You flag.
            while (walked >= 0 && said[walked].Tag == turn.Tag && said[walked].You == turn.You)
            {
                // Prepending keeps the words in spoken order.
                merged = said[walked].Words + " " + merged;
                walked--;
            }
            // Id and Stamp come from the newest row of the run, since only Words is replaced.
            turns.Insert(0, turn with { Words = merged });
        }
        return turns;
    }

    /// <summary>Only the characters that fit, starting on a word boundary, with a leading ellipsis.</summary>
    public static string Tail(string words, int max = PillTailChars)
    {
        // Trimming first keeps surrounding spaces from using up the budget.
        var text = words.Trim();
        if (text.Length <= max) return text;
        var from = text.Length - max;
        // The first space at or after the cut point is used, so the tail starts on a whole word.
        // "the quick brown fox" with max 10 cuts at index 9 and gives "…brown fox".
        var space = text.IndexOf(' ', from);
        // With no such space, the cut falls mid-word at exactly max characters. The ellipsis makes
        // the result one character longer than max.
        var start = space >= 0 && space < text.Length - 1 ? space + 1 : from;
        return "…" + text[start..];
    }

    /// <summary>
    /// How much of the rows shown already are 'said': the index where they start to be said, and the length of
    /// that run.
    /// This holds except when the call has lost its place. A caption that is reset, or a partner
    /// that got ahead, leaves the rows and the others sharing nothing, and the whole set sits outside any
    /// window ('SaidOverlap=(Count, 0)'), where it must stay. A first row that has already left the transcript
    /// does not excuse the rest of the run being gone: under a live partial the first row is making its way
    /// off the top while everything behind it is still there, and treating that as a loss bolded every row of
    /// a mature meeting for as long as it lasted (747 indices checked, with 2.3% still said).
    /// </summary>
    /// <param name="shown">The words on the call right now, in order.</param>
    /// <param name="said">The words being said now, in order.</param>
    public static (int From, int Length) SaidOverlap(IReadOnlyList<string> shown, IReadOnlyList<string> said)
    {
        // (shown.Count, 0) is the out-of-window answer. An empty said always lands there.
        if (said.Count == 0) return (shown.Count, 0);

        // Only the first occurrence of the earliest said word still shown is tried as the start.
        var skip = 0;
        var from = shown.Count;
        while (skip < said.Count && from == shown.Count)
        {
            from = 0;
            while (from < shown.Count && shown[from] != said[skip]) from++;
            if (from == shown.Count) skip++;
        }
        if (from == shown.Count) return (shown.Count, 0);

        var length = 0;
        while (from + length < shown.Count && skip + length < said.Count && shown[from + length] == said[skip + length]) length++;
        return (from, length);
    }

    private static IslandMeetingSaid SaidLine(TranscriptEntry row)
    {
        // An empty speaker becomes "You". The You flag is set only when the speaker was empty or
        // exactly "You" before upper-casing.
        var who = string.IsNullOrEmpty(row.Speaker) ? "You" : row.Speaker;
        // The tag is upper-cased in the current culture, so Turns compares upper-cased tags.
        return new IslandMeetingSaid(row.Id, who.ToUpper(System.Globalization.CultureInfo.CurrentCulture), row.Text, who == "You", row.Stamp);
    }

    /// <summary>
    /// Whitespace-only text does not count as said.
    /// </summary>
    private static bool IsSaid(TranscriptEntry row) => row.Kind == TranscriptKind.Text && row.Text.Trim().Length > 0;

    private static bool IsCortex(TranscriptEntry row) => row.Role == TranscriptRole.Agent;

    private static IslandMeetingLine Line(TranscriptEntry row)
    {
        // The flag passed third is set for Cortex's own rows. An empty speaker is labelled
        // "Assistant" for those and "You" otherwise.
        var you = IsCortex(row);
        return new IslandMeetingLine(
            (string.IsNullOrEmpty(row.Speaker) ? (you ? "Assistant" : "You") : row.Speaker).ToUpper(System.Globalization.CultureInfo.CurrentCulture),
            row.Text,
            you);
    }

    /// <summary>
    /// The action items named in the notes, ready for the card.
    /// </summary>
    public static IReadOnlyList<string> ActionItems(NotetakeState state)
    {
        // No synthetic fallback: with no action items the view shows its own one-line empty
        // state rather than mistaking "Still being worked out…" for an item worth reading out loud.
        return state.ActionItems.Select(item => item.Content.Trim()).Where(content => content.Length > 0).ToList();
    }

    /// <summary>
    /// The meeting's own kind as the card's title. "Meeting" when the kind is not known yet.
    /// </summary>
    public static string Title(NotetakeState state)
        => state.LiveNotes is { } notes ? NotetakeCopy.KindTitle(notes.Kind) : "Meeting";

    /// <summary>
    /// Completed sections shown with their items before notes are written.
    /// </summary>
    public static IReadOnlyList<IslandMeetingList> LiveLists(NotetakeState state)
    {
        // No sections are shown until the notes exist and their kind has been decided.
        if (state.LiveNotes is not { Kind: not MeetingNotesKind.Undecided } notes)
            return [];

        var lists = new List<IslandMeetingList>();
        // Cast entries read "Name, Role". Digest takes the text before the first comma to recover
        // the name.
        var cast = notes.Cast.Select(member =>
            string.IsNullOrEmpty(member.Role) ? member.Name : member.Name + ", " + member.Role).ToList();
        if (cast.Count > 0) lists.Add(new IslandMeetingList("Cast", cast, false));
        if (notes.KeyPoints.Count > 0) lists.Add(new IslandMeetingList("Key points", notes.KeyPoints, false));
        // Steps is the only list built with the flag set to true.
        if (notes.Steps.Count > 0) lists.Add(new IslandMeetingList("Steps", notes.Steps, true));
        return lists;
    }

    /// <summary>
    /// The expanded island's collapsed digest: counts the section labels over the summary.
    /// </summary>
    /// <param name="summary">Shown when there are no sections to count.</param>
    public static string Digest(string summary, IReadOnlyList<IslandMeetingList> lists)
        => lists.Count == 0
            ? summary
            : string.Join(" · ", lists.Select(list =>
                list.Heading == "Cast"
                    ? string.Join(", ", list.Items.Select(member => member.Split(',')[0]))
                    : IslandMeetingText.Count(list.Items.Count, list.Heading)));

    /// <summary>What the say-back strip reads while there are no lines yet.</summary>
    public static string Empty(IslandMeetingPhase phase, bool noAudio = false) => phase switch
    {
        IslandMeetingPhase.Starting => "Connecting…",
        _ => noAudio ? "No sound detected." : "Listening…",
    };
}
