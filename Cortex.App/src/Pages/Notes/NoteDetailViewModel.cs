using System.Globalization;
using Cortex.App.Pages.Details;
using Cortex.App.Shared;
using Cortex.App.ViewModels;
using Cortex.Core.Sessions.Notetake;
using Cortex.Core.Features;
using Cortex.Core.Features.Notetake;
using Cortex.Wire;
using Cortex.Wire.Meetings;

namespace Cortex.App.Pages.Notes;

/// <summary>
/// One finished note. The summary with the transcript beneath it: the eyebrow, the title, a fact
/// line, the summary, the action items, then the transcript with who said what. While the meeting
/// is still finishing the note is re-read often enough to watch it finish.
/// </summary>
public sealed partial class NoteDetailViewModel : DetailsViewModel
{
    /// <summary>Every word on this screen is English, so its casing and dates use the invariant
    /// culture rather than the machine's language.</summary>
    private static readonly CultureInfo English = CultureInfo.InvariantCulture;

    /// <summary>How often a still-transcribing meeting is looked at while it is open.</summary>
    public static readonly TimeSpan FinishPollInterval = TimeSpan.FromSeconds(2);

    /// <summary>How long the finishing pass is watched for, after the call reports the meeting over.
    /// Past it the action items are released rather than locked away for as long as the worker runs.</summary>
    public static readonly TimeSpan FinishWindow = TimeSpan.FromMilliseconds(120_000) + TimeSpan.FromSeconds(30);

    /// <summary>The same span of polls, worked out from the two numbers above so it cannot drift.</summary>
    public static readonly int FinishPollAttempts =
        (int)Math.Ceiling(FinishWindow / FinishPollInterval);

    /// <summary>How much the two ends' clocks are allowed to disagree by when judging whether a
    /// meeting ended long enough ago for its notes to be final.</summary>
    public static readonly TimeSpan ClockSkewAllowance = TimeSpan.FromMinutes(10);

    private readonly INotetakeService? service;
    private readonly NotetakeHistoryStore? history;
    private readonly LocalMeetingStore? local;
    private readonly Func<string?>? localOwner;
    private readonly Action<string>? showInFolder;
    private LocalMeeting? localMeeting;
    private readonly string id;
    private readonly INavigator navigator;
    private readonly TimeZoneInfo? zone;
    private readonly Func<TimeSpan, CancellationToken, Task> delay;
    private readonly TimeProvider clock;
    private CancellationTokenSource? finishing;
    private bool watchedFinishWindow;
    private bool stopped;
    private NotetakeSessionDetail? detail;
    private bool loading = true;
    private bool failed;
    private string draft = "";
    private bool editingTitle;
    private int? editingSpeaker;
    private string? actionError;
    private string transcriptQuery = "";
    private NoteTab tab;
    private bool tabPicked;
    private int? highlightedTurn;
    private readonly MeetingResumeOffer? resume;
    private readonly Dictionary<string, (Task<bool> Send, int Click)> checks = [];
    /// <summary>What the shown note is — a meeting, a recording and so on. Taken off the server's
    /// notes when they name it, else off the copy kept on this PC.</summary>
    private MeetingNotesKind kindShown;

    /// <summary>Every speaker in the order of their number, each under the name they are shown by.</summary>
    public IReadOnlyList<NoteSpeaker> Speakers { get; private set; } = [];

    /// <summary>The action items with who owns each one and what is due by it.</summary>
    public IReadOnlyList<NoteActionRow> ActionRows { get; private set; } = [];

    /// <summary>The decisions the note records.</summary>
    public IReadOnlyList<NoteLine> Decisions { get; private set; } = [];

    /// <summary>The open questions the note records.</summary>
    public IReadOnlyList<NoteLine> OpenQuestions { get; private set; } = [];

    /// <summary>The people the note notices, each with a role when one is named.</summary>
    public IReadOnlyList<NoteCastRow> Cast { get; private set; } = [];

    /// <summary>The key points the note records.</summary>
    public IReadOnlyList<NoteLine> KeyPoints { get; private set; } = [];

    /// <summary>The steps the note records, in order.</summary>
    public IReadOnlyList<NoteStep> Steps { get; private set; } = [];

    /// <summary>The transcript in order, one entry per speaker turn.</summary>
    public IReadOnlyList<NoteTurn> Turns { get; private set; } = [];

    public NoteDetailViewModel(INotetakeService service, NotetakeHistoryStore history, string id,
        INavigator navigator, Action<Action>? post = null, TimeZoneInfo? zone = null,
        Func<TimeSpan, CancellationToken, Task>? delay = null, MeetingResumeOffer? resume = null,
        TimeProvider? clock = null)
        : base(post)
    {
        this.resume = resume;
        // The wait and the clock can be replaced, so the finishing watch can run without real time
        // passing.
        this.delay = delay ?? Task.Delay;
        this.clock = clock ?? TimeProvider.System;
        this.service = service;
        this.history = history;
        this.id = id;
        this.navigator = navigator;
        this.zone = zone;
        BackCommand = new RelayCommand(() => navigator.Open(new NavTarget("notes", null)));
        RetryCommand = new RelayCommand(() => Forget(LoadAsync()));
        RenameCommand = new RelayCommand(BeginRenameTitle, () => detail is not null);
        RenameSpeakerCommand = new RelayCommand<NoteSpeaker>(speaker => BeginRenameSpeaker(speaker.Speaker), null);
        // Save is offered only while a rename is open and the draft holds more than spaces.
        SaveEditCommand = new RelayCommand(() => Forget(SaveEditAsync()),
            () => IsEditing && draft.Trim().Length > 0);
        CancelEditCommand = new RelayCommand(EndEdit);
        DeleteCommand = new RelayCommand(() => Forget(DeleteAsync()));
        BackToCortexCommand = new RelayCommand(BackToCortex, () => CanGoBackToCortex);
        ShowInFolderCommand = new RelayCommand(ShowInFolder, () => CanShowInFolder);
    }

    /// <summary>
    /// The same screen over the machine's own copy of a note. The service and the history both
    /// need the server, so both are absent here: there is nothing to check off, and the note
    /// cannot be renamed or deleted from this screen.
    /// </summary>
    public NoteDetailViewModel(LocalMeetingStore local, string id, INavigator navigator,
        Action<string>? showInFolder = null, Action<Action>? post = null,
        TimeZoneInfo? zone = null, Func<string?>? owner = null)
        : base(post)
    {
        this.local = local;
        this.localOwner = owner;
        this.showInFolder = showInFolder;
        delay = Task.Delay;
        clock = TimeProvider.System;
        this.id = id;
        this.navigator = navigator;
        this.zone = zone;
        BackCommand = new RelayCommand(() => navigator.Open(new NavTarget("notes", null)));
        RetryCommand = new RelayCommand(() => Forget(LoadAsync()));
        // A note kept on this PC offers no rename, save, delete or return to the assistant. Cancel
        // still closes an edit.
        RenameCommand = new RelayCommand(() => { }, () => false);
        RenameSpeakerCommand = new RelayCommand<NoteSpeaker>(_ => { }, null);
        SaveEditCommand = new RelayCommand(() => { }, () => false);
        CancelEditCommand = new RelayCommand(EndEdit);
        DeleteCommand = new RelayCommand(() => { }, () => false);
        BackToCortexCommand = new RelayCommand(() => { }, () => false);
        ShowInFolderCommand = new RelayCommand(ShowInFolder, () => CanShowInFolder);
    }

    /// <summary>Goes back to the list of notes.</summary>
    public RelayCommand BackCommand { get; }

    /// <summary>Reads the note again after a failed load.</summary>
    public RelayCommand RetryCommand { get; }

    /// <summary>Opens the draft on this note's title.</summary>
    public RelayCommand RenameCommand { get; }

    /// <summary>Opens the draft on one speaker's name.</summary>
    public RelayCommand<NoteSpeaker> RenameSpeakerCommand { get; }

    /// <summary>Saves the title or speaker name currently being edited.</summary>
    public RelayCommand SaveEditCommand { get; }

    /// <summary>Leaves the open rename without saving it.</summary>
    public RelayCommand CancelEditCommand { get; }

    /// <summary>Removes this note.</summary>
    public RelayCommand DeleteCommand { get; }

    /// <summary>Continues the assistant conversation to which this meeting belongs.</summary>
    public RelayCommand BackToCortexCommand { get; }

    /// <summary>Opens the folder of the note file. Offered only for a note kept on this PC that
    /// has a file.</summary>
    public RelayCommand ShowInFolderCommand { get; }

    /// <summary>Raised when a transcript turn is to be brought into view.</summary>
    public event Action<NoteTurn>? TurnShown;

    /// <summary>Whether what this screen shows is the copy of the note kept on this PC.</summary>
    public bool IsLocal => local is not null;

    /// <summary>A note read through the server, and loaded.</summary>
    public bool UsesServer => !IsLocal && HasDetail;

    /// <summary>Whether <see cref="ShowInFolderCommand"/> opens the note file.</summary>
    public bool CanShowInFolder
    {
        get
        {
            var path = localMeeting?.MarkdownPath;
            // The folder is offered only when the kept note has a file path and something was
            // given to open it.
            return path is { Length: > 0 } && showInFolder is not null;
        }
    }

    /// <summary>The command label for opening the note file's folder.</summary>
    public string ShowInFolderLabel => "Show in folder";

    /// <summary>The eyebrow's words for a note kept on this PC.</summary>
    public string SavedOnThisPc => "Saved on this PC";

    public string DecisionsHeader => "Decisions";

    public string OpenQuestionsHeader => "Open questions";

    public string CastHeader => "Cast";

    public string KeyPointsHeader => "Key points";

    public string StepsHeader => "Steps";

    /// <summary>
    /// What the screen says about a note kept on this PC: its notes are being written, were not
    /// written, or cover only the meeting's last part. Nothing otherwise.
    /// </summary>
    public string? LocalNotice { get {
        if (localMeeting is not { } source) {
            return null;
        }
        // An unstopped meeting gets the writing notice even when its notes are off, since this
        // check comes first.
        if (source.Status == LocalMeetingStatus.Unstopped) {
            return source.Notes is null
                ? "Writing the notes on this PC…"
                : "Transcript notes copied. Making final adjustments…";
        }
        // When notes are off, missing notes are expected, so no notice is shown.
        if (source.NotesOff) {
            return null;
        }
        if (source.Notes is null) {
            return "The notes couldn't be written on this PC; the transcript is below.";
        }
        return source.NotesSmall
            ? "This PC has too little memory to read the whole meeting, so the notes cover its last part."
            : null;
    } }

    /// <summary>Whether the notes screen owes a line of its own about the copy kept on this PC.</summary>
    public bool HasLocalNotice => LocalNotice is not null;

    /// <summary>Whether there is an assistant conversation this note can return to.</summary>
    public bool CanGoBackToCortex => resume?.Offers(id) ?? false;

    /// <summary>Whether the copy button is the screen's main command — it is when there is no
    /// conversation to go back to.</summary>
    public bool CopyIsPrimary => !CanGoBackToCortex;

    /// <summary>Whether the copy button rides in the scroll column. Off when there is nothing to copy.</summary>
    public bool ShowsPrimaryCopy => HasDetail && CopyIsPrimary;

    /// <summary>Whether the outline's header offers the copy next to the way back.</summary>
    public bool ShowsOutlineCopy => HasDetail && CanGoBackToCortex;

    public string? ActionError => actionError;
    public bool HasActionError => actionError is not null;

    /// <summary>The words on the command buttons.</summary>
    public string BackToCortexLabel => "Back to the assistant";
    public string RenameLabel => "Rename";
    public string ExportLabel => "Export";
    public string DeleteLabel => "Delete";
    public string MoreLabel => "More";
    public string SaveLabel => "Save";
    public string CancelLabel => "Cancel";

    /// <summary>Whether the note came from a meeting.</summary>
    public bool IsMeeting => detail?.IsMeeting ?? false;
    public bool CanExport => detail is not null;
    public bool HasSpeakers => Speakers.Count > 0;

    /// <summary>The prompt above the draft: the note's title or a speaker's name.</summary>
    public string EditPrompt => editingTitle ? "Rename this note" : "Name this speaker";

    /// <summary>What the edit is typed into: the note's title, or the speaker being named.</summary>
    public string Draft
    {
        get => draft;
        set
        {
            if (Set(ref draft, value, nameof(Draft)))
            {
                // Whether Save is available depends on the draft, so it is re-checked on each
                // change.
                SaveEditCommand.RaiseCanExecuteChanged();
            }
        }
    }

    public string Id => id;
    public string BackLabel => "Notes";
    public string CopyLabel => HasNotes ? "Copy notes" : "Copy transcript";
    public bool HasNotes => HasSummary || HasActionItems || HasDecisionsOrQuestions
                          || HasCast || HasKeyPoints || HasSteps;

    public string LoadError => "Couldn't load this note.";
    public string SummaryHeader => "SUMMARY";
    public string TranscriptHeader => "TRANSCRIPT";
    public string ActionItemsLabel => "Action items";
    public string SpeakersLabel => "Speakers";
    public string SearchTranscriptLabel => "Search the transcript";
    public string ItemLabel => "Item";
    public string OwnerLabel => "Owner";
    public string DueLabel => "Due";
    public string SaidAtLabel => "Said at";

    /// <summary>The session's title as the history lists it, else the note's own title, else the
    /// start of the summary.</summary>
    public string Title
    {
        get
        {
            // The history's title wins over the note's own. The full session list is searched
            // before the recent one.
            var session = history?.Sessions.FirstOrDefault(session => session.Id == id)
                          ?? history?.Recent.FirstOrDefault(session => session.Id == id);
            if (session is not null)
            {
                return NotetakeCopy.TitleWithKind(kindShown, session.DisplayTitle);
            }
            if (detail?.Title is { Length: > 0 } title)
            {
                return NotetakeCopy.TitleWithKind(kindShown, title);
            }
            var summary = detail?.Summary ?? "";
            if (summary.Length is 0)
            {
                return "Untitled session";
            }
            // A title taken from the summary is cut at 60 characters, with no ellipsis.
            return summary.Length > 60 ? summary[..60] : summary;
        }
    }

    /// <summary>The eyebrow line above the title — what the note is, and when it was.</summary>
    public string Eyebrow
    {
        get
        {
            if (detail is null)
            {
                return "";
            }
            // A note kept on this PC always reads as Meeting or Recording. Any kind other than
            // Meeting reads as Recording.
            var kind = IsMeeting || IsLocal
                ? kindShown == MeetingNotesKind.Meeting ? "Meeting" : "Recording"
                : "Note";
            var parts = new List<string> { kind };
            if (IsLocal)
            {
                parts.Add(SavedOnThisPc);
            }
            parts.AddRange(When(detail.StartedAt, detail.EndedAt, zone));
            return string.Join(" · ", parts).ToUpper(English);
        }
    }

    /// <summary>
    /// The meeting's date, time span and length, in the given zone (the machine's when none is
    /// given). Nothing when the start will not parse; only the start when the end will not.
    /// </summary>
    public static IReadOnlyList<string> When(string? startedAt, string? endedAt, TimeZoneInfo? zone = null)
    {
        if (!Instant(startedAt, zone, out var start))
        {
            return [];
        }
        var date = start.ToString("ddd, MMM d", English);
        // An end that does not parse, or that comes before the start, gives only the start's date
        // and time, with no length.
        if (!Instant(endedAt, zone, out var end) || end < start)
        {
            return [date, start.ToString("h:mm tt", English)];
        }
        // The AM/PM marker is written once when both ends share it, so the span reads "9:05–9:47
        // AM" but "11:30 AM–12:15 PM".
        var time = start.ToString("tt", English) == end.ToString("tt", English)
            ? $"{start.ToString("h:mm", English)}–{end.ToString("h:mm tt", English)}"
            : $"{start.ToString("h:mm tt", English)}–{end.ToString("h:mm tt", English)}";
        return [date, time, Length(end - start)];
    }

    /// <summary>A meeting's length as "42 min" or "1 hr 5 min".</summary>
    public static string Length(TimeSpan length)
    {
        // Lengths round to whole minutes, with a floor of 1, so a 20-second note reads "1 min". 65
        // minutes reads "1 hr 5 min", and 120 reads "2 hr".
        var minutes = Math.Max(1, (int)Math.Round(length.TotalMinutes));
        return minutes >= 60
            ? minutes % 60 is 0
                ? $"{minutes / 60} hr"
                : $"{minutes / 60} hr {minutes % 60} min"
            : $"{minutes} min";
    }

    /// <summary>A wire timestamp read as universal time and shown in the zone.</summary>
    private static bool Instant(string? text, TimeZoneInfo? zone, out DateTimeOffset local)
    {
        local = default;
        // A timestamp with no offset is taken as universal time; a null one does not parse.
        if (!DateTimeOffset.TryParse(text, CultureInfo.InvariantCulture, DateTimeStyles.AssumeUniversal, out var parsed))
        {
            return false;
        }
        // The given zone is used when there is one; otherwise the machine's zone.
        local = TimeZoneInfo.ConvertTime(parsed, zone ?? TimeZoneInfo.Local);
        return true;
    }

    /// <summary>The speakers' names as one line: "Ann, Bo and Cy".</summary>
    public string People => Join(Speakers.Select(s => s.Name).ToList());

    /// <summary>Whether the people line is shown — there are speakers, and the note is a kind that
    /// is had with other people.</summary>
    public bool HasPeople => Speakers.Count > 0
                             && kindShown is not (MeetingNotesKind.Recording or MeetingNotesKind.Memo);

    /// <summary>Names joined with commas, the last one with "and".</summary>
    public static string Join(IReadOnlyList<string> names) => names.Count switch
    {
        0 => "",
        1 => names[0],
        _ => $"{string.Join(", ", names.Take(names.Count - 1))} and {names[^1]}",
    };

    public bool IsLoading => loading;
    public bool HasError => failed;
    public bool HasDetail => detail is not null && !loading;

    public string Summary => detail?.Summary ?? "";
    public bool HasSummary => Summary.Length > 0;

    public IReadOnlyList<string> ActionItems => ActionRows.Select(row => row.Content).ToList();
    public bool HasActionItems => ActionRows.Count > 0;
    public int OpenActionItems => ActionRows.Count(row => !row.Done);
    public string ActionItemsCount => DetailsText.Notes.OpenAndDone(OpenActionItems, ActionRows.Count - OpenActionItems);

    /// <summary>Whether an action item can be checked off: a note read through the server whose
    /// items are settled.</summary>
    public bool CanCheckOff => UsesServer && service is not null && detail is { } shown
                               && ItemsSettled(shown, clock.GetUtcNow(), watchedFinishWindow);

    public bool ShowsDue => ActionRows.Any(row => row.ShowsDue);
    public bool ShowsSaidAt => ActionRows.Any(row => row.ShowsSaidAt);

    public bool HasDecisions => Decisions.Count > 0;
    public bool HasOpenQuestions => OpenQuestions.Count > 0;
    public bool HasDecisionsOrQuestions => HasDecisions || HasOpenQuestions;
    public bool HasCast => Cast.Count > 0;
    public bool HasKeyPoints => KeyPoints.Count > 0;
    public bool HasSteps => Steps.Count > 0;

    /// <summary>Whether there is any transcript.</summary>
    public bool HasTranscript => Turns.Count > 0;

    /// <summary>The tab showing.</summary>
    public NoteTab Tab
    {
        get => tab;
        set
        {
            // Choosing the tab already showing does not count as picking one.
            if (!Set(ref tab, value, nameof(Tab)))
            {
                return;
            }
            tabPicked = true;
            Raise(nameof(IsNotesTab));
            Raise(nameof(IsTranscriptTab));
        }
    }

    /// <summary>Two-way for the toggle buttons; setting one false does nothing.</summary>
    public bool IsNotesTab
    {
        get => tab == NoteTab.Notes;
        // Setting false is ignored, since a toggle turning off is always paired with the other one
        // turning on.
        set { if (value) Tab = NoteTab.Notes; }
    }

    public bool IsTranscriptTab
    {
        get => tab == NoteTab.Transcript;
        set { if (value) Tab = NoteTab.Transcript; }
    }

    public string NotesTabLabel => "Notes";
    public string TranscriptTabLabel => "Transcript";

    /// <summary>Open action items on the Notes tab — composed, never pushed, because the count
    /// moves when an item is checked off.</summary>
    public string NotesTabDetail => OpenActionItems > 0 ? DetailsText.Notes.OpenItems(OpenActionItems) : "";
    public string TranscriptTabDetail => HasTranscript ? DetailsText.Notes.Turns(Turns.Count) : "";

    /// <summary>The text typed into the transcript search box. It filters the turns that are shown.</summary>
    public string TranscriptQuery
    {
        get => transcriptQuery;
        set
        {
            if (!Set(ref transcriptQuery, value, nameof(TranscriptQuery)))
            {
                return;
            }
            Raise(nameof(VisibleTurns));
            Raise(nameof(NoTurnMatches));
            Raise(nameof(NoTurnMatchesLine));
        }
    }

    /// <summary>The transcript turns that match <see cref="TranscriptQuery"/>, in order. A blank
    /// query shows them all.</summary>
    public IReadOnlyList<NoteTurn> VisibleTurns
    {
        get
        {
            var query = transcriptQuery.Trim();
            return query.Length == 0
                ? Turns
                : Turns.Where(turn => turn.Text.Contains(query, StringComparison.OrdinalIgnoreCase)
                    || turn.Name.Contains(query, StringComparison.OrdinalIgnoreCase)).ToList();
        }
    }

    /// <summary>Whether the query matches nothing — the empty state reads differently here than
    /// "this meeting has no transcript".</summary>
    public bool NoTurnMatches => HasTranscript && transcriptQuery.Trim().Length > 0 && VisibleTurns.Count == 0;
    public string NoTurnMatchesLine => DetailsText.Notes.NoResults(transcriptQuery.Trim());

    /// <summary>Whether the meeting is over and its action items are final enough to check off.</summary>
    public static bool ItemsSettled(NotetakeSessionDetail detail, DateTimeOffset now, bool watchedFinishWindow)
    {
        // An active meeting never counts as settled, whatever else is known.
        if (detail.Status == "active")
        {
            return false;
        }
        // A final summary means the items are final. A watched-out window means they are released
        // even without one.
        if (detail.FinalSummary is not null || watchedFinishWindow)
        {
            return true;
        }
        // No usable end time, so the meeting is assumed over rather than watched for good.
        return WireTimestamp.Parse(detail.EndedAt) is not { } ended
            || now - ended >= FinishWindow + ClockSkewAllowance;
    }

    /// <summary>Whether the notes screen is still waiting on the worker to finish the notes, so the
    /// action items cannot be checked off yet.</summary>
    public bool IsFinishing => finishing is not null && detail is { } shown && !CanCheckOff
        && (HasActionItems || (shown.Status == "active" && !HasSummary));

    /// <summary>What the screen is busy finishing.</summary>
    public string FinishingLine => HasActionItems
        ? "Finishing the notes. You can check off action items once they're final."
        : "Writing the summary and action items…";

    public override void Start()
    {
        // The stopped flag is cleared first, so a screen started again may write into the history
        // again.
        stopped = false;
        if (local is not null)
        {
            local.Changed += OnLocalChanged;
        }
        Forget(LoadAsync());
    }

    public override void Stop()
    {
        stopped = true;
        if (local is not null)
        {
            local.Changed -= OnLocalChanged;
        }
        // Stopping cancels any finishing watch.
        EndFinishing();
    }

    /// <summary>The kept notes changed. Read the note again rather than trust a copy taken before it.</summary>
    private void OnLocalChanged() => Forget(LoadAsync());

    /// <summary>Best effort and quiet — the note is still on the screen whatever Explorer does.</summary>
    private void ShowInFolder()
    {
        if (localMeeting?.MarkdownPath is { Length: > 0 } path)
        {
            showInFolder?.Invoke(path);
        }
    }

    /// <summary>What the Copy button carries — the same text as plain lines.</summary>
    public string CopyText()
    {
        if (detail is not { } shown)
        {
            return "";
        }
        return HasNotes ? NotesText(shown) : TranscriptText(shown);
    }

    /// <summary>The whole note in a format, or null while it is still loading.</summary>
    public MeetingExportFile? Export(MeetingExportFormat format) =>
        detail is null ? null : NotetakeExport.Local(detail, id, format, zone);

    /// <summary>Writes the export where the person chose to keep it. The format is read off the
    /// extension.</summary>
    public async Task SaveExportAsync(string path)
    {
        // Any extension other than .txt, in any letter case, is written as Markdown.
        var format = path.EndsWith(".txt", StringComparison.OrdinalIgnoreCase)
            ? MeetingExportFormat.Plain
            : MeetingExportFormat.Markdown;
        if (Export(format) is not { } file)
        {
            return;
        }
        // A failed write throws out of this method, and the error message is left unchanged.
        await File.WriteAllTextAsync(path, file.Content).ConfigureAwait(false);
        Post(() =>
        {
            // Only the export's own error is cleared; a failure message from another action stays.
            if (actionError == "Couldn't export the note. Try again.")
            {
                actionError = null;
                RaiseAll();
            }
        });
    }

    public void ExportFailed()
    {
        actionError = "Couldn't export the note. Try again.";
        RaiseAll();
    }

    /// <summary>Switches to the transcript and marks the turn being said at <paramref name="atMs"/>
    /// — the last turn that began at or before it. Raises <see cref="TurnShown"/> so the page
    /// brings that turn into view.</summary>
    public void ShowMoment(int atMs)
    {
        if (Turns.Count is 0)
        {
            return;
        }
        // When no turn has a start at or before the moment, the first turn is the one marked. For
        // example, turns starting at 0, 5000 and 12000 with atMs 7000 mark the turn at 5000.
        var index = 0;
        for (var i = 0; i < Turns.Count; i++)
        {
            if (Turns[i].StartMs is { } start && start <= atMs)
            {
                index = i;
            }
        }
        // Going through Tab counts as the person picking a tab, so the automatic transcript choice
        // no longer applies.
        Tab = NoteTab.Transcript;
        // The search is cleared so that the marked turn is among the visible ones.
        TranscriptQuery = "";
        Highlight(index);
        TurnShown?.Invoke(Turns[index]);
    }

    /// <summary>Marks one turn as the one being pointed at, and none other.</summary>
    private void Highlight(int? index)
    {
        highlightedTurn = index;
        // Turns are immutable records, so the whole list is rebuilt with the one flag set.
        Turns = Turns.Select((turn, i) => turn with { IsHighlighted = i == highlightedTurn }).ToList();
        Raise(nameof(Turns));
        Raise(nameof(VisibleTurns));
    }

    /// <summary>
    /// Marks an action item done or puts it back, and sends the change. The row is marked first,
    /// then filed — and taken back when the server did not keep it.
    /// </summary>
    public async Task ToggleActionItemAsync(NoteActionRow row)
    {
        // Items are checked off only on a server note whose items are settled. A local note, or
        // one still finishing, ignores the click.
        if (!CanCheckOff || detail is not { } shown)
        {
            return;
        }
        var done = !row.Done;
        var (previous, click) = checks.GetValueOrDefault(row.Id);
        // The last send still under way is awaited before this one goes out, so a late answer
        // lands before this one rather than after it; one already answered is not waited on.
        var send = previous is { IsCompleted: false } running ? running : Task.FromResult(row.Done);
        // The click number tells which of several quick clicks on one row is the latest. The first
        // click finds no entry, gives (null, 0), and so becomes click 1.
        var queued = click + 1;
        var sent = SendCheckAsync(send, row.Id, done);
        checks[row.Id] = (sent, queued);
        actionError = null;
        Show(WithStatus(shown, row.Id, done));
        var kept = await sent.ConfigureAwait(false);
        Post(() =>
        {
            // Nothing is undone when the server kept what was asked. Nothing is undone either when
            // a later click on the same row has superseded this one, because that click's own
            // answer decides.
            if (kept == done || checks.GetValueOrDefault(row.Id).Click != queued || detail is not { } current)
            {
                return;
            }
            // The row is put back to what the server last confirmed, applied to the note as it is
            // now, so other changes shown meanwhile stay.
            Fail(WithStatus(current, row.Id, kept), "Couldn't save that. Try again.");
        });
    }

    /// <summary>Waits for the send ahead of this one, then files it. Returns what the server now
    /// holds for the item.</summary>
    private async Task<bool> SendCheckAsync(Task<bool> previous, string itemId, bool done)
    {
        var saved = await previous.ConfigureAwait(false);
        try
        {
            await service!.SetActionItemAsync(id, itemId, done).ConfigureAwait(false);
            return done;
        }
        catch (Exception)
        {
            // On failure, what the server held after the previous send is reported, so a rollback
            // goes to the last confirmed state and not simply to the opposite value.
            return saved;
        }
    }

    private static NotetakeSessionDetail WithStatus(NotetakeSessionDetail detail, string itemId, bool done) =>
        detail with
        {
            ActionItems = detail.ActionItems
                .Select(item => item.Id == itemId ? item with { Status = done ? "done" : "open" } : item)
                .ToList(),
        };

    /// <summary>The label a speaker's turns go under, with the wearer shown as "You".</summary>
    public static string SpeakerName(NotetakeSessionDetail detail, int speaker) =>
        MeetingExport.SpeakerName(detail.ToMeetingDetail(""), speaker, new MeetingExportLabels { You = "You" });

    /// <summary>Every speaker, by number, each under the name they are shown by.</summary>
    public static IReadOnlyList<NoteSpeaker> SpeakersOf(NotetakeSessionDetail detail) =>
        detail.Segments.Select(s => s.Speaker).Distinct()
            .OrderBy(s => s)
            .Select(s => new NoteSpeaker(s, SpeakerName(detail, s))).ToList();

    /// <summary>
    /// The action items, each with its owner — the owner as written, else the name of the speaker
    /// it was given to — and its due date. The due and said-at columns show only when some item
    /// has one.
    /// </summary>
    public static IReadOnlyList<NoteActionRow> ActionRowsOf(NotetakeSessionDetail detail, bool canCheck = false)
    {
        var rows = detail.ActionItems.Select(item =>
        {
            var content = item.Content.Trim();
            var owner = item.Owner?.Trim() is { Length: > 0 } text
                ? text
                : item.Speaker is { } speaker ? SpeakerName(detail, speaker) : "";
            var due = DueOf(item);
            var savedAt = item.AtMs;
            var done = item.IsDone;
            // The item is identified by the link's key, else its title, else its provider. With no
            // link it is empty.
            var identity = item.ExternalLink is { } link ? link.Key ?? link.Title ?? link.Provider ?? "" : "";
            return new NoteActionRow(item.Id, content, owner, due, savedAt, done, identity, LinkOf(item.ExternalLink),
                CanCheck: canCheck, ShowsDue: true, ShowsSaidAt: true);
        }).ToList();
        var showsDue = rows.Any(row => row.Due.Length > 0);
        var showsSaidAt = rows.Any(row => row.HasSaidAt);
        // Columns are decided over all rows, then set on every row, so a column shows for all rows
        // or for none.
        return rows.Select(row => row with { ShowsDue = showsDue, ShowsSaidAt = showsSaidAt }).ToList();
    }

    /// <summary>
    /// The date an item falls due as a person would name it. A due date that does not parse
    /// falls back to the due text as written.
    /// </summary>
    public static string DueOf(NotetakeActionItem item)
    {
        // Only the exact four-digit-year pattern with two-digit month and day parses. Anything
        // else, including a missing due date, falls back to the due text as written.
        if (DateOnly.TryParseExact(item.DueDate, "yyyy-MM-dd", CultureInfo.InvariantCulture,
            DateTimeStyles.None, out var date))
        {
            return date.ToString("ddd, MMM d", English);
        }
        return item.Due?.Trim() ?? "";
    }

    /// <summary>
    /// The address behind a posted item, openable as written. Anything that is not an absolute
    /// web address is no link at all — the link opens in the browser.
    /// </summary>
    private static Uri? LinkOf(NotetakeExternalLink? link)
    {
        // Only absolute http and https addresses become links.
        return Uri.TryCreate(link?.Url, UriKind.Absolute, out var url)
            && (url.Scheme == Uri.UriSchemeHttps || url.Scheme == Uri.UriSchemeHttp)
            ? url
            : null;
    }

    /// <summary>
    /// Takes the note's kind, cast, key points and steps off the server's notes when they name a
    /// kind, else off the copy kept on this PC. Key points are shown for every kind but a meeting.
    /// </summary>
    private void ShowKind(NotetakeNotes? server, LocalNotesReading? kept)
    {
        var fromServer = server?.Kind is not null;
        // When the server names a kind, it decides. When the server has notes but names no kind,
        // the note is a Meeting and the kept copy is ignored. Only when the server has no notes at
        // all does the kept copy decide, and a Meeting is assumed when neither has a kind. A kind
        // the server names but that does not parse becomes the enum's default value.
        var kind = fromServer
            ? WireEnum<MeetingNotesKind>.Parse(server!.Kind).GetValueOrDefault()
            : server is null ? kept?.Kind ?? MeetingNotesKind.Meeting : MeetingNotesKind.Meeting;
        kindShown = kind;
        IReadOnlyList<MeetingCastMember> cast = fromServer ? server!.Cast ?? [] : kept?.Cast ?? [];
        Cast = cast.Where(member => member.Name.Trim().Length > 0)
            .Select(member => new NoteCastRow(member.Name.Trim(), member.Role?.Trim() ?? "")).ToList();
        if (kind != MeetingNotesKind.Meeting)
        {
            IReadOnlyList<string> points = fromServer ? server!.KeyPoints : kept?.KeyPoints ?? [];
            KeyPoints = points.Where(text => text.Trim().Length > 0)
                .Select(text => new NoteLine(text.Trim(), "", null)).ToList();
        }
        else
        {
            // A meeting never shows key points, even when the notes hold some.
            KeyPoints = new List<NoteLine>();
        }
        IReadOnlyList<string> steps = fromServer ? server!.Steps ?? [] : kept?.Steps ?? [];
        // Blank steps are dropped before numbering, so the numbers stay consecutive: steps "a",
        // "", "b" become 1 a and 2 b.
        Steps = steps.Where(text => text.Trim().Length > 0)
            .Select((text, i) => new NoteStep(i + 1, text.Trim())).ToList();
    }

    /// <summary>The server's lines, each with who said it and when, or — when the server has
    /// none — the lines kept on this PC as they are.</summary>
    private IReadOnlyList<NoteLine> LinesOf(IReadOnlyList<NotetakeNoteLine>? server, IReadOnlyList<string>? kept,
        NotetakeSessionDetail detail)
    {
        // An empty server list counts as none, so the kept lines are used. Those kept lines are
        // shown untrimmed, with no speaker or time.
        if (server is { Count: > 0 })
        {
            return server.Where(line => line.Content.Trim().Length > 0)
                .Select(line => new NoteLine(line.Content.Trim(),
                    line.Speaker is { } speaker ? SpeakerName(detail, speaker) : "", line.AtMs))
                .ToList();
        }
        return (kept ?? []).Select(text => new NoteLine(text, "", null)).ToList();
    }

    /// <summary>Opens the draft on the note's title.</summary>
    private void BeginRenameTitle()
    {
        editingSpeaker = null;
        editingTitle = true;
        actionError = null;
        Draft = detail?.Title ?? Title;
        RaiseAll();
    }

    /// <summary>Opens the draft on one speaker's name.</summary>
    private void BeginRenameSpeaker(int speaker)
    {
        if (detail is null)
        {
            return;
        }
        editingTitle = false;
        editingSpeaker = speaker;
        actionError = null;
        Draft = detail.Speakers.FirstOrDefault(s => s.SpeakerIndex == speaker)?.Name ?? "";
        RaiseAll();
    }

    private void EndEdit()
    {
        editingTitle = false;
        editingSpeaker = null;
        Draft = "";
        RaiseAll();
    }

    /// <summary>Saves whatever the draft is typed into. The screen is shown with the edit already
    /// applied so the page does not wait on the network to be told its own typing.</summary>
    private async Task SaveEditAsync()
    {
        var title = draft.Trim();
        if (detail is not { } before || title.Length is 0)
        {
            return;
        }
        // The edit's target is captured before EndEdit clears it.
        var subject = editingSpeaker;
        var renaming = editingTitle;
        EndEdit();
        if (renaming)
        {
            // The new title is shown at once. If saving fails, only the title is put back, on
            // whatever note is shown by then.
            Show(before with { Title = title });
            var saved = history is not null && await history.RenameAsync(id, title).ConfigureAwait(false);
            if (!saved)
            {
                Post(() => { if (detail is { } shown) Fail(shown with { Title = before.Title }, "Couldn't save the new name. Try again."); });
            }
            return;
        }
        if (subject is not { } index)
        {
            return;
        }
        // The speaker's earlier entries, or none, are kept so that a failed save restores exactly
        // them.
        var was = before.Speakers.Where(s => s.SpeakerIndex == index).ToList();
        Show(before with { Speakers = WithSpeaker(before, index, [new NotetakeSpeaker { SpeakerIndex = index, Name = title }]) });
        try
        {
            if (service is null)
            {
                return;
            }
            await service.RenameSpeakerAsync(id, index, title).ConfigureAwait(false);
        }
        catch (Exception exception) when (exception is not OperationCanceledException)
        {
            Post(() => { if (detail is { } shown) Fail(shown with { Speakers = WithSpeaker(shown, index, was) }, "Couldn't save the new name. Try again."); });
        }
    }

    private static List<NotetakeSpeaker> WithSpeaker(NotetakeSessionDetail detail, int index,
        IEnumerable<NotetakeSpeaker> named) =>
        detail.Speakers.Where(s => s.SpeakerIndex != index).Concat(named).ToList();

    private void BackToCortex()
    {
        if (!CanGoBackToCortex)
        {
            return;
        }
        resume!.Resume?.Invoke(id);
        // The offer is read again after resuming, and the copy buttons that depend on it follow.
        Raise(nameof(CanGoBackToCortex));
        Raise(nameof(CopyIsPrimary));
        Raise(nameof(ShowsPrimaryCopy));
        Raise(nameof(ShowsOutlineCopy));
        BackToCortexCommand.RaiseCanExecuteChanged();
    }

    private async Task DeleteAsync()
    {
        if (history is null)
        {
            return;
        }
        await history.DeleteAsync(id).ConfigureAwait(false);
        // Navigation happens only after the delete returns. A delete that throws leaves the screen
        // open.
        Post(() => navigator.Open(new NavTarget("notes", null)));
    }

    private void Show(NotetakeSessionDetail next)
    {
        detail = next;
        // The highlight is kept by position. If a new read regroups the turns, the mark stays on
        // the same index.
        Turns = GroupTurns(next).Select((turn, i) => turn with { IsHighlighted = i == highlightedTurn }).ToList();
        Speakers = SpeakersOf(next);
        // CanCheckOff is read after detail was assigned above, so the rows take their check state
        // from the note being shown and not from the one before it.
        ActionRows = ActionRowsOf(next, CanCheckOff);
        Decisions = LinesOf(next.Notes?.Decisions, localMeeting?.Notes?.Decisions, next);
        OpenQuestions = LinesOf(next.Notes?.OpenQuestions, localMeeting?.Notes?.OpenQuestions, next);
        // HasNotes depends on the cast, key points and steps that ShowKind sets, so the tab choice
        // below must come after it.
        ShowKind(next.Notes, localMeeting?.Notes);
        // A finished meeting with nothing but a transcript opens on the transcript — but never over
        // a notice about the notes, and only until the person has picked a tab of their own.
        if (!tabPicked && HasTranscript && !HasNotes && !HasLocalNotice && next.Status != "active")
        {
            // The field is set and not Tab, so this choice does not count as the person picking a
            // tab, and tabPicked stays false.
            tab = NoteTab.Transcript;
        }
        RaiseAll();
    }

    /// <summary>
    /// Shows the note as it was again, with the reason the change did not hold.
    /// </summary>
    private void Fail(NotetakeSessionDetail before, string message)
    {
        Show(before);
        // Show has already raised everything before the message is set, so everything is raised
        // again for the message to appear.
        actionError = message;
        RaiseAll();
    }

    /// <summary>
    /// Consecutive segments of one speaker joined into a single turn, so the transcript reads as
    /// conversation rather than one line per utterance. A turn starts at its first utterance's
    /// <see cref="NotetakeSegment.StartMs"/>.
    /// </summary>
    public static IReadOnlyList<NoteTurn> GroupTurns(NotetakeSessionDetail detail)
    {
        var turns = new List<NoteTurn>();
        // Segments are joined in Seq order, not in the order they arrived.
        foreach (var segment in detail.Segments.OrderBy(s => s.Seq))
        {
            if (turns.Count > 0 && turns[^1].Speaker == segment.Speaker)
            {
                var last = turns[^1];
                // A joined turn keeps the first start any of its segments has.
                turns[^1] = last with { Text = $"{last.Text} {segment.Content}", StartMs = last.StartMs ?? segment.StartMs };
            }
            else
            {
                turns.Add(new NoteTurn(segment.Speaker, SpeakerName(detail, segment.Speaker), segment.Content, segment.StartMs));
            }
        }
        return turns;
    }

    /// <summary>The notes as plain lines — what the Copy button carries. Fields the note did not
    /// produce are left out rather than printed empty.</summary>
    private string NotesText(NotetakeSessionDetail detail)
    {
        var text = new System.Text.StringBuilder();
        if (detail.Summary.Length > 0)
        {
            text.Append("Summary").Append('\n').Append(detail.Summary).Append("\n\n");
        }
        Bullets(text, "Cast", Cast.Select(member => member.HasRole
            ? $"{member.Name}, {member.Role}" : member.Name));
        Bullets(text, "Key points", KeyPoints.Select(line => line.Text));
        if (Steps.Count > 0)
        {
            text.Append("Steps").Append('\n')
                .Append(string.Join("\n", Steps.Select(step => $"{step.Marker} {step.Text}")))
                .Append("\n\n");
        }
        // Every action item is copied, done or open, in the server's order and with its text
        // trimmed.
        Bullets(text, "Action items", detail.ActionItems.Select(item => item.Content.Trim()));
        Bullets(text, "Decisions", Decisions.Select(line => line.Text));
        Bullets(text, "Open questions", OpenQuestions.Select(line => line.Text));
        // The trim drops the blank lines left after the last section.
        return text.ToString().Trim();
    }

    /// <summary>One heading with its lines as bullets; nothing when there are no lines.</summary>
    private static void Bullets(System.Text.StringBuilder text, string header, IEnumerable<string> lines)
    {
        var items = lines.ToList();
        if (items.Count is 0)
        {
            return;
        }
        text.Append(header).Append('\n')
            .Append(string.Join("\n", items.Select(line => $"• {line}")))
            .Append("\n\n");
    }

    /// <summary>The transcript as "Speaker: text" lines — the fallback when there are no notes.</summary>
    private static string TranscriptText(NotetakeSessionDetail detail) =>
        string.Join("\n", detail.Segments.OrderBy(s => s.Seq)
            .Select(s => $"{SpeakerName(detail, s.Speaker)}: {s.Content}"));

    /// <summary>
    /// Watches the note while the meeting is still finishing, reading it again often enough that
    /// the transcript is visibly filling in. Stops once the action items are settled, or after a
    /// bounded number of attempts.
    /// </summary>
    private async Task FinishAsync(NotetakeSessionDetail loaded)
    {
        var cts = new CancellationTokenSource();
        finishing = cts;
        RaiseAll();
        var latest = loaded;
        var polls = 0;
        try
        {
            while (!cts.IsCancellationRequested && polls < FinishPollAttempts)
            {
                // The first re-read comes one interval, 2 s, after the load, not at once.
                await delay(FinishPollInterval, cts.Token).ConfigureAwait(false);
                // On the last look, a meeting that has ended is taken as past its finishing window,
                // so the check is handed back to the person rather than held for good.
                if (++polls == FinishPollAttempts && latest.Status != "active")
                {
                    // FinishWindow is 120 s + 30 s = 150 s, and the poll interval is 2 s, so the
                    // 75th look (150 / 2) releases the check. It is set through Post, like the
                    // other fields that CanCheckOff reads.
                    Post(() => watchedFinishWindow = true);
                }
                NotetakeSessionDetail fetched;
                try
                {
                    if (service is null)
                    {
                        return;
                    }
                    fetched = await service.FetchSessionAsync(id, cts.Token).ConfigureAwait(false);
                }
                catch (Exception) when (!cts.IsCancellationRequested)
                {
                    // A failed fetch still used up a poll, since the count was raised above. A
                    // server that keeps failing therefore ends the watch after 75 tries instead of
                    // holding it open. Once cancellation has been asked for, the exception is not
                    // swallowed here.
                    continue;
                }
                if (cts.IsCancellationRequested)
                {
                    return;
                }
                // This is read before latest is replaced. It is true only on a change from ended
                // back to active, and that change gives the finishing window back.
                var reopened = fetched.Status == "active" && latest.Status != "active";
                // Whenever the meeting goes active or stops being active, the count starts over.
                // So the whole watch can run longer than FinishWindow when the status flips, but
                // each stretch with one status is capped at FinishPollAttempts.
                if ((fetched.Status == "active") != (latest.Status == "active"))
                {
                    // A change of status restarts the count.
                    polls = 0;
                }
                // The screen is rebuilt only when one of the fingerprinted facts moved, so an
                // unchanged poll redraws nothing.
                var changed = Fingerprint(fetched) != Fingerprint(latest);
                latest = fetched;
                if (changed)
                {
                    Post(() =>
                    {
                        // Back on the air: the finishing window is no longer used up.
                        if (reopened)
                        {
                            watchedFinishWindow = false;
                        }
                        // A watch that outlives the screen still redraws, but it no longer writes
                        // into the history.
                        if (!stopped)
                        {
                            history?.Reflect(id, fetched);
                        }
                        Show(fetched);
                    });
                }
                // The count is passed directly rather than the flag, because the flag set a few
                // lines up goes through Post and may not be applied yet. After a status change has
                // reset the count, this stays false until the count reaches the limit again.
                if (ItemsSettled(fetched, clock.GetUtcNow(), polls >= FinishPollAttempts))
                {
                    return;
                }
            }
        }
        catch (OperationCanceledException)
        {
        }
        finally
        {
            // Only this watch's own source is ended. If a newer watch has replaced it in
            // finishing, the older one's cleanup leaves the newer one running.
            Post(() => { if (finishing == cts) EndFinishing(); });
        }
    }

    /// <summary>
    /// The facts that can change on a note that is still finishing: its status, end, title and two
    /// summaries, each action item's status, and the count and last number of the transcript lines.
    /// </summary>
    private static (string Status, string EndedAt, string Title, string RollingSummary, string? FinalSummary,
        string ActionItems, int Segments, int LastSeq) Fingerprint(NotetakeSessionDetail detail) =>
        (detail.Status, detail.EndedAt, detail.Title, detail.RollingSummary, detail.FinalSummary,
            string.Join('\n', detail.ActionItems.Select(item => $"{item.Id} {item.Status}")),
            detail.Segments.Count,
            detail.Segments.Count is 0 ? 0 : detail.Segments.Max(segment => segment.Seq));

    private void EndFinishing()
    {
        var cts = finishing;
        if (cts is null)
        {
            return;
        }
        // The field is cleared before Cancel, so IsFinishing is already false when the rows are
        // rebuilt below. FinishAsync's cleanup then finds a different source, or none, and does
        // nothing.
        finishing = null;
        cts.Cancel();
        cts.Dispose();
        // The rows are drawn again so whether they can be checked off follows.
        if (detail is { } shown)
        {
            Show(shown);
        }
        else
        {
            RaiseAll();
        }
    }

    private async Task LoadAsync()
    {
        Post(() =>
        {
            loading = true;
            failed = false;
            RaiseAll();
        });
        if (local is not null)
        {
            // The owner is compared on each load, so a change of signed-in person hides a note
            // kept by someone else. A note with no owner check configured is shown to anyone.
            var kept = local.Load(LocalMeetingNote.MeetingId(id));
            // A note another signed-in person on this PC kept is not theirs to show. Read each time
            // the note is opened, so a change of account cannot keep someone else's note on screen.
            if (kept is not null && localOwner is not null && kept.OwnerId != localOwner())
            {
                kept = null;
            }
            Post(() =>
            {
                loading = false;
                localMeeting = kept;
                // A missing note, or one kept by someone else, reads as a failed load.
                failed = kept is null;
                if (kept is null)
                {
                    RaiseAll();
                    return;
                }
                Show(LocalMeetingNote.Detail(kept));
            });
            return;
        }
        try
        {
            var fetched = await service!.FetchSessionAsync(id).ConfigureAwait(false);
            Post(() =>
            {
                loading = false;
                // A load that finishes after the screen was stopped still draws the note but does
                // not write it into the history.
                if (!stopped)
                {
                    history?.Reflect(id, fetched);
                }
                Show(fetched);
                // A watch is started only when none is running, so a retry or a change to the kept
                // copy while finishing does not start a second loop.
                if (!stopped && !ItemsSettled(fetched, clock.GetUtcNow(), watchedFinishWindow) && finishing is null)
                {
                    Forget(FinishAsync(fetched));
                }
            });
        }
        catch (Exception)
        {
            Post(() =>
            {
                failed = true;
                loading = false;
                RaiseAll();
            });
        }
    }
}

/// <summary>Both tabs the note can show.</summary>
public enum NoteTab
{
    Notes,
    Transcript
}
