using Cortex.Core.Calendars;

namespace Cortex.Core.Desktop.Offline;

/// <summary>What the computer does itself when asked offline: put an event on the calendar, keep a note.</summary>
public interface IOfflineActions
{
    /// <summary>Hands <paramref name="calendarEvent"/> to the calendar app; false when that failed.</summary>
    bool AddEvent(CalendarEvent calendarEvent);

    /// <summary>Keeps <paramref name="text"/> as a note and opens it; false when that failed.</summary>
    bool SaveNote(string title, string text);
}
