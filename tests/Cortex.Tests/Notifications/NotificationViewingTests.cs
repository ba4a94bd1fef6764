using Cortex.App.Composition;
using Cortex.App.Shared;
using Cortex.Core.Notifications;

namespace Cortex.Tests.Notifications;

public class NotificationViewingTests
{
    [Fact]
    public void An_open_job_in_the_active_window_counts_as_viewed()
    {
        var viewing = NotificationViewing.From(windowActive: true, callPresented: false, feedDestination: true,
            new NavTarget("job", "j-7"));
        Assert.Equal(new Viewing(true, true, NotificationLink.Job("j-7")), viewing);
    }

    [Fact]
    public void A_call_or_an_inactive_window_hides_what_is_inside_it()
    {
        var detail = new NavTarget("approvals");
        Assert.Equal(new Viewing(true, false, null), NotificationViewing.From(true, true, true, detail));
        Assert.Equal(new Viewing(false, false, null), NotificationViewing.From(false, false, true, detail));
    }

    [Fact]
    public void Only_details_a_notification_can_open_match_a_link()
    {
        Assert.Equal(NotificationLink.Job("j-1"), NotificationViewing.LinkFor(new NavTarget("recent/job", "j-1")));
        Assert.Equal(NotificationLink.Approvals, NotificationViewing.LinkFor(new NavTarget("approvals")));
        Assert.Equal(NotificationLink.Briefing("b-2"), NotificationViewing.LinkFor(new NavTarget("briefing-detail", "b-2")));
        Assert.Equal(new NotificationLink(NotificationLinkKind.Feed, null), NotificationViewing.LinkFor(new NavTarget("briefing")));
        Assert.Null(NotificationViewing.LinkFor(new NavTarget("job")));
        Assert.Null(NotificationViewing.LinkFor(new NavTarget("note", "n-1")));
        Assert.Null(NotificationViewing.LinkFor(null));
    }
}
