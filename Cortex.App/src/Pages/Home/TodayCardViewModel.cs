using Cortex.App.Shared;
using Cortex.Core.Features.Today;

namespace Cortex.App.Pages.Home;

/// <summary>
/// The Today card: the briefing, when there is one for today, and the things in the day that need
/// the user.
/// </summary>
public sealed class TodayCardViewModel : ObservableObject
{
    public const string NeedsYouTitle = "Needs you";
    public const string NextTitle = "Next";

    private TodayBriefing? briefing;
    private TodayResponse? day;
    private string dateLine = "";
    private string statusLine = "";
    private readonly Action? retry;

    /// <param name="openNeedsYou">What the Needs-you section's action opens.</param>
    /// <param name="retry">What Retry runs when the card shows a status.</param>
    public TodayCardViewModel(Action openNeedsYou, Action? retry = null)
    {
        NeedsYou = new TodaySection<TodayActionRow>(NeedsYouTitle, openNeedsYou);
        Next = new TodaySection<TodayNextRow>(NextTitle, () => { });
        this.retry = retry;
        RetryCommand = new RelayCommand(() => retry?.Invoke(), () => retry is not null);
    }

    /// <summary>Today's date, "Monday, December 14".</summary>
    public string DateLine
    {
        get => dateLine;
        private set => Set(ref dateLine, value);
    }

    /// <summary>What went wrong with the card's content; empty when nothing did.</summary>
    public string StatusLine
    {
        get => statusLine;
        private set
        {
            if (!Set(ref statusLine, value)) return;
            Raise(nameof(ShowsStatus));
            Raise(nameof(ShowsRetry));
        }
    }

    public bool ShowsStatus => statusLine.Length > 0;

    public bool ShowsRetry => ShowsStatus && retry is not null;

    public RelayCommand RetryCommand { get; }

    public bool ShowsSummary => Summary.Length > 0;

    /// <summary>Which briefing the card shows (<c>Morning</c> or <c>Evening</c>); empty without one.</summary>
    public string BriefingDetail => briefing?.Detail ?? string.Empty;

    /// <summary>Dates the card from the local day.</summary>
    public void ShowDate(DateTime local) => DateLine = TodayRows.DateLine(local);

    /// <summary>Shows what went wrong (empty when nothing did).</summary>
    public void ShowStatus(string line) => StatusLine = line;

    public TodaySection<TodayActionRow> NeedsYou { get; }

    /// <summary>What is next on the calendar, with its preparation.</summary>
    public TodaySection<TodayNextRow> Next { get; }

    /// <summary>Whether a day has loaded.</summary>
    public bool HasDay => day is not null;

    /// <summary>The day in a line, as the service summed it up; empty before a day has loaded or without one.</summary>
    public string Summary => day?.Summary ?? string.Empty;

    /// <summary>Today's briefing as the card shows it; null when there is none to show.</summary>
    public TodayBriefing? Briefing
    {
        get => briefing;
        private set
        {
            if (!Set(ref briefing, value)) return;
            Raise(nameof(ShowsBriefing));
            Raise(nameof(BriefingIsNew));
            Raise(nameof(BriefingDetail));
        }
    }

    public bool ShowsBriefing => briefing is not null;

    /// <summary>The briefing has arrived and is not yet read.</summary>
    public bool BriefingIsNew => briefing?.IsUnread == true;

    /// <summary>Shows a day (null before one has loaded) and the briefing to go with it.</summary>
    public void Show(TodayResponse? day, TodayBriefing? shown)
    {
        NeedsYou.Apply(day?.Actions.Select(TodayActionRow.From).ToList() ?? [], "", "");
        Next.Apply(day?.Next is { } next ? [new TodayNextRow(next.Title, next.Prep)] : [], "", "");
        Briefing = shown;
        if (Equals(this.day, day)) return;
        this.day = day;
        Raise(nameof(HasDay));
        Raise(nameof(Summary));
        Raise(nameof(ShowsSummary));
    }
}
