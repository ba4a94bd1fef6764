/*
 * Tests the SMS page over a profile with a verified phone and texts on: switching texts off is
 * saved to the server and read back, the reply number copies, a refused save reverts the switch
 * with an error, and switches send nothing before the profile loads.
 */
using System.Text.Json.Nodes;
using Cortex.App.Pages.Personalize.Notifications;
using Cortex.Core.Features.Profile;

namespace Cortex.Tests.Personalize;

public class SmsTests
{
    static AssistantApi Server() => new()
    {
        Profile = new JsonObject
        {
            ["name"] = "Ada",
            ["phone"] = "+15550100123",
            ["sms"] = new JsonObject { ["phone_verified"] = true, ["sms_enabled"] = true, ["sms_reply_number"] = "+15550100999" },
        },
    };

    [Fact]
    public async Task Turning_texts_off_is_saved_and_read_back_and_the_number_copies()
    {
        var server = Server();
        var profile = new ProfileStore(server.Client());
        string? copied = null;
        var saves = 0;
        // The copy and saved callbacks record the copied text and count finished saves, so the
        // test can wait for the save itself.
        using var sms = new SmsViewModel(profile, new Navigator(), _ => { }, copy: text => { copied = text; return true; }, saved: () => saves++);
        sms.Start();
        await Wait.Until(() => sms.IsLoaded);
        Assert.True(sms.SendsTexts);

        sms.SendsTexts = false;
        await Wait.Until(() => saves == 1);
        Assert.False(sms.SendsTexts);
        // A separate store reloads from the server to prove the change was stored there.
        var reread = new ProfileStore(server.Client());
        await reread.LoadAsync();
        Assert.False(reread.Sms!.SmsEnabled);

        sms.CopyNumberCommand.Execute(null);
        Assert.Equal("+15550100999", copied);
        Assert.True(sms.Copied);
        // Once texts are off, the page shows the replies-off hint.
        Assert.True(sms.ShowsRepliesOffHint);
    }

    [Fact]
    public async Task A_refused_save_says_so_and_the_switch_goes_back()
    {
        var server = Server();
        server.Refuse.Add("PATCH v1/profile/sms");
        var profile = new ProfileStore(server.Client());
        using var sms = new SmsViewModel(profile, new Navigator(), _ => { });
        sms.Start();
        await Wait.Until(() => sms.IsLoaded);

        sms.AnswersTexts = true;
        await Wait.Until(() => sms.HasSaveError);
        Assert.Equal("Couldn't save changes.", sms.SaveError);
        Assert.False(sms.AnswersTexts);
    }

    [Fact]
    public void Switches_do_nothing_before_the_profile_loads()
    {
        var server = Server();
        using var sms = new SmsViewModel(new ProfileStore(server.Client()), new Navigator(), _ => { });
        sms.SendsTexts = false;
        // Changing a switch before Start has loaded the profile sends no request.
        Assert.Empty(server.Requests);
    }
}
