/*
 * Builds AppServices through ProgramServices, with a JSON settings file in a temp folder pointing
 * at AssistantServer or at a port nothing listens on. The tests check how the server's flags, the
 * person's switches and offline commands combine. StartAsync reads the install's flags once per
 * launch. The person's switches stay in settings even when a server kill switch turns the feature
 * off in what runs. BenchRig supplies the desktop step and counts as signed in. Tests that need
 * speech feed a Microphone with runs of samples.
 */
using Cortex.App.Composition;
using Cortex.App.Modes;
using Cortex.App.Pages.Notes;
using Cortex.Core.Config;
using Cortex.Core.Desktop;
using Cortex.Core.Desktop.Hands;
using Cortex.Core.Desktop.Offline;
using Cortex.Core.Desktop.Rung0;
using Cortex.Core.Desktop.Runner;
using Cortex.Core.Features.Notetake;
using Cortex.Core.Voice;
using Cortex.Stubs.Assistant;
using Cortex.Windows.Storage;

namespace Cortex.Tests.CompositionRoot;

/// <summary>
/// AppServices built as the program builds it (App.BuildServices): the settings file, the saved server, a quiet
/// run, pointed at the stand-in assistant server.
/// </summary>
[Collection(nameof(NetworkPreflight))]
public sealed class AppServicesTests : IDisposable
{
    /// <summary>One utterance: speech, then 800 ms of quiet.</summary>
    static readonly (int, double)[] Utterance = [(3_200, 0.5), (25_600, 0.0)];

    /// <summary>
    /// Each test gets its own folder, which Dispose deletes with everything in it.
    /// </summary>
    readonly string folder = Directory.CreateTempSubdirectory("cortex-app-").FullName;

    public void Dispose() => Directory.Delete(folder, recursive: true);

    /// <summary>
    /// Writes the three server URLs into settings.json in this folder; the next-launch test reopens
    /// that same file.
    /// </summary>
    JsonSettingsStore SettingsAt(Uri api, Uri agent, Uri cognito) => ProgramServices.SettingsAt(folder, api, agent, cognito);

    /// <summary>App.BuildServices, quiet, with no UI behind it.</summary>
    static Cortex.App.Composition.AppServices Build(JsonSettingsStore settings, IAudioDevice? microphone = null) =>
        ProgramServices.Build(settings, microphone: microphone);

    JsonSettingsStore SettingsFor(AssistantServer server) => SettingsAt(server.Base, server.Agent, server.Cognito);

    [Fact]
    public async Task A_quiet_launch_reads_this_installs_flags_and_they_decide_what_a_call_is_offered()
    {
        await using var server = new AssistantServer();
        server.Flags["meeting_recorder"] = false;
        server.Flags["translation_mode"] = true;
        await using var services = Build(SettingsFor(server));
        services.DesktopSettings.DesktopControlEnabled = true;
        // No flags are read before StartAsync, so translate is not offered yet even though the
        // server allows it.
        Assert.False(CortexModes.Offered(CortexMode.Translate, services.ReadModes()));

        await services.StartAsync();

        // Exactly one flag read, whose query carries the anonymous id the services saved under
        // flags.anonymous_id.
        var read = Assert.Single(server.FlagReads);
        Assert.Equal("?anonymous_id=" + services.KeyValues.GetString("flags.anonymous_id"), read);
        // meeting_recorder false turns the recorder off and drops its client tool;
        // translation_mode true adds start_translation.
        Assert.False(services.MeetingRecorderOn);
        Assert.Contains("start_translation", services.ClientTools);
        Assert.DoesNotContain("meeting_recorder", services.ClientTools);
        // The modes a call offers read the same switches.
        var modes = services.ReadModes();
        Assert.True(CortexModes.Offered(CortexMode.Translate, modes));
        // Desktop control was switched on above, so the desktop mode needs no setup.
        Assert.Equal(ModeSetup.None, CortexModes.SetupFor(CortexMode.Desktop, modes));
    }

    [Fact]
    public async Task A_command_heard_offline_under_a_bench_rig_becomes_a_desktop_step_and_one_that_asks_is_left_on_a_no()
    {
        await using var server = new AssistantServer();
        // Two utterances in a row, one for each scripted command.
        await using var services = Build(SettingsFor(server), new Microphone([.. Utterance, .. Utterance]));
        var steps = new List<FastIntent>();
        var mouth = new Mouth();
        OfflineCommandSession? created = null;
        // The desktop's own step (WindowsFastPath) has no stand-in and does not run off Windows: the bench's lands.
        services.Bench = new BenchRig(new Script("Hey Cortex, copy that", "Hey Cortex, close the window"),
            (intent, _) =>
            {
                // Records each intent the desktop step receives and reports it as done.
                steps.Add(intent);
                return Task.FromResult<FastPathResult>(new FastPathResult.Done("Copied."));
            },
            (session, _) => created = session,
            _ => mouth);
        services.SetDesktopControlEnabled(true);
        var states = new List<OfflineSessionState>();
        // These handlers can fire from the session's own threads, hence the lock and Interlocked.
        services.OfflineSessionChanged += state => { lock (states) states.Add(state); };
        var answered = 0;
        services.OfflineTalkAnswered += () => Interlocked.Increment(ref answered);
        await services.StartAsync();
        Assert.True(services.OfflineCommandsMayRun);

        // No speech server here: the command is heard on this PC.
        services.Features.UserSettings.Set("offline.serverUrl", "about:blank");
        var session = services.CreateOfflineSession();
        // The wake word was just heard (the spotter's model does not run here).
        services.WakeAudio.Woke();
        // The second command asks first; a no from the island leaves the window alone.
        session.Changed += state =>
        {
            // Answers no as soon as the session asks, so the close is never carried out.
            if (state.Phase == OfflineSessionPhase.Asking) session.Answer(false);
        };
        var run = session.StartAsync();
        // Waits for three spoken answers across the two commands, then stops the session.
        await Wait.Until(() => Volatile.Read(ref answered) == 3);
        session.Stop();
        await run.WaitAsync(TimeSpan.FromSeconds(10));

        // Only the copy reaches the desktop step; the refused close never does.
        Assert.Equal([new CopyText()], steps);
        Assert.Same(session, created);
        Assert.Equal(["Should I close this window?", "Okay, I left it."], mouth.Said);
        lock (states)
        {
            Assert.Contains(states, state => state.Phase == OfflineSessionPhase.Landed);
            // The last state carries the reason from session.Stop.
            Assert.Equal("stopped", states[^1].Reason);
        }
    }

    /// <summary>A bench rig whose steps land; it stands in for sign-in.</summary>
    static BenchRig QuietBench() => new(new Script(""),
        (_, _) => Task.FromResult<FastPathResult>(new FastPathResult.Done("Done.")), (_, _) => { });

    [Fact]
    public async Task The_work_offline_and_desktop_control_switches_reach_meetings_offline_commands_and_the_call()
    {
        await using var server = new AssistantServer();
        await using var services = Build(SettingsFor(server));
        var changed = 0;
        services.DesktopControlChanged += () => changed++;
        await services.StartAsync();
        // Meetings stay on the network until work offline is switched on.
        Assert.False(services.LocalMeetingsOn);

        services.WorkOffline.IsOn = true;
        services.SetDesktopControlEnabled(true);
        // Signed out, offline commands may not run; a bench rig stands in for sign-in.
        Assert.False(services.OfflineCommandsMayRun);
        services.Bench = QuietBench();

        Assert.True(services.LocalMeetingsOn);
        Assert.True(services.OfflineCommandsMayRun);
        Assert.Contains("work_on_my_mac", services.ClientTools);
        // Only real changes raise DesktopControlChanged: on counts once, a repeated on adds
        // nothing, and off counts again.
        Assert.Equal(1, changed);

        // Switching it on again changes nothing and says nothing.
        services.SetDesktopControlEnabled(true);
        Assert.Equal(1, changed);

        services.SetDesktopControlEnabled(false);
        Assert.Equal(2, changed);
        Assert.False(services.OfflineCommandsMayRun);
        Assert.DoesNotContain("work_on_my_mac", services.ClientTools);
    }

    [Fact]
    public async Task The_servers_kill_switches_override_the_persons_own_switches_at_launch()
    {
        await using var server = new AssistantServer();
        server.Flags["mac_desktop_control"] = false;
        server.Flags["meeting_local_models"] = false;
        await using var services = Build(SettingsFor(server));
        services.Bench = QuietBench();
        services.WorkOffline.IsOn = true;
        services.SetDesktopControlEnabled(true);
        Assert.True(services.OfflineCommandsMayRun);
        Assert.True(services.LocalMeetingsOn);
        var changed = 0;
        services.DesktopControlChanged += () => changed++;

        // StartAsync reads mac_desktop_control and meeting_local_models as false. That turns
        // desktop control and local meetings off in what runs and raises one change event.
        await services.StartAsync();

        Assert.Equal(1, changed);
        Assert.False(services.DesktopControlOn);
        Assert.False(services.OfflineCommandsMayRun);
        Assert.DoesNotContain("work_on_my_mac", services.ClientTools);
        Assert.False(services.LocalMeetingsOn);
        // The person's own choice is kept for when the server lets go.
        Assert.True(services.DesktopSettings.DesktopControlEnabled);
        Assert.True(services.MeetingRecorderOn);
    }

    [Fact]
    public async Task A_launch_whose_flag_read_fails_goes_on_with_no_flags()
    {
        // With nothing listening, the flag read fails, and the launch goes on without flags.
        var nowhere = new Uri($"http://127.0.0.1:{Loopback.FreePort()}/");
        await using var services = Build(SettingsAt(nowhere, new Uri($"ws://{nowhere.Authority}/agent"), new Uri(nowhere, "cognito/")));
        services.SetDesktopControlEnabled(true);
        var changed = 0;
        services.DesktopControlChanged += () => changed++;

        // The bound turns a hanging flag read into a test failure instead of a stalled run.
        await services.StartAsync().WaitAsync(TimeSpan.FromSeconds(30));

        // No flag arrived, so desktop control stays on without an event, the recorder stays on,
        // and translation is not offered.
        Assert.Equal(0, changed);
        Assert.True(services.DesktopControlOn);
        Assert.True(services.MeetingRecorderOn);
        Assert.DoesNotContain("start_translation", services.ClientTools);
    }

    [Fact]
    public async Task A_call_that_cannot_reach_the_server_hands_over_to_the_offline_commands()
    {
        var nowhere = new Uri($"http://127.0.0.1:{Loopback.FreePort()}/");
        await using var services = Build(SettingsAt(nowhere, new Uri($"ws://{nowhere.Authority}/agent"), new Uri(nowhere, "cognito/")), new Microphone(Utterance));
        var handedOver = 0;
        services.CallStartedOffline += () => Interlocked.Increment(ref handedOver);

        // The engine cannot reach the voice service, so it hands over to offline commands, exactly
        // once.
        await services.CreateEngine().StartAsync().WaitAsync(TimeSpan.FromSeconds(30));

        Assert.Equal(1, handedOver);
    }

    [Fact]
    public async Task A_calls_start_frame_names_the_client_tools_it_offers_the_agent()
    {
        await using var server = new AssistantServer();
        await using var services = Build(SettingsFor(server), new Microphone(Utterance));
        services.SetDesktopControlEnabled(true);

        await using var engine = services.CreateEngine();
        await engine.StartAsync().WaitAsync(TimeSpan.FromSeconds(30));
        await Wait.Until(() => server.Types.Contains("start"));

        // The start frame lists the same tools as services.ClientTools, in the same order.
        var offered = server.Last("start").GetProperty("client_tools").EnumerateArray().Select(tool => tool.GetString());
        Assert.Contains("work_on_my_mac", offered);
        Assert.Equal(services.ClientTools, offered);
    }

    [Fact]
    public async Task The_next_launch_asks_for_the_same_installs_flags_and_keeps_the_persons_switches()
    {
        await using var server = new AssistantServer();
        // The first launch is disposed before the second opens the same settings.json.
        await using (var first = Build(SettingsFor(server)))
        {
            await first.StartAsync();
            first.SetDesktopControlEnabled(true);
            first.WorkOffline.IsOn = true;
        }

        // A new run reads the settings file afresh.
        await using var next = Build(new JsonSettingsStore(Path.Combine(folder, "settings.json")));
        await next.StartAsync();

        // Two reads with a single distinct query show that the anonymous id lasted across
        // launches.
        Assert.Equal(2, server.FlagReads.Count);
        Assert.Single(server.FlagReads.Distinct());
        Assert.True(next.DesktopControlOn);
        Assert.True(next.LocalMeetingsOn);
    }

    [Fact]
    public async Task A_meeting_begins_through_the_note_taker_given_the_entry_the_services_give()
    {
        var nowhere = new Uri($"http://127.0.0.1:{Loopback.FreePort()}/");
        await using var services = Build(SettingsAt(nowhere, new Uri($"ws://{nowhere.Authority}/agent"), new Uri(nowhere, "cognito/")), new Microphone(Utterance));
        services.KeyValues.SetString(NotetakeViewModel.MeetingDisclosureKey, "true");
        // The marshal runs the work inline, so the view model's updates happen on the test thread.
        var notes = new NotetakeViewModel(services.CreateNotetakeSession, services.KeyValues, marshal: run => run(),
            meetings: services.CreateMeetingSession, meetingEntry: services.MeetingEntry,
            meetingFeatures: services.MeetingFeatures, spokenAnswers: services.MeetingSpokenAnswers);
        try
        {
            // Signed out, a meeting is not offered while the network is up, and begins while it looks down.
            NetworkPreflight.LooksOffline(() => true);
            Assert.Equal(MeetingEntry.Closed, notes.MeetingEntry);
            NetworkPreflight.LooksOffline(() => false);
            Assert.True(notes.CanBeginMeeting);

            notes.BeginMeeting();

            Assert.True(notes.IsMeetingRunning && !notes.NeedsConsent);
            Assert.False(notes.CanBeginMeeting);
            await notes.EndAsync(false);
        }
        finally
        {
            // Passing null resets the preflight answer, even when an assertion failed.
            NetworkPreflight.LooksOffline(null);
        }
    }
}

/// <summary>A test of the meeting's entry sets NetworkPreflight's kept answer, which every AppServices reads: the
/// composition root's tests run apart from the others.</summary>
[CollectionDefinition(nameof(NetworkPreflight), DisableParallelization = true)]
public sealed class NetworkPreflightCollection;
