using Cortex.Core.Desktop.Offline;

namespace Cortex.App.Island;

/// <summary>
/// The island's readout while offline commands run: amber lines of their own rather than speech lines, so they read
/// as a mode of this device rather than as the agent speaking. A session's turns and the words still being heard
/// ride along with the line.
/// </summary>
public sealed record IslandOffline(string Text, string Detail, bool Listening, bool Standing = false,
    bool Asking = false, IReadOnlyList<Cortex.Core.Desktop.Offline.Coding.CodingTurn>? Turns = null,
    /// <summary>
    /// The quiet readout beneath the current message while a request is still being heard. It never becomes the main
    /// title, so the island cannot flicker between invented headings while a partial transcript settles.
    /// </summary>
    string? Hearing = null)
{
    /// <summary>Every line of the amber group opens with the same prefix — the one cue that it is offline rather than a call.</summary>
    public const string Prefix = "Offline · ";

    /// <summary>The title of a coding request's turn.</summary>
    public const string Coding = "coding";

    /// <summary>
    /// The detail while a coding turn is still writing and no line has come yet — the line count replaces it once
    /// the first line arrives.
    /// </summary>
    public const string CodingWorkingDetail = "Offline. Writing the change on this computer.";

    /// <summary>The detail of a coding turn's readout while it waits for a request.</summary>
    public const string CodingDetail = "Offline. Say what to build or change, or say undo that.";

    /// <summary>The title of a Slides editing request — separate from Cortex coding, with its own listening hint.</summary>
    public const string Slides = "slides";

    /// <summary>Detail while a Slides turn is writing.</summary>
    public const string SlidesWorkingDetail = "Offline. Writing the deck on this computer.";

    /// <summary>Detail for a Slides request while it listens.</summary>
    public const string SlidesDetail = "Offline. Say what to change, like make slide 2 shorter, or say done.";

    /// <summary>The title while the session listens and nothing else is under way.</summary>
    public const string ListeningText = "listening";

    /// <summary>The title when a phrase matched no command.</summary>
    public const string Missed = "no command";

    /// <summary>The title when the download never finished, so nothing can listen.</summary>
    public const string NotReady = "not ready";

    /// <summary>The title when the microphone could not be opened at all.</summary>
    public const string NoMicrophone = "no mic";

    /// <summary>The title while dictation is switched on, so every word lands at the cursor.</summary>
    public const string Dictating = "Dictating";

    /// <summary>The title while taking notes.</summary>
    public const string TakingNotes = "taking notes";

    /// <summary>The detail of a turn that sums notes up.</summary>
    public const string SummarizingDetail = "Offline. Summing up your notes on this computer.";

    /// <summary>The detail of a turn that reads a request.</summary>
    public const string BookingDetail = "Offline. Reading the request on this computer.";

    /// <summary>The detail of an offline command's turn, which hears words rather than rewriting them.</summary>
    public const string ListeningDetail = "Offline. Say a command, like scroll down, or say stop.";

    /// <summary>The detail of a turn that is typing what the person dictates.</summary>
    public const string DictatingDetail = "Offline. What you say is typed. Say stop dictating to go back to commands.";

    /// <summary>The detail when a command is not recognised.</summary>
    public const string MissedDetail = "Offline. Didn't catch a command.";

    /// <summary>The detail when there is nothing to listen with.</summary>
    public const string NeedsDownloadDetail = "Offline commands need a one-time download while online.";

    /// <summary>The detail when the microphone refuses to open.</summary>
    public const string NoMicrophoneDetail = "Offline commands couldn't open the microphone.";

    /// <summary>The label of the control that ends the session.</summary>
    public const string Stop = "Stop offline commands";

    /// <summary>The island title when this PC is in working-offline mode with no work under way.</summary>
    public const string WorkingOffline = "Working offline";

    /// <summary>The button that turns <see cref="WorkingOffline"/> off.</summary>
    public const string StopWorkingOffline = "Stop working offline";

    /// <summary>The island title and detail while a meeting is recorded, whichever window that meeting lives in.</summary>
    public const string RecordingPrefix = "Recording · ";
    /// <summary>
    /// Ends in a space because DuringMeeting puts it straight before the readout's own detail, as
    /// in "Recording this meeting. Offline. Didn't catch a command." The title swaps Prefix for
    /// RecordingPrefix, so "Offline · listening" becomes "Recording · listening", while a title
    /// without Prefix, like "Working offline", is kept whole after it.
    /// </summary>
    public const string RecordingDetail = "Recording this meeting. ";

    /// <summary>The detail when working offline with no command live.</summary>
    public static readonly string WorkingOfflineDetail = OperatingSystem.IsWindows()
        ? "Working offline. Calls use offline commands on this PC."
        : "Working offline. Calls use offline commands on this computer.";

    /// <summary>The idle working-offline readout on its own.</summary>
    public static readonly IslandOffline WorkOfflineOn = new(WorkingOffline, WorkingOfflineDetail, false, Standing: true);

    /// <summary>Marks this readout as live during a meeting rather than a command on its own.</summary>
    public static IslandOffline DuringMeeting(IslandOffline shown) =>
        shown with
        {
            Text = RecordingPrefix + (shown.Text.StartsWith(Prefix, StringComparison.Ordinal)
                ? shown.Text[Prefix.Length..] : shown.Text),
            Detail = RecordingDetail + shown.Detail
        };

    /// <summary>
    /// The detail of a turn that has just rewritten the document: each action says what it did and, where it can be
    /// reversed, which command reverses it.
    /// </summary>
    public static string EditDetail(string edit, string heard) => edit switch
    {
        "rewriting…" => $"Offline. Rewriting what you dictated{(string.IsNullOrWhiteSpace(heard) ? "" : $": {heard}")}.",
        "rewrote it" or "changed it" =>
            $"Offline. {char.ToUpperInvariant(edit[0])}{edit[1..]}{(string.IsNullOrWhiteSpace(heard) ? "" : $": {heard}")}. Say scratch that to undo.",
        "put it back" => "Offline. Put back what you dictated.",
        _ => $"Offline. {char.ToUpperInvariant(edit[0])}{edit[1..]}{(string.IsNullOrWhiteSpace(heard) ? "" : $": {heard}")}."
    };

    /// <summary>
    /// What an agent is writing, counted in lines so far. Falls back to the bare "Writing the change" until the first
    /// line arrives.
    /// </summary>
    public static string CodingWritingDetail(int lines) => lines switch
    {
        > 1 => $"Offline. Writing on this computer: {lines} lines so far.",
        1 => "Offline. Writing on this computer: 1 line so far.",
        _ => CodingWorkingDetail
    };

    /// <summary>
    /// What a note is, counted in lines while it forms: the detail names how many lines have arrived so far and how
    /// to save them.
    /// </summary>
    public static string NotesDetail(int lines) => lines switch
    {
        0 => "Offline. Taking notes on this computer. Say stop taking notes to save them.",
        1 => "Offline. Taking notes on this computer: 1 line so far. Say stop taking notes to save them.",
        _ => $"Offline. Taking notes on this computer: {lines} lines so far. Say stop taking notes to save them."
    };

    /// <summary>
    /// Only WorkOfflineOn sets Standing here, and with-copies carry it. So the standing line and
    /// its meeting form offer to end working-offline mode, while every session line offers to end
    /// the commands.
    /// </summary>
    public string StopLabel => Standing ? StopWorkingOffline : Stop;

    /// <summary>
    /// What the island's offline readout should show: the session's own line, else the device's standing
    /// working-offline line. <paramref name="capturing"/> holds the standing line back.
    /// </summary>
    public static IslandOffline? Shown(IslandOffline? session, bool workOffline, bool capturing = false) =>
        session ?? (workOffline && !capturing ? WorkOfflineOn : null);

    /// <summary>
    /// The amber group's line for one session state, carrying the session's turns and what is still being heard.
    /// Nothing is shown while the session is idle.
    /// </summary>
    public static IslandOffline? From(OfflineSessionState state)
    {
        // The phase's own words, then this session's turns, then what is still being heard beneath the settled line.
        var line = Line(state);
        // Line never sets Turns or Hearing, so they are attached here once for every arm. An idle
        // session returns null and shows neither.
        return line is null ? null : line with { Turns = state.Turns, Hearing = state.Hearing };
    }

    /// <summary>
    /// The first matching arm wins, so the order of the arms is their precedence. Asking needs a
    /// question; without one it falls through to the later arms. Unavailable compares the reason to
    /// one exact string, and any other reason, null included, reads as a missing download. Taking
    /// notes outranks everything below it. The summarizing and reading arms apply only outside
    /// dictation; while dictating, those edits fall to the dictating arm and EditDetail's default
    /// wording. Slides outranks dictation, and a missed command shows only when neither dictation
    /// nor slides is on. The coding count takes the last turn still writing; with none, the count
    /// is 0 and the bare working detail shows. A heard phrase becomes the title only when no
    /// earlier arm matched.
    /// </summary>
    private static IslandOffline? Line(OfflineSessionState state) => state.Phase switch
    {
        OfflineSessionPhase.Idle => null,
        OfflineSessionPhase.Asking when state.Question is { } question =>
            new IslandOffline(Prefix + question, question, true, Asking: true),
        OfflineSessionPhase.Unavailable when state.Reason == "couldn't open the microphone" =>
            new IslandOffline(Prefix + NoMicrophone, NoMicrophoneDetail, false),
        OfflineSessionPhase.Unavailable =>
            new IslandOffline(Prefix + NotReady, NeedsDownloadDetail, false),
        _ when state.TakingNotes => new IslandOffline(Prefix + TakingNotes, NotesDetail(state.NoteLines), true),
        _ when !state.Dictating && state.Edit == "summarizing…" =>
            new IslandOffline(Prefix + state.Edit, SummarizingDetail, true),
        _ when !state.Dictating && state.Edit == "reading the request…" =>
            new IslandOffline(Prefix + state.Edit, BookingDetail, true),
        _ when state.Slides && state.Edit is not null => new IslandOffline(Prefix + state.Edit, SlidesWorkingDetail, true),
        _ when state.Slides =>
            new IslandOffline(Prefix + Slides, state.Heard is { } slidesHeard ? $"Offline. Last asked: {slidesHeard}." : SlidesDetail, true),
        _ when state.Dictating && state.Edit is not null =>
            new IslandOffline(Prefix + state.Edit, EditDetail(state.Edit, state.Heard), true),
        _ when state.Dictating => new IslandOffline(Prefix + Dictating, DictatingDetail, true),
        _ when state.Missed => new IslandOffline(Prefix + Missed, MissedDetail, true),
        // While the change is written, the detail counts the lines of the turn that is still writing.
        _ when state.Coding && state.Edit == "writing the change…" =>
            new IslandOffline(Prefix + state.Edit,
                CodingWritingDetail((state.Turns?.LastOrDefault(turn => turn.Writing))?.Lines ?? 0), true),
        _ when state.Coding => new IslandOffline(Prefix + Coding, CodingDetail, true),
        _ when state.Heard is { } heard => new IslandOffline(Prefix + heard, $"Offline. Last heard: {heard}.", true),
        _ => new IslandOffline(Prefix + ListeningText, ListeningDetail, true)
    };
}
