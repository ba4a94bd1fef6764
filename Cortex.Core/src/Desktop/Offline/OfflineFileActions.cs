using Cortex.Core.Calendars;

namespace Cortex.Core.Desktop.Offline;

/// <summary>
/// Offline actions done with files: an event becomes an .ics file in <paramref name="eventsFolder"/>
/// and a note a text file in <paramref name="notesFolder"/>, each then opened with the app the
/// system picks for it.
/// </summary>
public sealed class OfflineFileActions(string eventsFolder, string notesFolder, Action<string> open, Action<string> log)
    : IOfflineActions
{
    public bool AddEvent(CalendarEvent calendarEvent)
    {
        var now = DateTimeOffset.UtcNow;
        var uid = Guid.NewGuid().ToString("N");
        return Write(eventsFolder, FileName(calendarEvent.Title, now, ".ics"), calendarEvent.ToIcs(uid + "@cortex", now), "event");
    }

    public bool SaveNote(string title, string text) =>
        Write(notesFolder, FileName(title, DateTimeOffset.Now, ".txt"), text, "note");

    bool Write(string folder, string name, string content, string kind)
    {
        try
        {
            Directory.CreateDirectory(folder);
            var path = Path.Combine(folder, name);
            File.WriteAllText(path, content);
            open(path);
            log($"[offline-actions] {kind} outcome=saved");
            return true;
        }
        catch (Exception e) when (e is IOException or UnauthorizedAccessException or System.ComponentModel.Win32Exception)
        {
            log($"[offline-actions] {kind} outcome=failed reason={e.GetType().Name}");
            return false;
        }
    }

    /// <summary>The title with characters a file name cannot hold dropped, after the time.</summary>
    static string FileName(string title, DateTimeOffset at, string extension)
    {
        var invalid = Path.GetInvalidFileNameChars();
        var safe = new string(title.Where(c => !invalid.Contains(c)).ToArray()).Trim();
        return $"{at:yyyy-MM-dd HHmmss} {(safe.Length > 0 ? safe : "Untitled")}{extension}";
    }
}
