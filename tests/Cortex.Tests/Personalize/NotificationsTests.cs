/*
 * Tests the Notifications page: local switches persist through NotificationPreferences in a memory
 * store and are seen by a second page over the same store, answering texts is written to the
 * server profile, and blocked Windows notification access is shown with a way to open its
 * settings.
 */
using System.Text.Json.Nodes;
using Cortex.App.Pages.Personalize.Notifications;
using Cortex.Core.Features.Profile;
using Cortex.Core.Notifications;

namespace Cortex.Tests.Personalize;

public class NotificationsTests
{
    [Fact]
    public async Task Switches_are_kept_on_this_device_and_answering_texts_on_the_server()
    {
        var server = new AssistantApi();
        var profile = new ProfileStore(server.Client());
        var saved = new MemoryStore();
        var toasts = new Toasts(NotificationAccess.Allowed);
        using var page = new NotificationsViewModel(profile, new Navigator(), new NotificationPreferences(saved), toasts);
        page.Start();
        // The SMS status comes from the profile load, so the test waits for it before changing the
        // answering-texts switch.
        await Wait.Until(() => page.HasSmsStatus);

        page.NotificationsEnabled = false;
        page.ApprovalAlertsEnabled = false;
        page.AnswersTexts = true;
        await Wait.Until(() => page.AnswersTexts);

        using var again = new NotificationsViewModel(profile, new Navigator(), new NotificationPreferences(saved), toasts);
        Assert.False(again.NotificationsEnabled);
        Assert.False(again.ApprovalAlertsEnabled);
        Assert.True(again.ResearchAlertsEnabled);
        Assert.True(again.ShowsAlertsHint);
        // Answering texts is checked in the fake server's stored profile rather than on the page,
        // because that switch is kept on the server.
        Assert.True((bool)server.Profile["sms"]!["sms_conversational_enabled"]!);
        Assert.True(again.ShowsAnswerTextsUnverifiedHint);
    }

    [Fact]
    public void A_sender_blocked_in_windows_offers_its_settings()
    {
        var profile = new ProfileStore(new AssistantApi().Client());
        using var page = new NotificationsViewModel(profile, new Navigator(),
            new NotificationPreferences(new MemoryStore()), new Toasts(NotificationAccess.OffInWindowsSettings));
        Assert.Equal("Off in Windows Settings", page.AccessStatus);
        Assert.True(page.CanOpenWindowsSettings);
        Assert.True(page.ShowsAlertsHint);
    }
}
