/*
 * Checks demo mode across launches and pages, using an in-memory key store for saved state. The
 * store turns on only while it is offered and can lock. It comes back after a restart only while
 * resume is on, or once fetched flags offer it again. The front page turns readiness and gaps into
 * text, and the settings page runs a sound check only while shown. Work offline saves what it
 * turned on and turns it back off.
 */
using Cortex.App.DemoMode;
using Cortex.App.Modes;
using Cortex.App.Modes.Tour;
using Cortex.App.Settings;
using Cortex.App.Shared.Audio;
using Cortex.App.ViewModels;
using Cortex.Core.Audio.Devices;
using Cortex.Tests.CallSession;
using Cortex.Tests.Modes;

namespace Cortex.Tests.Shell;

/// <summary>Demo mode: its saved switch and settings, its front page, its settings page and Work offline.</summary>
public sealed class DemoModeTests
{
    /// <summary>The platform's device list, faked: the seam the picker reads endpoints through.</summary>
    private sealed class Endpoints : IAudioEndpointCatalog
    {
        public List<AudioEndpoint> Microphones { get; } = [];

        /// <summary>
        /// Microphones are empty unless added, so the default is null; speakers always list one
        /// device with no default.
        /// </summary>
        public AudioEndpoints List(AudioFlow flow) => flow == AudioFlow.Microphone
            ? new(Microphones, Microphones.FirstOrDefault())
            : new([new AudioEndpoint("spk", "Speakers")], null);
    }

    [Fact]
    public void Demo_mode_is_saved_comes_back_after_a_restart_only_while_resume_is_on_and_ends_with_its_flag()
    {
        var keys = new MemoryStore();
        var log = new List<string>();
        var store = new DemoModeStore(keys, offered: true, log.Add);
        var settings = new DemoModeSettingsViewModel(store);
        Assert.True(settings.IsOffered);
        Assert.True(store.Start());
        // Starting saves "1" under OnKey, so a new store over the same keys reads as on.
        Assert.Equal("1", keys.GetString(DemoModeStore.OnKey));
        Assert.True(new DemoModeStore(keys, offered: true).IsOn);

        settings.Resumes = false;
        // Turning resume off saves "0", and the next launch reads as off and clears the saved on.
        Assert.Equal("0", keys.GetString(DemoModeStore.ResumeKey));
        var relaunched = new DemoModeStore(keys, offered: true, log.Add);
        Assert.False(relaunched.IsOn);
        Assert.Null(keys.GetString(DemoModeStore.OnKey));

        Assert.True(relaunched.Start());
        // Withdrawing the offer turns demo mode off and stops it starting, and a store that cannot
        // lock never starts.
        relaunched.IsOffered = false;
        Assert.False(relaunched.IsOn);
        Assert.False(relaunched.Start());
        Assert.False(new DemoModeStore(keys, offered: true, canLock: false).Start());
        Assert.Equal(["[demo] on", "[demo] off at launch resume=off can_lock=True offered=True", "[demo] on", "[demo] off, flag off"], log);
    }

    [Fact]
    public async Task Demo_mode_is_offered_once_the_flags_are_fetched_and_a_saved_on_waits_for_them_after_a_restart()
    {
        var keys = new MemoryStore();
        var server = new AssistantApi { Flags = new() { [DemoModeStore.Flag] = true } };
        async Task<DemoModeStore> Launch()
        {
            var flags = new Cortex.Core.Flags.FeatureFlagStore(server.Client(), keys);
            // With offered null the store waits for flags, so it cannot start until the sync
            // delivers them.
            var demo = new DemoModeStore(keys, offered: null);
            demo.OfferBy(flags, action => action());
            Assert.False(demo.CanStart);
            await flags.EnsureAnonymousSyncAsync();
            return demo;
        }

        var store = await Launch();
        Assert.True(store.Start());
        var relaunched = new DemoModeStore(keys, offered: null);
        // Without flags a relaunch reads as off but keeps the saved "1", so a later launch with
        // flags brings it back.
        Assert.Equal((false, "1"), (relaunched.IsOn, keys.GetString(DemoModeStore.OnKey)));
        relaunched = await Launch();
        Assert.True(relaunched.IsOn);
        // Leaving clears the saved on.
        relaunched.Leave();
        Assert.False(relaunched.IsOn);
        Assert.Null(keys.GetString(DemoModeStore.OnKey));
    }

    [Fact]
    public void The_front_page_is_ready_only_with_calls_speech_and_a_model_here_and_says_what_holds_every_tour()
    {
        var store = new DemoModeStore(new MemoryStore(), offered: true);
        // Calls go to the cloud while signed out, which makes the page not ready and gives the
        // warning below.
        var here = new DemoOnThisPc(DemoCallsGo.CloudSignedOut, null, null, false, null, null, null);
        // A speech gap holding three tours blocks every tour and stops Dictate from starting.
        var shelf = TourShelf.Empty with { Gaps = [new TourGap(TourPart.Speech, ["Dictation", "Live audio", "Talk"])] };
        var checks = 0;
        var front = new DemoFrontViewModel(store, () => shelf, _ => { }, () => checks++, () => here);

        front.Shown();
        Assert.Equal((DemoReadiness.NotReady, "Not signed in, so calls use the cloud"), (front.Readiness, front.Warning));
        Assert.Equal("The speech server isn't running, so the tours can't start yet.", front.Blocked);
        Assert.False(front.Dictate.CanStart);

        here = new DemoOnThisPc(DemoCallsGo.ThisPc, true, true, true, "Llama", null, "NPU");
        // A tick rereads what is on this PC, so the page turns Ready without being shown again.
        front.Tick();
        Assert.Equal((DemoReadiness.Ready, true, true), (front.Readiness, front.ShowsWifiLine, front.ShowsCloudSent));
        Assert.Equal(["Deepgram Flux, on the NPU", "Deepgram Aura, on this PC", "Llama, on the NPU"], front.Parts.Select(part => part.Value));
        Assert.Equal("The Dictation tour needs the speech server on this PC", DemoModeText.Missing(CortexMode.Dictate, shelf with { Gaps = [new TourGap(TourPart.Speech, ["Dictation"])] }));
        for (var tick = 0; tick < 5; tick++) front.Tick();
        // The check callback runs twice over Shown and six ticks and a third time on the seventh,
        // so it does not run on every tick.
        Assert.Equal(2, checks);
        front.Tick();
        Assert.Equal(3, checks);
    }

    [Fact]
    public async Task The_demo_settings_page_shows_behind_the_lock_runs_its_sound_check_while_shown_and_work_offline_goes_back()
    {
        await using var rig = new CallRig();
        var shell = ShellNavigationTests.Shell(rig);
        var endpoints = new Endpoints();
        var sound = new AudioDevicesViewModel(new AudioDevicePicker(endpoints, new AudioDeviceChoice(new MemoryStore())));
        var page = new DemoSettingsViewModel(shell, sound, new DemoModeSettingsViewModel(new DemoModeStore(new MemoryStore(), true)));

        shell.ShowsDemoSettings = true;
        // Asking to show the page does nothing until the shell allows it; after that the same
        // request shows it.
        Assert.False(page.IsShown);
        shell.DemoAllows = (_, _) => true;
        shell.ShowsDemoSettings = true;
        Assert.True(page.IsShown);
        Assert.Equal(DemoModeText.MicrophoneLine, page.MicrophoneLine);
        // Showing runs the sound check through an inline dispatcher; with no microphone it warns
        // and shows no level.
        page.Shown(action => action());
        Assert.Equal((AudioDevicesViewModel.NoMicrophone, true, AudioDevicesViewModel.NoLevel), (page.MicrophoneLine, page.MicrophoneWarns, page.LevelLine));
        // Hiding restores the page's default microphone and speaker lines.
        page.Hidden();
        Assert.Equal((DemoModeText.MicrophoneLine, DemoModeText.SpeakerLine), (page.MicrophoneLine, page.SpeakerLine));
        Assert.Contains("Right Ctrl", page.CallKeyLine);

        var keys = new MemoryStore();
        var settings = new InMemoryDesktopControlSettings();
        var offline = new DemoWorkOffline(keys, _ => { });
        offline.Follow(true);
        offline.Attach(settings);
        Assert.True(settings.WorkOffline);
        // Following on while attached turns Work offline on and saves two keys, one of them for
        // desktop control.
        Assert.Equal([DemoWorkOffline.TurnedOnKey, DemoWorkOffline.TurnedDesktopControlOnKey], keys.Values.Keys);
        settings.DesktopControlEnabled = true;
        offline.Follow(false);
        // Following off turns both settings off and clears every saved key.
        Assert.Equal((false, false), (settings.WorkOffline, settings.DesktopControlEnabled));
        Assert.Empty(keys.Values);
    }
}
