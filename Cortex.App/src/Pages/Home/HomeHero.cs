using Cortex.Core.Features.Briefing;
using Cortex.Core.Features.Today;

namespace Cortex.App.Pages.Home;

/// <summary>
/// The decision under one of Home's top-of-page slots: what shows there, given
/// who is signed in and what has loaded so far — all data and no rendering, so a test
/// can exercise each transition without constructing the page.
/// </summary>
/// <remarks>
/// A signed-out or guest session gets <see cref="HomeHeroSlot.None"/>. A signed-in
/// account with nothing connected, no briefing, and the nudge not dismissed gets
/// <see cref="HomeHeroSlot.ConnectNudge"/>; every other signed-in session gets
/// <see cref="HomeHeroSlot.Today"/>.
/// </remarks>
public static class HomeHero
{
    /// <summary>
    /// Guests are excluded even with an account. A day that has not loaded yet is not "nothing
    /// connected", so Today shows until it has loaded.
    /// </summary>
    public static HomeHeroSlot Slot(bool hasAccount, bool isGuest, TodayResponse? day, bool hasBriefing, bool connectDismissed)
        => !hasAccount || isGuest ? HomeHeroSlot.None
        : day?.NothingConnected == true && !hasBriefing && !connectDismissed ? HomeHeroSlot.ConnectNudge
        : HomeHeroSlot.Today;

    /// <summary>
    /// The latest stored briefing rendered as the Today hero's own card, or nothing
    /// when the feature is off, the last run failed, or the briefing is not fresh for today.
    /// </summary>
    public static TodayBriefing? Briefing(bool flagOn, Briefing? latest, DateOnly today, bool lastRunFailed = false)
        => flagOn && !lastRunFailed && latest is not null && latest.IsFreshOn(today)
            ? new TodayBriefing(TodayRows.BriefingDetail(latest.SlotKey), latest.IsUnread)
            : null;
}
