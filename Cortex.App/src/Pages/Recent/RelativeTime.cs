namespace Cortex.App.Pages.Recent;

/// <summary>How long ago something happened, in the short units of <see cref="RecentText"/>.</summary>
public static class RelativeTime
{
    /// <summary>Under a minute reads "just now"; then minutes, hours, days, weeks, months and years.</summary>
    public static string Ago(DateTimeOffset at, DateTimeOffset now)
    {
        var span = now - at;
        if (span < TimeSpan.FromMinutes(1)) return RecentText.JustNow;
        if (span < TimeSpan.FromHours(1)) return RecentText.MinutesAgo((int)span.TotalMinutes);
        if (span < TimeSpan.FromDays(1)) return RecentText.HoursAgo((int)span.TotalHours);
        if (span < TimeSpan.FromDays(7)) return RecentText.DaysAgo((int)span.TotalDays);
        if (span < TimeSpan.FromDays(30)) return RecentText.WeeksAgo((int)(span.TotalDays / 7));
        if (span < TimeSpan.FromDays(365)) return RecentText.MonthsAgo((int)(span.TotalDays / 30));
        return RecentText.YearsAgo((int)(span.TotalDays / 365));
    }
}
