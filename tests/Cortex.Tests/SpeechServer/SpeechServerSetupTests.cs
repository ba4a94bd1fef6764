/*
 * Exercises the setup screen and store for a speech server already on disk: picking license and
 * models, a models folder with nothing usable, a stop the user asked for, and an expired,
 * unreadable or missing license. Each test builds a home folder holding only a manifest, or lays
 * out the license and models directly. It then drives the view model or the store and reads their
 * status lines. The machine's Serving flag is both what setup starts and what the readiness check
 * answers with, so it shows whether anything was actually started.
 */
using Cortex.App.Screens;
using Cortex.App.Settings;
using Cortex.Core.Desktop.Offline.LocalSpeech;
using Cortex.Core.Features.Privacy;

namespace Cortex.Tests.SpeechServer;

public class SpeechServerSetupTests
{
    /// <summary>
    /// Writes only a manifest into the home folder, with no license or models, so the server starts
    /// out needing both. Root is returned so that picked files can live outside home.
    /// </summary>
    static (SpeechServerSetupViewModel View, SpeechServerStore Store, string Root) Installed(SpeechServerDownloadScreens.Machine machine)
    {
        var root = SpeechServerScratch.Fresh();
        var home = Path.Combine(root, "olympus");
        Directory.CreateDirectory(home);
        File.WriteAllText(Path.Combine(home, "MANIFEST.json"), """{ "version": "20261101-7c1d2e3f", "licensed": true, "separate_models": true, "ryzen_ai": "1.8.0" }""");
        var setup = new SpeechServerSetup(home, machine, null, (_, _) => Task.FromResult(machine.Serving));
        var store = new SpeechServerStore(setup, new InMemoryUserSettings());
        return (new SpeechServerSetupViewModel(store), store, root);
    }

    [Fact]
    public async Task Picking_the_license_and_models_sets_the_server_up_and_starts_it()
    {
        var machine = new SpeechServerDownloadScreens.Machine();
        var (view, store, root) = Installed(machine);
        // Start reads the installed manifest before any picks and gives the first status.
        await view.Start();
        Assert.Equal("Needs your license and models", view.StatusLine);
        Assert.True(view.ActionPicksFiles);

        // The picked license and models sit outside the home folder, so the asserts below show
        // that they were copied in.
        var license = Path.Combine(root, "picked", "license.dg");
        var models = Path.Combine(root, "picked", "models");
        Directory.CreateDirectory(models);
        File.WriteAllText(license, "license");
        File.WriteAllBytes(Path.Combine(models, "flux-stt-general-en.dg"), new byte[4096]);
        view.Picked(SpeechServerPick.Binary, license);
        view.Picked(SpeechServerPick.Model, models);
        Assert.Equal("Ready to set up", view.StatusLine);
        // PickedAll sets up and starts the server without being awaited, so the test waits for the
        // Ready line.
        view.PickedAll();

        await Wait.Until(() => view.StatusLine == "Ready");
        Assert.True(machine.Serving);
        Assert.True(File.Exists(Path.Combine(store.Home, "models", "flux-stt-general-en.dg")));
        // The detail line names the loopback address the server listens on and why it started.
        Assert.StartsWith("Running at 127.0.0.1:8000. Started after setup", view.DetailLine);
        Assert.StartsWith("Copied to " + store.ModelsPath, view.ModelsValue);
        Assert.True(view.CanStop);
    }

    [Fact]
    public async Task Models_folder_without_model_files_is_named_and_nothing_is_set_up()
    {
        var machine = new SpeechServerDownloadScreens.Machine();
        var (view, store, root) = Installed(machine);
        var license = Path.Combine(root, "license.dg");
        File.WriteAllText(license, "license");
        view.Picked(SpeechServerPick.License, license);
        var notModels = Directory.CreateDirectory(Path.Combine(root, "downloads")).FullName;
        File.WriteAllText(Path.Combine(notModels, "readme.txt"), "not a model");
        // The folder holds only a text file, which the screen does not take as a model.
        view.Picked(SpeechServerPick.Models, notModels);
        view.PickedAll();
        // Recheck is awaited so the status reflects the picks before the asserts run.
        await view.Recheck();

        Assert.Equal("Needs your models: that folder has no model files from Deepgram", view.StatusLine);
        Assert.Equal("Add license and models", view.ActionLabel);
        Assert.False(store.IsSetUp);
        Assert.False(machine.Serving);
    }

    [Fact]
    public async Task A_stop_you_made_holds_until_you_start_it()
    {
        var machine = new SpeechServerDownloadScreens.Machine();
        var (view, store, root) = Installed(machine);
        // The license and model are written straight to the store's own paths, so the server can
        // start without any picks.
        Directory.CreateDirectory(store.ModelsPath);
        Directory.CreateDirectory(Path.GetDirectoryName(store.LicensePath)!);
        File.WriteAllText(store.LicensePath, "license");
        File.WriteAllBytes(Path.Combine(store.ModelsPath, "flux.dg"), new byte[16]);
        Assert.True(await store.EnsureRunningAsync(SpeechServerTrigger.Launch));

        view.StopCommand.Execute(null);
        // Stopping sets StoppedByYouAt once it is done. After that, an automatic trigger such as
        // NoAnswer may not start the server.
        await Wait.Until(() => store.StoppedByYouAt is not null);
        Assert.False(await store.EnsureRunningAsync(SpeechServerTrigger.NoAnswer));
        Assert.Equal("Stopped", view.StatusLine);
        Assert.Equal("Start", view.ActionLabel);

        // While the label reads Start, the action clears the stop and brings the server back.
        view.ActionCommand.Execute(null);
        await Wait.Until(() => view.StatusLine == "Ready");
        Assert.True(machine.Serving);
    }

    [Fact]
    public async Task An_expired_license_starts_sets_up_and_restarts_nothing_and_says_why()
    {
        var machine = new SpeechServerDownloadScreens.Machine();
        var root = SpeechServerScratch.Fresh();
        var home = Path.Combine(root, "olympus");
        Directory.CreateDirectory(Path.Combine(home, "license"));
        Directory.CreateDirectory(Path.Combine(home, "models"));
        // Unlike the other manifests, this one leaves out separate_models.
        File.WriteAllText(Path.Combine(home, "MANIFEST.json"), """{ "version": "20261101-7c1d2e3f", "licensed": true, "ryzen_ai": "1.8.0" }""");
        File.WriteAllText(Path.Combine(home, "license", "license.dg"), "expires: 2026-03-01");
        File.WriteAllBytes(Path.Combine(home, "models", "flux.dg"), new byte[16]);
        var setup = new SpeechServerSetup(home, machine, null, (_, _) => Task.FromResult(machine.Serving));
        // The manual clock is set to the day after the license's stated expiry, so the license
        // counts as expired.
        var store = new SpeechServerStore(setup, new InMemoryUserSettings(), time: new ManualTime(new(2026, 3, 2, 9, 0, 0, TimeSpan.Zero)));

        await store.SetUpAsync();
        Assert.Equal(SpeechServerStep.NotLicensed, store.Progress?.Step);
        Assert.Equal("the license expired on 2026-03-01", store.Progress?.Line);
        // Every way to a running server is refused: a launch, a restart and a request from the
        // voice runtime. Switching to Cortex starts nothing either.
        Assert.False(await store.EnsureRunningAsync(SpeechServerTrigger.Launch));
        Assert.False(await store.RestartAsync());
        Assert.False(await store.UpForVoiceRuntimeAsync(CancellationToken.None));
        store.UseCortex();
        Assert.False(machine.Serving);
        Assert.Contains(SpeechServerProblem.LicenseExpired, store.Problems);

        // An expiry that can't be read counts as expired.
        File.WriteAllText(store.LicensePath, "expires: 2099-02-30");
        // The license file is read again on each call, so rewriting it changes the answer without
        // rebuilding the store. A user action is refused as well.
        Assert.False(await store.EnsureRunningAsync(SpeechServerTrigger.UserAction));
        Assert.False(store.MayStart(SpeechServerTrigger.You));
        Assert.Equal(("the license's expiry can't be read", true), (store.Progress?.Line, store.LicenseExpired));
        Assert.False(machine.Serving);

        // With the file gone, the reason changes to a missing license, and still nothing starts.
        File.Delete(store.LicensePath);
        Assert.False(await store.EnsureRunningAsync(SpeechServerTrigger.UserAction));
        Assert.Equal("there is no license", store.Progress?.Line);
        Assert.False(machine.Serving);
    }
}
