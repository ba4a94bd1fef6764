/*
 * Drives the speech server's download from offer to install, using a real setup, store, download
 * and view models over an in-memory bundle API and fetch, and checks what the screen says after
 * each outcome. Make builds the whole chain in a fresh folder for each test. The download's
 * Installed event refreshes the store, and that refresh is how an installed server reaches the
 * setup screen. The tests cover a full install, three ways an offer can fall short, a digest
 * mismatch and an update offer.
 */
using Cortex.App.Screens;
using Cortex.App.Settings;
using Cortex.App.Shared;
using Cortex.Core.Desktop.Offline.LocalSpeech;
using Cortex.Core.Features.Privacy;
using Cortex.Wire.SpeechServer;

namespace Cortex.Tests.SpeechServer;

public class SpeechServerDownloadTests
{
    const string Version = "20261129-f3fee96f1";

    /// <summary>
    /// Everything a test may drive or inspect, returned together by Make so each test can read the
    /// layer it cares about.
    /// </summary>
    sealed record Rig(SpeechServerSetupViewModel View, SpeechServerDownloadViewModel Row, SpeechServerStore Store,
        SpeechServerDownload Download, FakeApi Api, InMemoryUserSettings Settings, string Home);

    /// <summary>
    /// The closure handed to the download captures metered, so a rig's connection stays metered or
    /// unmetered for its whole life.
    /// </summary>
    static Rig Make(Func<SpeechServerBundle> bundle, byte[] bytes, bool metered = false)
    {
        // Home is an olympus folder inside a fresh scratch directory, and the tests look for a
        // leftover archive at Home plus ".zip".
        var home = Path.Combine(SpeechServerScratch.Fresh(), "olympus");
        var machine = new SpeechServerDownloadScreens.Machine();
        var settings = new InMemoryUserSettings();
        // The last argument answers with the machine's Serving flag, so whether the server answers
        // follows the machine the test controls.
        var setup = new SpeechServerSetup(home, machine, null, (_, _) => Task.FromResult(machine.Serving));
        var store = new SpeechServerStore(setup, settings);
        var api = new FakeApi(bundle);
        var download = new SpeechServerDownload(home, api, new FakeFetch(bytes), new FileSystemSpeechServerDisk(), settings, () => metered);
        // Without this, Store.Server would stay null after the install, and the first test, which
        // waits on it, would time out.
        download.Installed += () => store.RefreshAsync();
        var row = new SpeechServerDownloadViewModel(download, store);
        return new(new SpeechServerSetupViewModel(store, download: row), row, store, download, api, settings, home);
    }

    [Fact]
    public async Task Download_goes_from_offer_to_installed_server()
    {
        var zip = SpeechServerScratch.Zip(Version);
        var rig = Make(() => SpeechServerScratch.Bundle(Version, zip), zip);
        await rig.View.Start();
        Assert.Equal(SpeechServerDownloadText.NotHere, rig.View.StatusLine);
        Assert.Equal("Download", rig.View.ActionLabel);

        // The command does not wait for the download, so the test polls the store until the server
        // appears.
        rig.View.ActionCommand.Execute(null);
        await Wait.Until(() => rig.Store.Server is not null);

        Assert.Equal(Version, rig.Store.Server.Version);
        Assert.Equal(Version, rig.Download.DownloadedVersion);
        Assert.True(File.Exists(Path.Combine(rig.Home, "olympus-local.cmd")));
        Assert.False(File.Exists(rig.Home + ".zip"));
        Assert.Equal(SpeechServerDownloadStep.Idle, rig.Row.Step);
        Assert.Equal(Version + ", downloaded", rig.Row.ServerValue);
        Assert.Equal("Needs your license and models", rig.View.StatusLine);
        // Exactly two reports reach the API, in order: started, then completed.
        Assert.Equal([SpeechServerDownloadEvent.Started, SpeechServerDownloadEvent.Completed], rig.Api.Sent.Select(sent => sent.Event));
    }

    [Fact]
    public async Task Offer_reads_refusal_no_network_and_metered_connection()
    {
        var zip = SpeechServerScratch.Zip(Version);

        // Each rig gets its own bundle source: this API refuses, the next throws as a network
        // failure would, and the last succeeds over a metered link.
        var refused = Make(() => throw new SpeechServerBundleRefused(SpeechServerBundleRefusal.NotForYou), zip);
        await refused.Download.OfferAsync();
        Assert.Equal(SpeechServerDownloadText.NotEnabled, refused.Row.Line);
        Assert.False(refused.Row.HasAction);

        var offline = Make(() => throw new HttpRequestException("no network"), zip);
        await offline.Download.OfferAsync();
        Assert.Equal(SpeechServerDownloadText.Offline, offline.Row.Line);
        Assert.Equal("Try again", offline.Row.ActionLabel);
        Assert.Equal(Tone.Warning, offline.Row.Tone);

        var metered = Make(() => SpeechServerScratch.Bundle(Version, zip), zip, metered: true);
        await metered.Download.OfferAsync();
        Assert.Equal(SpeechServerDownloadText.Metered(zip.Length), metered.Row.Line);
        // On a metered link the offer only states the size, so nothing is reported and no archive
        // is written.
        Assert.Empty(metered.Api.Sent);
        Assert.False(File.Exists(metered.Home + ".zip"));
    }

    [Fact]
    public async Task Download_that_fails_its_checksum_is_deleted_and_reported()
    {
        var zip = SpeechServerScratch.Zip(Version);
        // The served bytes stay the same while the bundle's digest is replaced, so the hash of the
        // downloaded archive cannot match it.
        var rig = Make(() => SpeechServerScratch.Bundle(Version, zip) with { Sha256 = new string('0', 64) }, zip);
        await rig.Download.DownloadAsync();

        Assert.Equal(SpeechServerDownloadText.Checksum, rig.Row.Line);
        Assert.Equal("Try again", rig.Row.ActionLabel);
        Assert.False(File.Exists(rig.Home + ".zip"));
        Assert.Null(rig.Download.DownloadedVersion);
        // The last report to the API names the reason for the failure.
        Assert.Equal("checksum", rig.Api.Sent.Last().Reason);
    }

    [Fact]
    public async Task Newer_bundle_than_the_downloaded_one_is_offered_as_an_update()
    {
        var zip = SpeechServerScratch.Zip(Version);
        var rig = Make(() => SpeechServerScratch.Bundle(Version, zip), zip);
        // Seeds the settings key for the downloaded version with a different version than the one
        // the API offers, as if an earlier bundle were installed.
        rig.Settings.Set("offline.speech_server.downloaded_version", "20261101-7c1d2e3f");
        await rig.Download.CheckForUpdateAsync();

        Assert.Equal(SpeechServerDownloadText.UpdateReady(zip.Length), rig.Row.Line);
        Assert.Equal("Update", rig.Row.ActionLabel);
    }
}
