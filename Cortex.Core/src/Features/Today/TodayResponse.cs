namespace Cortex.Core.Features.Today;

/// <summary>
/// The user's day as the server assembles it: calendar, email, a one-line summary, suggested
/// actions and what is next. Times are wire text (see <see cref="WireTimestamp"/>).
/// </summary>
public sealed record TodayResponse(
    string? Date,
    string? Greeting,
    TodayCalendar Calendar,
    TodayEmail Email,
    string? Summary,
    IReadOnlyList<TodayAction> Actions,
    TodayNext? Next)
{
    /// <summary>Neither the calendar nor the email is connected, so the day has nothing to show.</summary>
    public bool NothingConnected
        => Calendar.State == TodaySourceState.NotConnected && Email.State == TodaySourceState.NotConnected;
}

/// <summary>The day's calendar and its events.</summary>
public sealed record TodayCalendar(TodaySourceState State, IReadOnlyList<TodayEvent> Events);

/// <summary>One calendar event.</summary>
public sealed record TodayEvent(string Id, string Title, string Start, string End, string? Location, string? MeetingUrl);

/// <summary>The day's email: the messages worth a look, and whether there are more unread.</summary>
public sealed record TodayEmail(TodaySourceState State, IReadOnlyList<TodayMessage> Messages, bool MoreUnread);

/// <summary>One message worth a look: who, what, when, why, and whether it wants an answer.</summary>
public sealed record TodayMessage(string Id, string From, string Subject, string ReceivedAt, string? Why, bool? NeedsReply);

/// <summary>A suggested action, pointing at the event or message it came from.</summary>
public sealed record TodayAction(string Id, string Title, string? Detail, string Source, string? SourceId);

/// <summary>What is next on the calendar, with a line of preparation.</summary>
public sealed record TodayNext(string Id, string Title, string Start, string End, string? Location, string? Prep);
