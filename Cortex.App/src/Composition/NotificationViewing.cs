using Cortex.App.Shared;
using Cortex.Core.Notifications;

namespace Cortex.App.Composition;

// What the user is looking at when a notification lands:
//   - the window inactive or a call presented over it: nothing inside the
//     window counts as viewed;
//   - otherwise the feed's destination and any open detail view count.
public static class NotificationViewing
{
    /// <summary>
    /// With a call presented over an active window, Viewing still records the window as active, but
    /// no feed or detail counts.
    /// </summary>
    public static Viewing From(bool windowActive, bool callPresented, bool feedDestination, NavTarget? detail) => windowActive && !callPresented
        ? new Viewing(true, feedDestination, LinkFor(detail))
        : new Viewing(windowActive, false, null);

    // The notification link matching an open detail view; null when none does.
    public static NotificationLink? LinkFor(NavTarget? target) => target?.Kind switch
    {
        "job" or "recent/job" when target.Id is { } id => NotificationLink.Job(id),
        "approvals" => NotificationLink.Approvals,
        "briefing-detail" when target.Id is { } id => NotificationLink.Briefing(id),
        "briefing" => new NotificationLink(NotificationLinkKind.Feed, target.Id),
        _ => null,
    };
}
