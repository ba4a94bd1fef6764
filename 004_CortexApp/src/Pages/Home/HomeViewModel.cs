using Cortex.App.Settings;
using Cortex.App.Shared;
using Cortex.Core.Features.Briefing;
using Cortex.Core.Features.Privacy;
using Cortex.Core.Features.Today;

namespace Cortex.App.Pages.Home;

/// <summary>
/// Home: its top-of-page slot (the Today card or the nudge to connect accounts), the latest
/// briefing, and the suggested prompts. Re-decides whenever the briefings change, the day is
/// shown, or <see cref="Refresh"/> is called.
/// </summary>
public sealed class HomeViewModel : ObservableObject
{
    /// <summary>The remembered treatment that hides the connect nudge (see <see cref="ImproveNudges"/>).</summary>
    public const string ConnectDismissedKey = "cortex_home_connect_nudge_dismissed";

    private readonly BriefingStore briefings;
    private readonly IUserSettings settings;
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

    /// <param name="suggest">Runs a picked suggestion.</param>
    /// <param name="openNeedsYou">What the Today card's Needs-you action opens.</param>
    /// <param name="briefingOn">Whether the briefing feature is on for this user.</param>
    /// <param name="marshal">Runs a continuation on the UI thread; the briefing store may report off it.</param>
    /// <param name="connectApps">What the nudge to connect accounts opens.</param>
    /// <param name="openBriefing">What the Today card's briefing opens.</param>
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
        Action? openBriefing = null)
    {
        this.briefings = briefings;
        this.settings = settings;
        this.hasAccount = hasAccount;
        this.isGuest = isGuest;
        this.briefingOn = briefingOn;
        this.clock = clock ?? TimeProvider.System;
        this.zone = zone ?? this.clock.LocalTimeZone;
        Today = new TodayCardViewModel(openNeedsYou);
        Suggestions = new HomeSectionViewModel<SuggestionRow>(null, () => { });
        SuggestCommand = new RelayCommand<SuggestionRow>(row =>
        {
            if (row is not null) suggest(row);
        });
        ConnectAppsCommand = new RelayCommand(() => connectApps?.Invoke(), () => connectApps is not null);
        OpenBriefingCommand = new RelayCommand(() => openBriefing?.Invoke(), () => openBriefing is not null);
        // Not now is remembered, so the nudge stays away on later launches too.
        DismissConnectNudgeCommand = new RelayCommand(() =>
        {
            settings.Set(ConnectDismissedKey, "true");
            Refresh();
        });
        var onUi = marshal ?? (action => action());
        briefings.Changed += _ => onUi(Refresh);
        Refresh();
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

    /// <summary>The pinned suggestions.</summary>
    public HomeSectionViewModel<SuggestionRow> Suggestions { get; }

    /// <summary>Every other suggestion the user can pick from.</summary>
    public IReadOnlyList<SuggestionRow> SuggestionPool
    {
        get => suggestionPool;
        private set => Set(ref suggestionPool, value);
    }

    public RelayCommand<SuggestionRow> SuggestCommand { get; }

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

    /// <summary>Re-decides the briefing, the Today card and the slot from the stores, the account and the clock.</summary>
    public void Refresh()
    {
        var state = briefings.State;
        var latest = state.Latest;
        var today = DateOnly.FromDateTime(TimeZoneInfo.ConvertTime(clock.GetUtcNow(), zone).DateTime);
        var shown = HomeHero.Briefing(briefingOn(), latest, today, latest?.Status == BriefingStatus.Error);
        LatestBriefing = latest;
        Today.Show(day, shown);
        HeroSlot = HomeHero.Slot(hasAccount(), isGuest(), day, shown is not null, settings.Get(ConnectDismissedKey) == "true");
    }
}
