using System.Globalization;

namespace Cortex.App.Pages.Recent;

/// <summary>The other times Recent prints: how long something has run, a call's age, and a time of day.</summary>
public static class RelativeTimeExtensions
{
    extension(RelativeTime)
    {
        /// <summary>How long something has been running, in whole minutes: "5m". A start in the future reads "0m".</summary>
        public static string Elapsed(DateTimeOffset start, DateTimeOffset now)
            => RecentText.ElapsedMinutes(Math.Max(0, (int)(now - start).TotalMinutes));

        /// <summary>
        /// A call's age the way call lists print it, by calendar day in <paramref name="zone"/>
        /// (local when null): the time of day for today, "Yesterday", the weekday within the last
        /// week, and the date before that.
        /// </summary>
        public static string CallAge(DateTimeOffset at, DateTimeOffset now, TimeZoneInfo? zone)
        {
            var tz = zone ?? TimeZoneInfo.Local;
            var day = TimeZoneInfo.ConvertTime(at, tz).Date;
            var today = TimeZoneInfo.ConvertTime(now, tz).Date;
            if (day == today) return RelativeTime.Clock(at, tz);
            if (day == today.AddDays(-1)) return RecentText.Yesterday;
            if (day > today.AddDays(-7) && day < today) return day.ToString("dddd", CultureInfo.CurrentCulture);
            return day.ToString(day.Year == today.Year ? "MMM d" : "MMM d, yyyy", CultureInfo.CurrentCulture);
        }

        /// <summary>A time of day in <paramref name="zone"/>, in the user's short time format: "3:05 PM".</summary>
        public static string Clock(DateTimeOffset at, TimeZoneInfo zone)
            => TimeZoneInfo.ConvertTime(at, zone).ToString("t", CultureInfo.CurrentCulture);
    }
}
