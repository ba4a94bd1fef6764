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

    /// <param name="openNeedsYou">What the Needs-you section's action opens.</param>
    public TodayCardViewModel(Action openNeedsYou)
    {
        NeedsYou = new TodaySection<TodayActionRow>(NeedsYouTitle, openNeedsYou);
        Next = new TodaySection<TodayNextRow>(NextTitle, () => { });
    }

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
    }
}
