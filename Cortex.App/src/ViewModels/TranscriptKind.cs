namespace Cortex.App.ViewModels;

/// <summary>What a transcript line draws as: words, or one of the cards.</summary>
public enum TranscriptKind
{
    Text,
    Say,
    Media,
    Job,
    TicketForm,
    DesktopTask,
    Weather,
    Email,
    Movie,
    Score,
    Video,
    Notes,
    Calendar,
    ResultLink,

    // The card kinds under the names the screens' fixtures use.
    WeatherCard = Weather,
    JobCard = Job,
    TicketFormCard = TicketForm,
    EmailCard = Email,
    CalendarCard = Calendar,
}
