using System.Globalization;
using System.Text;

namespace Cortex.Core.Calendars;

/// <summary>An event to put on the person's calendar, written as an iCalendar file any calendar app opens.</summary>
public sealed record CalendarEvent(string Title, DateTimeOffset Start, TimeSpan Length)
{
    /// <summary>The event as an iCalendar (RFC 5545) document, its times in UTC.</summary>
    public string ToIcs(string uid, DateTimeOffset stamp)
    {
        static string At(DateTimeOffset time) => time.UtcDateTime.ToString("yyyyMMdd'T'HHmmss'Z'", CultureInfo.InvariantCulture);
        static string Escape(string text) =>
            text.Replace("\\", "\\\\").Replace(";", "\\;").Replace(",", "\\,").Replace("\r\n", "\\n").Replace("\n", "\\n");

        return new StringBuilder()
            .Append("BEGIN:VCALENDAR\r\n")
            .Append("VERSION:2.0\r\n")
            .Append("PRODID:-//Cortex//Offline//EN\r\n")
            .Append("BEGIN:VEVENT\r\n")
            .Append("UID:").Append(uid).Append("\r\n")
            .Append("DTSTAMP:").Append(At(stamp)).Append("\r\n")
            .Append("DTSTART:").Append(At(Start)).Append("\r\n")
            .Append("DTEND:").Append(At(Start + Length)).Append("\r\n")
            .Append("SUMMARY:").Append(Escape(Title)).Append("\r\n")
            .Append("END:VEVENT\r\n")
            .Append("END:VCALENDAR\r\n")
            .ToString();
    }
}
