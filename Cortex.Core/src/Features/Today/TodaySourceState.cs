namespace Cortex.Core.Features.Today;

/// <summary>Whether one of the day's sources (calendar, email) is connected and answering.</summary>
public enum TodaySourceState
{
    NotConnected,
    Connected,
    Error,
}
