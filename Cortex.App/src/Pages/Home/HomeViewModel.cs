using Cortex.App.DemoMode;
using Cortex.App.Pages.Personalize;
using Cortex.App.Pages.Recent;
using Cortex.App.Settings;
using Cortex.App.Shared;
using Cortex.Core.Features.Briefing;
using Cortex.Core.Features.CallHistory;
using Cortex.Core.Features.CallHistory.Slices;
using Cortex.Core.Features.Notetake;
using Cortex.Core.Features.Privacy;
using Cortex.Core.Features.Profile;
using Cortex.Core.Features.Today;
using Cortex.Core.Sessions.Notetake;

namespace Cortex.App.Pages.Home;

/// <summary>
/// Home: its top-of-page slot (the Today card or the nudge to connect accounts), the latest
/// briefing, and the suggested prompts. Re-decides whenever the briefings change, the day is
/// shown, or <see cref="Refresh"/> is called.
/// </summary>
public sealed class HomeViewModel : ObservableObject
{
    private readonly BriefingStore briefings;
    private readonly ImproveNudges nudges;
    private readonly Func<bool> hasAccount;
    private readonly Func<bool> isGuest;
    private readonly Func<bool> briefingOn;
    private readonly TimeProvider clock;
    private readonly TimeZoneInfo zone;
    private TodayResponse? day;
    private HomeHeroSlot heroSlot;
    private Briefing? latestBriefing;
    private IReadOnlyList<SuggestionRow> suggestionPool = [];
    private StudioHeroViewModel? studio;
    private OfflineNudgeViewModel? offlineNudge;
    private LocalMeetingUploadPromptViewModel? meetingUploadPrompt;
    private StudioHomeSectionsViewModel? studioSections;
    private DemoFrontViewModel? demo;
    private DemoSettingsViewModel? demoSettings;
    private bool isPoolOpen;
    private bool isConfirmingDelete;
    private CallRow? pendingDelete;
    private readonly Func<CallRow, string?>? transcript;
    private readonly CallHistoryStore? calls;
    private readonly LocalMeetingStore? meetings;
    private readonly NotetakeHistoryStore? notes;
    private readonly ProfileStore? profile;
    private readonly Action<string>? openNote;
    private readonly Func<string?> owner;

    /// <param name="suggest">Runs a picked suggestion.</param>
    /// <param name="openNeedsYou">What the Today card's Needs-you action opens.</param>
    /// <param name="briefingOn">Whether the briefing feature is on for this user.</param>
    /// <param name="marshal">Runs a continuation on the UI thread; the briefing store may report off it.</param>
    /// <param name="connectApps">What the nudge to connect accounts opens.</param>
    /// <param name="openBriefing">What the Today card's briefing opens.</param>
    /// <param name="startCall">What Start a conversation starts.</param>
    /// <param name="recordMeeting">What Record meeting starts; the button shows only with one.</param>
    /// <param name="openCall">Opens a recent call.</param>
    /// <param name="deleteCall">Deletes a recent call, once the user has confirmed.</param>
    /// <param name="transcript">A recent call's transcript as text, for Copy Transcript.</param>
    /// <param name="openList">Opens a list.</param>
    /// <param name="openImprove">Runs an Improve card.</param>
    /// <param name="calls">The call history Recent shows; its transcripts are what Copy Transcript copies.</param>
    /// <param name="meetings">The meetings kept on this PC, which Notes shows.</param>
    /// <param name="openNote">Opens a note by its id.</param>
    /// <param name="seeAll">Opens the page of a section, by its key in <see cref="HomeSections"/> (Recent's; no page holds the others).</param>
    /// <param name="createAccount">What the guest banner's invitation to create an account opens.</param>
    /// <param name="owner">Who is signed in (null while no one is): Notes shows the kept meetings that are theirs.</param>
    /// <param name="notes">The notes service's sessions, which Notes shows beside the kept meetings.</param>
    /// <param name="profile">The account's profile, whose texting state decides the Improve cards.</param>
    public HomeViewModel(
        BriefingStore briefings,
        IUserSettings settings,
        Func<bool> hasAccount,
        Func<bool> isGuest,
        Action<SuggestionRow> suggest,
        Action openNeedsYou,
        Func<bool> briefingOn,
        TimeProvider? clock = null,
        TimeZoneInfo? zone = null,
        Action<Action>? marshal = null,
        Action? connectApps = null,
        Action? openBriefing = null,
        Action? startCall = null,
        Action? recordMeeting = null,
        Action<CallRow>? openCall = null,
        Action<CallRow>? deleteCall = null,
        Func<CallRow, string?>? transcript = null,
        Action<ListRow>? openList = null,
        Action<ImproveCard>? openImprove = null,
        CallHistoryStore? calls = null,
        LocalMeetingStore? meetings = null,
        Action<string>? openNote = null,
        Action<string>? seeAll = null,
        Action? createAccount = null,
        Func<string?>? owner = null,
        NotetakeHistoryStore? notes = null,
        ProfileStore? profile = null)
    {
        this.briefings = briefings;
        nudges = new ImproveNudges(settings);
        this.hasAccount = hasAccount;
        this.isGuest = isGuest;
        this.briefingOn = briefingOn;
        this.clock = clock ?? TimeProvider.System;
        this.zone = zone ?? this.clock.LocalTimeZone;
        this.transcript = transcript ?? (calls is null ? null : row => TranscriptOf(calls, row));
        this.calls = calls;
        this.meetings = meetings;
        this.notes = notes;
        this.profile = profile;
        this.openNote = openNote;
        this.owner = owner ?? (() => null);
        Today = new TodayCardViewModel(openNeedsYou, () => _ = briefings.FetchLatestAsync());
        // No part of the program holds suggested prompts or lists, so these stay hidden while empty, as Improve does without a card.
        Suggestions = new HomeSectionViewModel<SuggestionRow>(null, null, hideWhenEmpty: true);
        Recent = new HomeSectionViewModel<CallRow>(null, () => seeAll?.Invoke(HomeSections.Recent));
        Improve = new HomeSectionViewModel<ImproveCard>(null, null, hideWhenEmpty: true);
        // No page holds all the lists or all the notes, so those two sections offer no See all.
        Lists = new HomeSectionViewModel<ListRow>(null, null, hideWhenEmpty: true);
        Notes = new HomeSectionViewModel<NoteRow>(null, null);
        Recent.PropertyChanged += (_, e) =>
        {
            if (e.PropertyName == nameof(Recent.IsEmpty)) Raise(nameof(ShowsEmptyState));
        };
        StartCallCommand = new RelayCommand(() => startCall?.Invoke(), () => startCall is not null);
        RecordMeetingCommand = new RelayCommand(() => recordMeeting?.Invoke(), () => recordMeeting is not null);
        ShowsRecordMeeting = recordMeeting is not null;
        PickFromPoolCommand = new RelayCommand<SuggestionRow>(row =>
        {
            IsPoolOpen = false;
            if (row is not null) suggest(row);
        });
        ClosePoolCommand = new RelayCommand(() => IsPoolOpen = false);
        OpenCallCommand = new RelayCommand<CallRow>(row =>
        {
            if (row is not null) openCall?.Invoke(row);
        });
        // Delete asks first: the row waits in pendingDelete until Confirm or Cancel.
        DeleteCallCommand = new RelayCommand<CallRow>(row =>
        {
            if (row is null) return;
            pendingDelete = row;
            IsConfirmingDelete = true;
        });
        ConfirmDeleteCommand = new RelayCommand(() =>
        {
            if (pendingDelete is { } row)
            {
                // The row goes before the delete is sent, so the history's change that the delete raises finds it gone.
                Recent.Remove(row);
                deleteCall?.Invoke(row);
            }
            pendingDelete = null;
            IsConfirmingDelete = false;
        });
        CancelDeleteCommand = new RelayCommand(() =>
        {
            pendingDelete = null;
            IsConfirmingDelete = false;
        });
        OpenListCommand = new RelayCommand<ListRow>(row =>
        {
            if (row is not null) openList?.Invoke(row);
        });
        OpenNoteCommand = new RelayCommand<NoteRow>(row => row?.Open.Execute(null));
        OpenImproveCommand = new RelayCommand<ImproveCard>(card =>
        {
            if (card is not null) openImprove?.Invoke(card);
        });
        // A dismissal is remembered in the settings, so the card stays away on later launches too.
        DismissImproveCommand = new RelayCommand<ImproveCard>(card =>
        {
            if (card is null) return;
            nudges.Dismiss(card.Kind);
            Improve.Remove(card);
        });
        SuggestCommand = new RelayCommand<SuggestionRow>(row =>
        {
            if (row is not null) suggest(row);
        });
        ConnectAppsCommand = new RelayCommand(() => connectApps?.Invoke(), () => connectApps is not null);
        CreateAccountCommand = new RelayCommand(() => createAccount?.Invoke(), () => createAccount is not null);
        OpenBriefingCommand = new RelayCommand(() => openBriefing?.Invoke(), () => openBriefing is not null);
        // Not now is remembered, so the nudge stays away on later launches too; the page re-decides on the change.
        DismissConnectNudgeCommand = new RelayCommand(nudges.DismissConnectNudge);
        var onUi = marshal ?? (action => action());
        briefings.Changed += _ => onUi(Refresh);
        nudges.Changed += Refresh;
        if (calls is not null) calls.Changed += () => onUi(ShowRows);
        if (meetings is not null) meetings.Changed += () => onUi(ShowRows);
        if (notes is not null) notes.Changed += () => onUi(ShowRows);
        if (profile is not null) profile.Changed += () => onUi(ShowImprove);
        Refresh();
        ShowRows();
    }

    public TodayCardViewModel Today { get; }

    /// <summary>The Studio hero the page leads with when the Studio window is on; null otherwise.</summary>
    public StudioHeroViewModel? Studio
    {
        get => studio;
        set => Set(ref studio, value);
    }

    /// <summary>The nudge to work offline, when this run offers one.</summary>
    public OfflineNudgeViewModel? OfflineNudge
    {
        get => offlineNudge;
        set => Set(ref offlineNudge, value);
    }

    /// <summary>The prompt to upload meetings recorded offline, when this run asks.</summary>
    public LocalMeetingUploadPromptViewModel? MeetingUploadPrompt
    {
        get => meetingUploadPrompt;
        set => Set(ref meetingUploadPrompt, value);
    }

    /// <summary>Studio's home sections (what needs you, prompts to try); null outside Studio.</summary>
    public StudioHomeSectionsViewModel? StudioSections
    {
        get => studioSections;
        set => Set(ref studioSections, value);
    }

    /// <summary>The demo's face, while a demo can play on this page; null otherwise.</summary>
    public DemoFrontViewModel? Demo
    {
        get => demo;
        set => Set(ref demo, value);
    }

    /// <summary>The demo's settings face; null without a demo.</summary>
    public DemoSettingsViewModel? DemoSettings
    {
        get => demoSettings;
        set => Set(ref demoSettings, value);
    }

    /// <summary>The guest's invitation to create an account.</summary>
    public bool ShowsGuestBanner => isGuest();

    public RelayCommand CreateAccountCommand { get; }

    /// <summary>No recent conversation yet: the page invites the first one.</summary>
    public bool ShowsEmptyState => Recent.IsEmpty;

    public bool ShowsRecordMeeting { get; }

    public RelayCommand StartCallCommand { get; }

    public RelayCommand RecordMeetingCommand { get; }

    /// <summary>Recent calls.</summary>
    public HomeSectionViewModel<CallRow> Recent { get; }

    /// <summary>Things the user can do to get more out of the assistant.</summary>
    public HomeSectionViewModel<ImproveCard> Improve { get; }

    public HomeSectionViewModel<ListRow> Lists { get; }

    public HomeSectionViewModel<NoteRow> Notes { get; }

    public RelayCommand<CallRow> OpenCallCommand { get; }

    public RelayCommand<CallRow> DeleteCallCommand { get; }

    /// <summary>A delete waits for the user's yes.</summary>
    public bool IsConfirmingDelete
    {
        get => isConfirmingDelete;
        private set => Set(ref isConfirmingDelete, value);
    }

    public RelayCommand ConfirmDeleteCommand { get; }

    public RelayCommand CancelDeleteCommand { get; }

    /// <summary>The transcript of a recent call as text; empty when there is none to copy.</summary>
    public string CopyTranscript(CallRow row) => transcript?.Invoke(row) ?? string.Empty;

    public RelayCommand<ListRow> OpenListCommand { get; }

    public RelayCommand<NoteRow> OpenNoteCommand { get; }

    public RelayCommand<ImproveCard> OpenImproveCommand { get; }

    public RelayCommand<ImproveCard> DismissImproveCommand { get; }

    /// <summary>A needs-you card's Review: the card's own way forward (reconnect, add a phone number).</summary>
    public RelayCommand<StudioNeedsYouCard> ReviewPendingCommand { get; } = new(card => card?.Command.Execute(null));

    /// <summary>The user signs out: the cards and nudges they dismissed are offered again to whoever signs in next.</summary>
    public void SignOut() => nudges.ClearForLogout();

    /// <summary>The Daily briefing was turned on: the Improve card no longer offers it.</summary>
    public void CompleteBriefing() => nudges.CompleteBriefing();

    /// <summary>The pinned suggestions.</summary>
    public HomeSectionViewModel<SuggestionRow> Suggestions { get; }

    /// <summary>Every other suggestion the user can pick from.</summary>
    public IReadOnlyList<SuggestionRow> SuggestionPool
    {
        get => suggestionPool;
        private set => Set(ref suggestionPool, value);
    }

    public RelayCommand<SuggestionRow> SuggestCommand { get; }

    /// <summary>Whether the pool of suggestions is open.</summary>
    public bool IsPoolOpen
    {
        get => isPoolOpen;
        private set => Set(ref isPoolOpen, value);
    }

    /// <summary>Runs a suggestion picked from the pool, and closes the pool.</summary>
    public RelayCommand<SuggestionRow> PickFromPoolCommand { get; }

    public RelayCommand ClosePoolCommand { get; }

    public HomeHeroSlot HeroSlot
    {
        get => heroSlot;
        private set
        {
            if (!Set(ref heroSlot, value)) return;
            Raise(nameof(ShowsToday));
            Raise(nameof(ShowsConnectNudge));
        }
    }

    public bool ShowsToday => heroSlot == HomeHeroSlot.Today;

    public bool ShowsConnectNudge => heroSlot == HomeHeroSlot.ConnectNudge;

    public RelayCommand ConnectAppsCommand { get; }

    public RelayCommand DismissConnectNudgeCommand { get; }

    public RelayCommand OpenBriefingCommand { get; }

    /// <summary>The latest briefing the store holds, fresh or not.</summary>
    public Briefing? LatestBriefing
    {
        get => latestBriefing;
        private set => Set(ref latestBriefing, value);
    }

    /// <summary>Shows this day on the Today card in place of none; null takes it away again.</summary>
    public void ShowFixedToday(TodayResponse? fixedDay)
    {
        day = fixedDay;
        Refresh();
    }

    /// <summary>Shows the pinned suggestions and the pool.</summary>
    public void ShowSuggestions(IReadOnlyList<SuggestionRow> pinned, IReadOnlyList<SuggestionRow> pool)
    {
        Suggestions.Show(pinned);
        SuggestionPool = pool;
    }

    /// <summary>The page is showing: re-decides it, and fetches the recent calls, the notes' sessions, the profile
    /// while it is unread and, while it is on, the briefing again.</summary>
    public void Start()
    {
        Refresh();
        ShowRows();
        if (calls is not null) _ = FetchQuietlyAsync(calls.FetchFromServerAsync);
        if (notes is not null) _ = FetchQuietlyAsync(notes.LoadRecentAsync);
        if (profile is { Profile: null } && hasAccount()) _ = profile.LoadAsync();
        if (briefingOn()) _ = FetchQuietlyAsync(briefings.FetchLatestAsync);
    }

    /// <summary>The page is gone: nothing runs for it between <see cref="Start"/> and here, so nothing stops.</summary>
    public void Stop()
    {
    }

    /// <summary>A minute has passed: the day may have turned, and the rows' times with it.</summary>
    public void Tick()
    {
        Refresh();
        ShowRows();
    }

    /// <summary>Shows the newest calls with a transcript and the newest meetings, the notes service's and those kept for
    /// whoever is signed in, as many as each section holds.</summary>
    private void ShowRows()
    {
        var now = clock.GetUtcNow();
        // Recent's own row for each call; the page draws a failed call's glyph in the Danger tone.
        if (calls is not null)
            Recent.Show([.. calls.Records.Where(call => call.Entries.Count > 0).Take(HomeSections.CallCap)
                .Select(call => RecentFeed.CallRow(call, now, zone)).Select(row => new CallRow(row.Id, row.Title, row.Trailing ?? "",
                    row.Subtitle ?? "", row.Glyph, row.GlyphTone == Tone.Destructive ? Tone.Danger : row.GlyphTone))]);
        if (meetings is not null || notes is not null)
            Notes.Show([.. RecentFeed.MeetingsOf(notes?.Recent ?? [], meetings?.All() ?? [], owner())
                .OrderByDescending(meeting => meeting.StartedAt).Take(HomeSections.NoteCap).Select(meeting => new NoteRow(
                meeting.Id, meeting.Title, RelativeTime.CallAge(meeting.StartedAt, now, zone), "\uE70B",
                // A row shown already keeps its command, so the same rows compare equal and stay as they are.
                Notes.Rows.FirstOrDefault(row => row.Id == meeting.Id)?.Open ?? new RelayCommand(() => openNote?.Invoke(meeting.Id))))]);
    }

    /// <summary>The Improve cards <see cref="ImproveNudges"/> decides from the profile's texting state and the account.</summary>
    private void ShowImprove()
    {
        var sms = profile?.Sms;
        Improve.Show([.. nudges.Inputs(sms?.SmsReplyNumber, hasAccount(), sms?.PhoneVerified).Cards
            .Take(HomeSections.ImproveCap).Select(kind => ImproveCardOf(kind, sms?.SmsReplyNumber ?? ""))]);
    }

    /// <summary>A card's words, those of the pages it opens: verifying the phone, the assistant's number to text, the
    /// Daily briefing (which the connect reminder shares).</summary>
    private static ImproveCard ImproveCardOf(ImproveCardKind kind, string number) => kind switch
    {
        ImproveCardKind.VerifyPhone => new(kind, "Verify phone number", PersonalizeText.AnswerTextsUnverifiedHint, "\uE717", true),
        ImproveCardKind.AddContact => new(kind, PersonalizeText.SmsTextNumber(number), PersonalizeText.AnswerTextsHint, "\uE8BD", true),
        _ => new(kind, PersonalizeText.BriefingAlerts, "", "\uE706", true),
    };

    /// <summary>A failed fetch leaves the store as it was; the Recent page reports it.</summary>
    private static async Task FetchQuietlyAsync(Func<Task> fetch)
    {
        try
        {
            await fetch().ConfigureAwait(false);
        }
        catch (Exception error) when (error is HttpRequestException or System.Text.Json.JsonException or TaskCanceledException)
        {
        }
    }

    /// <summary>A call's transcript, one "speaker: text" line an entry, as the call history holds it.</summary>
    private static string? TranscriptOf(CallHistoryStore calls, CallRow row)
        => calls.Records.FirstOrDefault(call => call.Id.ToString() == row.Id) is { } call
            ? string.Join("\n", CallDetailViewModel.LinesOf(call))
            : null;

    /// <summary>The main window came forward: the page is re-decided, as the day may have turned while it was away.</summary>
    public void WindowActivated() => Refresh();

    /// <summary>Re-decides the briefing, the Today card, the slot and the Improve cards from the stores, the account and the clock.</summary>
    public void Refresh()
    {
        var state = briefings.State;
        var latest = state.Latest;
        var local = TimeZoneInfo.ConvertTime(clock.GetUtcNow(), zone).DateTime;
        var today = DateOnly.FromDateTime(local);
        var failed = latest?.Status == BriefingStatus.Error;
        var shown = HomeHero.Briefing(briefingOn(), latest, today, failed);
        LatestBriefing = latest;
        Today.Show(day, shown);
        Today.ShowDate(local);
        Today.ShowStatus(failed && briefingOn() ? TodayText.BriefingFailed : "");
        Raise(nameof(ShowsGuestBanner));
        HeroSlot = HomeHero.Slot(hasAccount(), isGuest(), day, shown is not null, nudges.ConnectNudgeDismissed);
        ShowImprove();
    }
}
