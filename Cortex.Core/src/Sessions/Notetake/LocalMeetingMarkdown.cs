using System.Globalization;

namespace Cortex.Core.Sessions.Notetake;

/// <summary>The words of a kept meeting's notes as they are written out.</summary>
public static class LocalMeetingMarkdown
{
    /// <summary>The meeting's title, or "Meeting, Dec 14" from its start when it has none.</summary>
    public static string Title(LocalMeeting meeting)
        => string.IsNullOrWhiteSpace(meeting.Title)
            ? "Meeting, " + meeting.StartedAt.ToLocalTime().ToString("MMM d", CultureInfo.CurrentCulture)
            : meeting.Title.Trim();
}
