using Cortex.App.Shared;
using Cortex.Core.Features.Approvals;
using Cortex.Core.Features.Briefing;
using Cortex.Core.Features.CallHistory;
using Cortex.Core.Features.Notetake;
using Cortex.Core.Features.ResearchJobs;
using Cortex.Core.Features.Schedules;
using Cortex.Core.Sessions.Notetake;
using System.Collections.ObjectModel;

namespace Cortex.App.Pages.Recent;

/// <summary>
/// The shared Recent presentation layer. It observes its stores, rebuilds a
/// mobile-shaped activity model, and owns row/navigation intent. The active
/// navigation stack stays in the platform shells.
/// </summary>
public sealed class RecentViewModel : ObservableObject, IDisposable
{
    /// <summary>Job type used by the "Get my local news briefing" primary action.</summary>
    public const string LocalNewsJobType = "local_news_brief";

    /// <summary>How often the model re-evaluates times formatted relatively.</summary>
    public static readonly TimeSpan TickInterval = TimeSpan.FromSeconds(60);

    /// <summary>How long the start toast stays up before clearing itself.</summary>
    public static readonly TimeSpan ToastDuration = TimeSpan.FromSeconds(4);

    /// <summary>How long after the last keystroke before a search runs.</summary>
    public static readonly TimeSpan SearchDebounce = TimeSpan.FromMilliseconds(300);

    private readonly ResearchJobsStore jobs;
    private readonly ApprovalStore approvals;
    private readonly CallHistoryStore calls;
    private readonly BriefingStore briefings;
    private readonly SchedulesStore? schedules;
    private readonly NotetakeHistoryStore? notes;
    private readonly LocalMeetingStore? localMeetings;
    private IReadOnlyList<LocalMeeting> kept;
    private readonly Func<string> owner;
    private readonly INavigator navigator;
    private readonly TimeProvider clock;
    private readonly TimeZoneInfo? zone;
    private readonly Action<Action> marshal;
    private readonly Action<Action> defer;
    private readonly ITimer tick;
    private readonly Action<ResearchJobsState> onJobs;
    private readonly Action<ApprovalState> onApprovals;
    private readonly Action<BriefingState> onBriefings;
    private readonly Action onCalls;
    private readonly Action onNotes;
    private readonly Action onKept;
    private string? pendingBriefJobId;
    private int unreadBadgeCount;
    private int unreadCount;
    private bool isFirstLoad = true;
    private bool isEmpty;
    private bool hasContent;
    private bool isRefreshing;
    private bool hasMoreHistory;
    private bool isLoadingMore;
    private bool isAskingCity;
    private bool isSettingUp;
    private string? toast;
    private int toastSerial;
    private string cityText = "";
    private string searchText = "";
    // Serial of the last applied search. A stale, slower search finishing must not
    // replace results for text the user has typed past; this is the guard.
    private int searchSerial;
    // What is currently on screen as a search, which lags `searchText` by the
    // debounce.
    private string activeQuery = "";
    private bool searchInFlight;
    private IReadOnlyList<CallRecord> searchCalls = [];
    private RecentSearchState searchState;
    private string? loadError;
    private bool didInitialLoad;
    private int? footerAskedAtLength;
    private bool footerAskedWhileLoading;

    /// <summary>Approvals and rows flattened into one list, for a single-list view.</summary>
    public ObservableCollection<object> Feed { get; } = [];

    /// <summary>Every approval the user can act on right now; expired ones are left out.</summary>
    public ObservableCollection<ApprovalCardViewModel> Approvals { get; } = [];

    /// <summary>Work still in progress for the user.</summary>
    public ObservableCollection<RecentRow> InProgress { get; } = [];

    /// <summary>Recent things that need the user's attention.</summary>
    public ObservableCollection<RecentRow> Unread { get; } = [];

    /// <summary>Read activity.</summary>
    public ObservableCollection<RecentRow> History { get; } = [];

    public RecentViewModel(
        ResearchJobsStore jobs,
        ApprovalStore approvals,
        CallHistoryStore calls,
        BriefingStore briefings,
        INavigator navigator,
        SchedulesStore? schedules = null,
        TimeProvider? clock = null,
        TimeZoneInfo? zone = null,
        Action<Action>? marshal = null,
        Action<Action>? defer = null,
        NotetakeHistoryStore? notes = null,
        LocalMeetingStore? localMeetings = null,
        Func<string>? owner = null)
    {
        this.jobs = jobs;
        this.approvals = approvals;
        this.calls = calls;
        this.briefings = briefings;
        this.schedules = schedules;
        this.notes = notes;
        this.localMeetings = localMeetings;
        this.owner = owner ?? (() => null);
        this.navigator = navigator;
        this.clock = clock ?? TimeProvider.System;
        this.zone = zone;
        this.marshal = marshal ?? UiThread.Capture();
        this.defer = defer ?? UiThread.Defer();

        // These predicates read fields that Rebuild, the SearchText setter, the CityText setter
        // and the IsSettingUp setter refresh by raising CanExecuteChanged.
        MarkAllReadCommand = new RelayCommand(MarkAllRead, () => unreadCount > 0);
        OpenCommand = new RelayCommand<RecentRow>(Open);
        RefreshCommand = new RelayCommand(Refresh);
        RetryCommand = new RelayCommand(Refresh);
        LoadMoreCommand = new RelayCommand(LoadMore, () => hasMoreHistory && !isLoadingMore);
        ClearSearchCommand = new RelayCommand(() => SearchText = "", () => searchText.Length > 0);
        GetLocalNewsCommand = new RelayCommand(() => IsAskingCity = true, () => CanGetLocalNews && !isSettingUp);
        ConfirmCityCommand = new RelayCommand(
            () => StartLocalNewsAsync(cityText),
            () => cityText.Trim().Length > 0 && !isSettingUp);
        CancelCityCommand = new RelayCommand(() => IsAskingCity = false);

        // Handlers are kept in fields so Dispose can unsubscribe the same delegate instances added
        // here; a fresh lambda there would remove nothing. Each goes through `marshal` so Rebuild
        // never runs directly on the raising thread.
        onJobs = _ => this.marshal(Rebuild);
        onApprovals = _ => this.marshal(Rebuild);
        onBriefings = _ => this.marshal(Rebuild);
        onCalls = () => this.marshal(Rebuild);
        onNotes = () => this.marshal(Rebuild);
        // Filled before subscribing and before the first Rebuild, so that rebuild already includes
        // local meetings.
        kept = localMeetings?.All() ?? [];
        onKept = () =>
        {
            // The store is read on the thread that raised Changed. Only the assignment and the
            // rebuild are marshalled, so `kept` is written only inside `marshal`.
            var all = localMeetings?.All() ?? [];
            this.marshal(() => { kept = all; Rebuild(); });
        };
        jobs.Changed += onJobs;
        approvals.Changed += onApprovals;
        briefings.Changed += onBriefings;
        calls.Changed += onCalls;
        if (notes is not null) notes.Changed += onNotes;
        if (localMeetings is not null) localMeetings.Changed += onKept;

        // One timer re-ticks relative times and replays a footer ask that arrived
        // mid-fetch.
        tick = this.clock.CreateTimer(
            _ => this.marshal(OnTick), null, TickInterval, TickInterval);

        // Runs last, once every field and command exists, because Rebuild reads them all and
        // raises command state.
        Rebuild();
    }

    /// <summary>A shell wires this to its Browse sidebar's Recent badge.</summary>
    public event Action<int>? UnreadBadgeCountChanged;

    /// <summary>Clears every unread row. Approvals never count.</summary>
    public RelayCommand MarkAllReadCommand { get; }
    /// <summary>Opens a row from either section.</summary>
    public RelayCommand<RecentRow> OpenCommand { get; }
    /// <summary>Mac naming for the same row-open command.</summary>
    public RelayCommand<RecentRow> OpenRecentRowCommand => OpenCommand;
    /// <summary>Refetches every source this screen shows.</summary>
    public RelayCommand RefreshCommand { get; }
    /// <summary>Retries a failed initial load or fetch-more request.</summary>
    public RelayCommand RetryCommand { get; }
    /// <summary>Fetches the next page of history.</summary>
    public RelayCommand LoadMoreCommand { get; }
    /// <summary>Clears an active search, restoring browse mode.</summary>
    public RelayCommand ClearSearchCommand { get; }
    /// <summary>Shows the city form -- the Recent empty primary action.</summary>
    public RelayCommand GetLocalNewsCommand { get; }
    /// <summary>Starts the local-news schedule with the typed city.</summary>
    public RelayCommand ConfirmCityCommand { get; }
    /// <summary>Dismisses the city form without setting anything up.</summary>
    public RelayCommand CancelCityCommand { get; }

    /// <summary>Screen title, shared so both shells agree.</summary>
    public string Title => "Recent";

    public bool HasApprovals => Approvals.Count > 0;

    public bool HasInProgress => InProgress.Count > 0;

    public bool HasUnread => Unread.Count > 0;

    public bool HasHistory => History.Count > 0;

    public bool CanGetLocalNews => schedules is not null;

    /// <summary>Approvals plus unread rows. A shell projects this onto its badge.</summary>
    public int UnreadBadgeCount
    {
        get => unreadBadgeCount;
        private set
        {
            // The event fires only on a real change, not on every rebuild.
            if (Set(ref unreadBadgeCount, value))
            {
                UnreadBadgeCountChanged?.Invoke(value);
            }
        }
    }

    /// <summary>Whether "Mark all read" has something to do.</summary>
    public bool ShowsMarkAllRead => unreadCount > 0;

    // The very first load is the only empty state allowed to look like it is
    // still waiting: no data yet AND no confirmation that there is nothing, which
    // is exactly the state right after launch.
    public bool IsFirstLoad
    {
        get => isFirstLoad;
        private set => Set(ref isFirstLoad, value);
    }

    /// <summary>No rows after the first load confirmed there really are none.</summary>
    public bool IsEmpty
    {
        get => isEmpty;
        private set => Set(ref isEmpty, value);
    }

    /// <summary>Some real rows exist, so a fetch can run without blanking the screen.</summary>
    public bool HasContent
    {
        get => hasContent;
        private set => Set(ref hasContent, value);
    }

    /// <summary>A refresh is re-reading data the user could already see.</summary>
    public bool IsRefreshing
    {
        get => isRefreshing;
        private set => Set(ref isRefreshing, value);
    }

    public bool HasMoreHistory
    {
        get => hasMoreHistory;
        private set => Set(ref hasMoreHistory, value);
    }

    public bool IsLoadingMore
    {
        get => isLoadingMore;
        private set => Set(ref isLoadingMore, value);
    }

    /// <summary>Whether the inline "what city?" form is showing.</summary>
    public bool IsAskingCity
    {
        get => isAskingCity;
        private set => Set(ref isAskingCity, value);
    }

    /// <summary>Scheduling one takes a round trip, so show that rather than nothing.</summary>
    public bool IsSettingUp
    {
        get => isSettingUp;
        private set
        {
            if (!Set(ref isSettingUp, value)) return;
            Raise(nameof(EmptyPrimaryLabel));
            GetLocalNewsCommand.RaiseCanExecuteChanged();
            ConfirmCityCommand.RaiseCanExecuteChanged();
        }
    }

    /// <summary>The first-load empty state's one action.</summary>
    public string EmptyPrimaryLabel => isSettingUp
        ? "Setting it up…"
        : "Get my local news briefing";

    /// <summary>The city the user typed (for the inline form).</summary>
    public string CityText
    {
        get => cityText;
        set
        {
            if (Set(ref cityText, value)) ConfirmCityCommand.RaiseCanExecuteChanged();
        }
    }

    /// <summary>
    /// The search query. Update triggers a debounced local search plus text/voice
    /// search against the server.
    /// </summary>
    public string SearchText
    {
        get => searchText;
        set
        {
            // Null becomes empty, so every member that reads `searchText` can call Trim and Length
            // on it.
            if (!Set(ref searchText, value ?? "")) return;
            Raise(nameof(IsSearching));
            Raise(nameof(HasSearchText));
            Raise(nameof(NoMatchesTitle));
            ClearSearchCommand.RaiseCanExecuteChanged();
            _ = DebounceSearchAsync(searchText);
        }
    }

    public bool HasSearchText => searchText.Length > 0;

    /// <summary>Whether the query has real (non-whitespace) text.</summary>
    public bool IsSearching => searchText.Trim().Length > 0;

    /// <summary>The server search for the current text is still running.</summary>
    public bool SearchInFlight
    {
        get => searchInFlight;
        private set => Set(ref searchInFlight, value);
    }

    public RecentSearchState SearchState
    {
        get => searchState;
        private set
        {
            if (!Set(ref searchState, value)) return;
            Raise(nameof(ShowsSearchSpinner));
            Raise(nameof(ShowsNoMatches));
            Raise(nameof(ShowsSearchRefreshing));
        }
    }

    public bool ShowsSearchSpinner => searchState == RecentSearchState.Spinner;

    public bool ShowsNoMatches => searchState == RecentSearchState.NoMatches;

    public bool ShowsSearchRefreshing => searchState == RecentSearchState.Refreshing;

    /// <summary>The "No matches for …" message for the no-matches state.</summary>
    public string NoMatchesTitle => RecentText.NoResults(searchText);

    /// <summary>Why the list is empty because loading failed, not because there is nothing.</summary>
    public string? LoadError
    {
        get => loadError;
        private set
        {
            if (Set(ref loadError, value)) Raise(nameof(HasLoadError));
        }
    }

    /// <summary>
    /// Shown only after the jobs store reports an initial load, and never during a search, where an
    /// empty list is a no-matches result.
    /// </summary>
    public bool HasLoadError => loadError is not null && didInitialLoad && !IsSearching;

    /// <summary>The transient "on it" toast, null when not showing.</summary>
    public string? Toast
    {
        get => toast;
        private set
        {
            if (Set(ref toast, value)) Raise(nameof(HasToast));
        }
    }

    public bool HasToast => toast is not null;

    // ---------- Fetching ----------

    /// <summary>Fire-and-forget refresh.</summary>
    public void Refresh() => _ = RefreshAsync();

    /// <summary>Refreshes every source this screen shows, concurrently.</summary>
    public async Task RefreshAsync()
    {
        try
        {
            // A missing notes store contributes a completed task, so WhenAll always gets six
            // tasks.
            await Task.WhenAll(
                jobs.FetchJobsAsync(),
                approvals.FetchPendingAsync(),
                briefings.FetchLatestAsync(),
                briefings.FetchHistoryAsync(),
                calls.FetchFromServerAsync(),
                notes?.LoadRecentAsync() ?? Task.CompletedTask).ConfigureAwait(false);
            // Reached only when every fetch succeeded. WhenAll waits for all tasks and then
            // rethrows a failure, so one failing source skips this line.
            marshal(() => LoadError = null);
        }
        catch (Exception ex) when (ex is not OperationCanceledException)
        {
            // The stores surface their own errors; this only covers the screen's
            // first-ever load failing outright, where "still loading / You're all
            // caught up" would both be wrong.
            marshal(() => { LoadError = "Couldn't load your recent activity."; Rebuild(); });
        }
    }

    /// <summary>Starts every store-owned polling loop. The shell cancels them on exit.</summary>
    public void StartPolling()
    {
        jobs.StartPolling();
        approvals.StartPolling();
    }

    public void StopPolling()
    {
        jobs.StopPolling();
        approvals.StopPolling();
    }

    /// <summary>
    /// Returns immediately: this is called synchronously from a view cell's
    /// appear path, and doing work inline would re-enter the paging query while
    /// the list is still measuring itself. The hop also gives a <c>hasMoreHistory</c>
    /// already in flight from the initial load a moment to land.
    /// </summary>
    public void LoadMore() => defer(LoadOlder);

    private void LoadOlder()
    {
        if (!hasMoreHistory) return;
        // A queued hop outlives the state that queued it: a result that landed in
        // the meantime can have cleared every more-rows flag, so `hasMoreHistory`
        // is the only honest answer at execution time.
        footerAskedAtLength = Feed.Count;
        if (isLoadingMore)
        {
            // A tick replaying this ask must not stamp a footer the rebuild is
            // about to remove, so it is carried forward rather than re-asked now.
            footerAskedWhileLoading = true;
            return;
        }
        if (IsSearching)
        {
            // `activeQuery` stays empty until a search result has been applied, so no page is
            // asked for before the server has answered the first query.
            if (activeQuery.Length > 0) _ = jobs.LoadMoreSearchResultsAsync(activeQuery);
        }
        else
        {
            _ = jobs.LoadMoreHistoryAsync();
            _ = calls.LoadMoreHistoryAsync();
        }
    }

    /// <summary>
    /// Re-asks a load-more that arrived while another was still loading, as long
    /// as the footer it was asked from is still the last row. Otherwise the
    /// pending ask is dropped.
    /// </summary>
    private void ReplayFooterAsk()
    {
        if (footerAskedAtLength != Feed.Count
            || Feed.LastOrDefault() is not RecentFooter)
        {
            footerAskedAtLength = null;
            footerAskedWhileLoading = false;
            return;
        }
        // Once the footer check passes, a carried ask is re-queued only after loading has
        // finished. Clearing the flag first keeps it from being queued twice.
        if (!footerAskedWhileLoading || isLoadingMore) return;
        footerAskedWhileLoading = false;
        defer(LoadOlder);
    }

    /// <summary>
    /// Re-ticks relative times and keeps asking while the footer is on screen.
    /// </summary>
    private void OnTick()
    {
        Rebuild();
        // While the footer stays put, each tick asks again. An ask already carried forward, or a
        // load still running, is left to ReplayFooterAsk.
        if (footerAskedAtLength is not null && !footerAskedWhileLoading && !isLoadingMore)
        {
            LoadOlder();
        }
    }

    // ---------- Actions ----------

    /// <summary>
    /// Clears unread briefings and jobs. Briefings are marked one by one.
    /// </summary>
    public void MarkAllRead()
    {
        jobs.MarkAllViewedAsync();
        foreach (var entry in RecentFeed.BriefingEntries(briefings.State).Where(e => e.IsUnread))
        {
            briefings.MarkViewedAsync(entry.Id);
        }
    }

    /// <summary>
    /// Opens a row from either section. Opening a job or a briefing marks it read.
    /// </summary>
    public void Open(RecentRow row)
    {
        switch (row.Kind)
        {
            case RecentKind.Job:
                jobs.MarkViewedAsync(row.Id);
                navigator.Open(new NavTarget("job", row.Id));
                break;
            case RecentKind.Briefing:
                briefings.MarkViewedAsync(row.Id);
                navigator.Open(new NavTarget("briefing-detail", row.Id));
                break;
            case RecentKind.Call:
                navigator.Open(new NavTarget("recent/call", row.Id));
                break;
            case RecentKind.Meeting:
                navigator.Open(new NavTarget("note", row.Id));
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Schedules the local-news briefing for <paramref name="city"/>.
    /// </summary>
    public async Task StartLocalNewsAsync(string city)
    {
        // The isSettingUp check and the flag both run before the first await, so a second start
        // while one is pending returns here. The setter also refreshes both commands' CanExecute.
        if (schedules is null || isSettingUp) return;
        var trimmed = city.Trim();
        if (trimmed.Length == 0) return;
        IsSettingUp = true;
        string? jobId;
        try
        {
            jobId = await schedules.StartLocalNewsAsync(trimmed).ConfigureAwait(false);
        }
        catch (Exception ex) when (ex is not OperationCanceledException)
        {
            // Any failure other than cancellation becomes a null id, which leads to the failure
            // toast below.
            jobId = null;
        }
        catch (OperationCanceledException)
        {
            marshal(() => IsSettingUp = false);
            throw;
        }
        marshal(() =>
        {
            IsSettingUp = false;
            IsAskingCity = false;
            if (jobId is null)
            {
                ShowToast("Couldn't start your briefing. Please try again.");
                return;
            }
            // From here on every rebuild passes this id to RecentFeed.Build.
            pendingBriefJobId = jobId;
            ShowToast("On it — your first local news brief is on the way.");
            // Wait for the new job to show up as in progress.
            jobs.AwaitInProgressAsync(LocalNewsJobType, 8);
        });
    }

    /// <summary>
    /// Rebuilds the presentation model from the current store snapshots. Callers
    /// marshal to the UI thread first.
    /// </summary>
    public void Rebuild()
    {
        var state = jobs.State;
        var pending = approvals.State;
        var briefingState = briefings.State;
        var now = clock.GetUtcNow();
        var searching = IsSearching;

        // While searching, the screen shows the server's filtered view instead of
        // browse rows.
        var visibleState = searching
            ? state with { Jobs = state.SearchResults, HasMoreHistory = state.HasMoreSearchResults }
            : state;
        // Briefing history is browse-only.
        var visibleBriefings = searching
            ? BriefingState.Empty
            : briefingState;
        // Completed voice calls. While searching, `searchCalls` holds the server's answer.
        var visibleCalls = searching ? searchCalls : calls.Records.ToList();
        // Meeting history: notetake sessions merged with locally kept meetings.
        IReadOnlyList<RecentMeeting> allMeetings = RecentFeed.MeetingsOf(
            notes?.Recent ?? [], kept, owner());
        // Meetings are filtered locally against the live `searchText`, while jobs and calls show
        // the server's answer for `activeQuery`. During the debounce the two can reflect different
        // text.
        IReadOnlyList<RecentMeeting> visibleMeetings = searching
            ? RecentFeed.MeetingsMatching(allMeetings, searchText)
            : allMeetings;
        var feedRows = RecentFeed.Build(
            visibleState, visibleBriefings, visibleCalls, now, zone, pendingBriefJobId,
            visibleMeetings);

        // Expiry is judged against the same `now` used for the rows. An approval that expires
        // between ticks drops out at the next rebuild.
        var approvalCards = pending.Pending
            .Where(approval => !approval.IsExpired(now))
            .Select(approval => new ApprovalCardViewModel(approval, approvals, now))
            .ToList();
        var hasTerminalRows = RecentFeed.HasTerminalRows(feedRows);

        // The collections are replaced before the badge and the Has* notifications below, which
        // read their counts.
        Replace(Approvals, approvalCards);
        Replace(InProgress, feedRows.InProgress);
        Replace(Unread, feedRows.Unread);
        Replace(History, feedRows.History);

        // Set before the RaiseCanExecuteChanged calls at the end, whose predicates read it.
        unreadCount = RecentFeed.UnreadCount(state, briefingState);
        // Example: 2 live approvals and 3 unread rows give a badge of 5. Expired approvals were
        // filtered out above, so they never add to it.
        UnreadBadgeCount = Approvals.Count + unreadCount;

        didInitialLoad = state.DidInitialLoad;
        HasContent = approvalCards.Count > 0 || !feedRows.IsEmpty;
        // IsFirstLoad needs DidInitialLoad false and IsEmpty needs it true, so the two are never
        // both set. IsRefreshing needs HasContent, so it never shows over an empty state. All
        // three stay false while searching.
        IsFirstLoad = !searching && !state.DidInitialLoad && !HasContent;
        IsEmpty = !searching && state.DidInitialLoad && !HasContent && loadError is null;
        IsRefreshing = !searching && state.IsLoading && state.DidInitialLoad && HasContent;
        // In browse mode jobs and calls page separately, so more history exists if either still
        // has pages, and LoadOlder asks both.
        HasMoreHistory = searching
            ? state.HasMoreSearchResults
            : state.HasMoreHistory || calls.HasMoreHistory;
        IsLoadingMore = state.IsLoadingMore || calls.IsLoadingMore;

        SearchState = RecentFeed.SearchState(
            searching: searching,
            inFlight: searchInFlight,
            hasTerminalRows: hasTerminalRows,
            hasInProgress: feedRows.InProgress.Count > 0);

        // One flat collection for a single-list view, diffed in place like the
        // others so the list keeps its scroll position.
        Replace(Feed, RecentFeed.Flatten(
            approvalCards, feedRows,
            refreshingHistory: IsRefreshing,
            hasMore: HasMoreHistory && hasTerminalRows));
        // Must run after Feed is replaced, since it compares the recorded length and the last row
        // against the list just built. IsRefreshing and HasMoreHistory are likewise set above
        // because Flatten reads them.
        ReplayFooterAsk();

        Raise(nameof(HasApprovals));
        Raise(nameof(HasInProgress));
        Raise(nameof(HasUnread));
        Raise(nameof(HasHistory));
        Raise(nameof(HasLoadError));
        Raise(nameof(ShowsMarkAllRead));
        MarkAllReadCommand.RaiseCanExecuteChanged();
        LoadMoreCommand.RaiseCanExecuteChanged();
    }

    public void Dispose()
    {
        jobs.Changed -= onJobs;
        approvals.Changed -= onApprovals;
        briefings.Changed -= onBriefings;
        calls.Changed -= onCalls;
        if (notes is not null) notes.Changed -= onNotes;
        if (localMeetings is not null) localMeetings.Changed -= onKept;
        tick.Dispose();
    }

    // ---------- Search ----------

    // Debounced, so a fast typist costs one pair of requests rather than one per
    // character. `searchSerial` drops results for text the user has typed past.
    private async Task DebounceSearchAsync(string text)
    {
        // Every call takes a new serial, including one for text that empties the box. Any search
        // started earlier then fails both the check after the delay and the check inside the
        // marshalled block.
        var serial = ++searchSerial;
        var trimmed = text.Trim();
        // This branch runs before the first await, so it finishes inside the SearchText setter and
        // the screen drops back to browse rows with no debounce.
        if (trimmed.Length == 0)
        {
            activeQuery = "";
            searchCalls = [];
            SearchInFlight = false;
            // Clear BEFORE the rebuild, or it would repopulate from the store.
            jobs.ClearSearch();
            Rebuild();
            return;
        }
        // The in-flight state is set and rebuilt before the delay, so the search state changes on
        // the first keystroke rather than after the debounce.
        SearchInFlight = true;
        Rebuild();
        // With ConfigureAwait(false), the code after this await may run off the UI thread. That is
        // why results are applied through `marshal`.
        await Task.Delay(SearchDebounce, clock).ConfigureAwait(false);
        if (serial != searchSerial) return;
        IReadOnlyList<CallRecord> foundCalls;
        try
        {
            // Both server surfaces, in parallel.
            var callsTask = calls.SearchAsync(trimmed);
            await Task.WhenAll(jobs.SearchAsync(trimmed), callsTask).ConfigureAwait(false);
            // Result does not block here because WhenAll has already completed `callsTask`. If
            // either task faulted, WhenAll throws and the catch runs instead.
            foundCalls = callsTask.Result;
        }
        catch (Exception ex) when (ex is not OperationCanceledException)
        {
            // Each store reports its own failure through its state; an empty call
            // half alongside whatever jobs found is the least surprising result.
            foundCalls = [];
        }
        catch (OperationCanceledException)
        {
            marshal(() => { if (serial == searchSerial) { SearchInFlight = false; Rebuild(); } });
            throw;
        }
        marshal(() =>
        {
            // Checked again because the server calls can finish after a newer keystroke took a
            // later serial, even when the check after the delay passed.
            if (serial != searchSerial) return;
            activeQuery = trimmed;
            searchCalls = foundCalls;
            SearchInFlight = false;
            Rebuild();
        });
    }

    // ---------- Toast ----------

    private void ShowToast(string text)
    {
        // Each toast takes a new serial, so a clear timer from an earlier toast finds a later
        // serial and leaves the newer text alone. Example: toast 1 at 0s and toast 2 at 3s. Toast
        // 1's clear at 4s is skipped, and toast 2 clears at 7s.
        var serial = ++toastSerial;
        Toast = text;
        _ = ClearToastLaterAsync(serial);
    }

    private async Task ClearToastLaterAsync(int serial)
    {
        await Task.Delay(ToastDuration, clock).ConfigureAwait(false);
        marshal(() =>
        {
            // A toast can be superseded by a newer one before this one's time elapsed.
            if (toastSerial == serial) Toast = null;
        });
    }

    // ---------- Collection diffing ----------

    /// <summary>
    /// Updates instances in place rather than clearing, so a shell's list can keep
    /// its scroll position and selection through a poll. Trims whatever is left
    /// over once `items` runs out.
    /// </summary>
    private static void Replace<T>(ObservableCollection<T> target, IReadOnlyList<T> items)
    {
        // Worked example: with 5 rows on screen and 3 new items, positions 0 to 2 are overwritten
        // only where they differ, then the rows at 4 and 3 are removed from the end. With 2 on
        // screen and 4 new, positions 0 and 1 are compared and items 2 and 3 are appended.
        // Removing from the end means no RemoveAt shifts the rows before it.
        var shared = Math.Min(target.Count, items.Count);
        for (var i = 0; i < shared; i++)
        {
            // Equal items are left untouched, so no replace notification fires for them. What
            // counts as equal is decided by T's own Equals.
            if (!EqualityComparer<T>.Default.Equals(target[i], items[i])) target[i] = items[i];
        }
        while (target.Count > items.Count) target.RemoveAt(target.Count - 1);
        for (var i = shared; i < items.Count; i++) target.Add(items[i]);
    }
}
