namespace Cortex.App.Pages.Home;

/// <summary>The briefing as the Today card shows it: which one (<c>Morning</c> or <c>Evening</c>) and whether it is unread.</summary>
public sealed record TodayBriefing(string Detail, bool IsUnread);
