/*
 * Tests the offline settings page. The first test drives the model download from the page:
 * readiness goes from needing the model, to getting ready at 50 percent while ModelDisk waits at
 * its gate, to ready. It then checks that the Work offline and meeting upload toggles write
 * through to the settings and to the per-account upload choice. The second test checks that the
 * speech server address is stored only when it points at this computer.
 */
using Cortex.App.Settings;
using Cortex.Core.Desktop.Offline;
using Cortex.Core.Features.Privacy;
using Cortex.Core.Sessions.Notetake;
using Tone = Cortex.App.Shared.Tone;

namespace Cortex.Tests.Offline;

public class OfflineSettingsTests
{
    static readonly LocalModelOffer Model = new(new LocalModel("qwen3-1.7b", "Qwen3 1.7B", 1_100_000_000));

    [Fact]
    public async Task Page_downloads_the_model_turns_work_offline_on_and_saves_meeting_uploads()
    {
        var settings = new InMemoryDesktopControlSettings { DesktopControlEnabled = true, LocalSpeech = new(true, false, false) };
        var disk = new ModelDisk();
        var choice = new LocalMeetingUploadChoice(new MemoryStore());
        int uploads = 0;
        using var page = new OfflineSettingsViewModel(() => settings,
            userSettings: new InMemoryUserSettings(),
            model: new OfflineModelViewModel(new OfflineModelRow([Model], disk, new MemoryStore())),
            meetingUploads: choice, signedInAs: () => "ann", uploadMeetings: () => uploads++,
            environment: _ => null);
        page.Start();
        // Awaited so the local speech check has finished before readiness is read.
        await page.CheckLocalSpeechAsync();

        Assert.Equal((DesktopControlText.OfflineNeedsModel(1_100_000_000), "Download"), (page.ReadinessLine, page.ActionLabel));
        page.ActionCommand.Execute(null);
        // The 50 comes from ModelDisk's halfway report, and progress shows while the download
        // waits at the gate.
        Assert.Equal((DesktopControlText.OfflineGettingReady(50), true), (page.ReadinessLine, page.ShowsProgress));
        disk.Gate.SetResult();
        await Wait.Until(() => page.ReadinessLine == DesktopControlText.OfflineReady);
        Assert.Equal((DesktopControlText.OfflineReady, "Ready"), (page.ReadinessLine, page.ModelLine));

        page.WorkOffline = true;
        // Turning uploads on while "ann" is signed in stores true for that account and triggers
        // one upload.
        page.UploadsMeetings = true;
        Assert.Equal((true, true, 1), (settings.WorkOffline, choice.For("ann"), uploads));
    }

    [Fact]
    public async Task Speech_server_address_must_be_on_this_computer()
    {
        var user = new InMemoryUserSettings();
        var settings = new InMemoryDesktopControlSettings { DesktopControlEnabled = true, LocalSpeech = new(false, true, true, false) };
        using var page = new OfflineSettingsViewModel(() => settings, userSettings: user, environment: _ => null);
        page.Start();

        // A bare host and port is saved as an http URL with a trailing slash, and the check leaves
        // the tone at Warning.
        page.SpeechServer = "127.0.0.1:9000";
        await page.CheckLocalSpeechAsync();
        Assert.Equal("http://127.0.0.1:9000/", user.Get("offline.serverUrl"));
        Assert.Equal(Tone.Warning, page.SpeechServerTone);

        // An address that isn't on this computer raises an error and leaves the saved address
        // unchanged.
        page.SpeechServer = "http://example.com";
        Assert.True(page.HasSpeechServerError);
        Assert.Equal("http://127.0.0.1:9000/", user.Get("offline.serverUrl"));

        // A blank address clears the saved one.
        page.SpeechServer = " ";
        Assert.Null(user.Get("offline.serverUrl"));
    }
}
