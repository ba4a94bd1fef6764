/*
 * Builds the Studio pages the way the program does. It uses real AppServices from ProgramServices
 * over a temp settings file, a network that refuses every request, and a scripted microphone. The
 * shell's notes begin sessions from meeting unless the meetings field is set. Most tests drive
 * ShellPages' guided tour, which must be attached to the services before it sees their events. The
 * tests then move tour steps through offline and meeting sessions and through service switches,
 * and read progress through Awaits, Step and the log. xUnit makes a fresh instance for each test,
 * so each gets its own directory, services and shell, torn down in DisposeAsync.
 */
using System.Collections.Concurrent;
using System.Text.Json.Nodes;
using Cortex.App.Call;
using Cortex.App.Composition;
using Cortex.App.DemoMode;
using Cortex.App.Modes.Tour;
using Cortex.App.Pages.Home;
using Cortex.App.Pages.Notes;
using Cortex.App.ViewModels;
using Cortex.Core.Config;
using Cortex.Core.Desktop.Rung0;
using Cortex.Core.Desktop.ScreenText;
using Cortex.Core.Features.Briefing;
using Cortex.Core.Features.Notetake;
using Cortex.Core.Features.Privacy;
using Cortex.Core.Features.ResearchJobs;
using Cortex.Core.Sessions.Notetake;
using Cortex.Tests.Notes;
using Cortex.Tests.PhotoBoothEvent;
using Cortex.Windows.Storage;

namespace Cortex.Tests.ShellPagesRules;

/// <summary>The Studio pages App builds once per run, over the program's own parts; the network refuses every request.</summary>
public sealed class ShellPagesTests : IAsyncLifetime
{
    /// <summary>
    /// A ready context with sign-in, the dictation key and local speech answers on and meeting
    /// recording off. Tests derive variations from it with with-expressions.
    /// </summary>
    private static readonly ModeTourContext Ready = new(SignedIn: true, DictationKeyOn: true, LocalSpeechAnswers: true, MeetingRecording: false);

    /// <summary>
    /// One temp directory per test instance; settings.json lives there and is deleted after the
    /// test.
    /// </summary>
    private readonly string root = Directory.CreateTempSubdirectory("cortex-pages-").FullName;
    /// <summary>
    /// Every part built here logs through Enqueue. The tests search this queue for tagged lines
    /// that mark background steps finishing.
    /// </summary>
    private readonly ConcurrentQueue<string> log = new();
    private readonly PhotoBoothChatSession chat = new();
    private readonly AssistantApi server = new();
    private readonly ResearchJobsStore jobs;
    private readonly FakeNotetakeSession meeting = new();
    // The PC's microphone: two utterances (speech, then 800 ms of quiet), heard once something captures.
    private readonly Microphone microphone = new((3_200, 0.5), (25_600, 0.0), (3_200, 0.5), (25_600, 0.0));
    // The meetings the shell's notes begin: the stand-in session, unless a test takes them from AppServices as App does.
    private Func<INotetakeSession>? meetings;
    private AppServices services = null!;
    private ShellViewModel shell = null!;
    private DemoModeStore demo = null!;
    private ShellPages pages = null!;
    // The tours' clock: a step's button answers once the step has been shown for a moment.
    private readonly ManualTime clock = new();

    /// <summary>
    /// jobs reads from the same server object the tests fill, so setting server.Jobs changes what
    /// the next fetch returns.
    /// </summary>
    public ShellPagesTests() => jobs = new ResearchJobsStore(server.Client());

    public Task InitializeAsync()
    {
        var settings = new JsonSettingsStore(Path.Combine(root, "settings.json"));
        // The services are given the refusing network and the scripted microphone, so anything
        // they capture or request goes through those two.
        services = ProgramServices.Build(settings, log.Enqueue, new RefusingNetwork(), microphone);
        // The shell's notes run marshalled work inline, so tour steps follow meeting changes at
        // once. They take meetings from the meetings field when it is set, and from meeting
        // otherwise.
        shell = new ShellViewModel(new CallViewModel(new PhotoBoothChatSession(), new InlineContext()), notes:
            new NotetakeViewModel(() => meeting, services.KeyValues, marshal: run => run(), meetings: () => meetings?.Invoke() ?? meeting,
                meetingEntry: () => MeetingEntry.Begins));
        var home = new HomeViewModel(new BriefingStore(new HttpClient(new RefusingNetwork())), new InMemoryUserSettings(),
            () => true, () => false, _ => { }, () => { }, () => false);
        demo = new DemoModeStore(services.KeyValues, offered: true);
        var booth = new PhotoBoothEventMode(new PhotoBoothEventHost(services, shell, chat, log.Enqueue),
            TimeProvider.System, work => work(), log.Enqueue);
        pages = new ShellPages(home, null!, null!, null!, jobs,
            demo, booth, shell, services.KeyValues, log.Enqueue, clock);
        return Task.CompletedTask;
    }

    public async Task DisposeAsync()
    {
        await services.DisposeAsync();
        await chat.DisposeAsync();
        // Deleting the temp directory can throw an IOException while a file is still held. That is
        // ignored so that cleanup never fails a test.
        try { Directory.Delete(root, recursive: true); } catch (IOException) { }
    }

    [Fact]
    public void Demo_mode_turns_work_offline_on_once_the_shells_switches_are_handed_over_and_back_off_when_it_ends()
    {
        // Starting the demo alone leaves WorkOffline off. It turns on only once
        // AttachDemoWorkOffline hands the shell's switches over, and turns off again when the demo
        // is left.
        demo.Start();
        Assert.False(shell.DesktopControlSettings.WorkOffline);

        pages.AttachDemoWorkOffline();
        Assert.True(shell.DesktopControlSettings.WorkOffline);

        demo.Leave();
        Assert.False(shell.DesktopControlSettings.WorkOffline);
    }

    [Fact]
    public void A_switch_a_tour_left_turned_in_an_earlier_run_is_put_back_on_the_shells_switches()
    {
        shell.DesktopControlSettings.WorkOffline = true;
        // The stored flip records that WorkOffline was off before a tour turned it on. Recovery
        // puts that value back on the shell and empties the stored list.
        ModeTourSwitches.Write(services.KeyValues, [new ModeTourFlip(ModeTourSwitch.WorkOffline, Was: false)]);

        pages.RecoverGuidedTourSwitches();

        Assert.False(shell.DesktopControlSettings.WorkOffline);
        Assert.Empty(ModeTourSwitches.Read(services.KeyValues));
    }

    [Fact]
    public void The_main_window_showing_or_hiding_places_the_coach_again_only_while_a_tour_card_shows()
    {
        var placed = 0;
        pages.GuidedTourPlace += () => placed++;

        // With no tour running, showing the window places nothing. With a tour card up, the
        // following show and hide together are expected to place the coach once.
        pages.SetWindowShown(true);
        Assert.Equal(0, placed);

        pages.GuidedTour.Start(ModeTours.Talk(Ready));
        pages.SetWindowShown(true);
        pages.SetWindowShown(false);
        Assert.Equal(1, placed);
    }

    [Fact]
    public void A_tour_on_the_live_shelf_starts_as_the_guided_tour_and_none_is_ready_while_it_runs()
    {
        // With no context delegate set, the shelf is the shared empty one. Once a context is given
        // it offers tours, and while one runs none of them is enabled.
        Assert.Same(TourShelf.Empty, pages.GuidedTourShelf());
        pages.GuidedTourContext = () => Ready;

        pages.StartGuidedTour(pages.GuidedTourShelf().Offers.Single(offer => offer.Tour.Id == ModeTours.DictationId));

        Assert.Equal(ModeTours.DictationId, pages.GuidedTour.Tour?.Id);
        Assert.All(pages.GuidedTourShelf().Offers, offer => Assert.False(offer.Enabled));
    }

    [Fact]
    public void A_booth_event_ends_the_running_tour()
    {
        pages.GuidedTour.Start(ModeTours.Talk(Ready));

        pages.PhotoBoothEvent.EndTour();

        Assert.False(pages.GuidedTour.IsRunning);
    }

    [Fact]
    public void The_coding_tour_moves_past_work_offline_when_the_apps_own_switch_turns_on()
    {
        // The shell's settings are rebuilt over the same services, so turning services.WorkOffline
        // on is the change that the attached tour observes.
        shell.DesktopControlSettings = new AppDesktopControlSettings(services, null, log.Enqueue, () => { }, () => null);
        pages.AttachGuidedTour(services, work => work());
        pages.GuidedTour.Start(ModeTours.Coding(Ready));
        Assert.Equal(ModeTourEvent.WorkOfflineOn, pages.GuidedTour.Awaits);

        services.WorkOffline.IsOn = true;

        Assert.Equal(ModeTourEvent.CodingStarted, pages.GuidedTour.Awaits);
    }

    [Fact]
    public async Task The_talk_tour_moves_past_its_call_when_an_offline_session_starts_listening()
    {
        // Starting an offline session that begins listening is enough to move the talk tour past
        // CallStarted to its question step. The session is stopped and its run awaited so that
        // nothing outlives the test.
        pages.AttachGuidedTour(services, work => work());
        pages.GuidedTour.Start(ModeTours.Talk(Ready with { WorkOffline = true }));
        Assert.Equal(ModeTourEvent.CallStarted, pages.GuidedTour.Awaits);

        var session = services.CreateOfflineSession();
        var run = session.StartAsync();

        Assert.Equal("Ask a question:", pages.GuidedTour.Step?.Line);
        session.Stop();
        await run.WaitAsync(TimeSpan.FromSeconds(10));
    }

    [Fact]
    public async Task A_talk_tour_started_while_the_offline_session_listens_moves_past_its_call_when_it_starts_talk()
    {
        pages.AttachGuidedTour(services, work => work());
        var session = services.CreateOfflineSession();
        var run = session.StartAsync();
        // Here the session is already listening when the tour starts, so the tour still awaits
        // CallStarted. Pressing the step's primary button moves it on, and the clock is advanced
        // by JustShownFor first because the button answers only after that delay.
        pages.GuidedTour.Start(ModeTours.Talk(Ready with { WorkOffline = true }));
        Assert.Equal(ModeTourEvent.CallStarted, pages.GuidedTour.Awaits);

        clock.Advance(ModeTourStore.JustShownFor);
        pages.GuidedTour.PrimaryCommand.Execute(null);

        Assert.Equal("Ask a question:", pages.GuidedTour.Step?.Line);
        session.Stop();
        await run.WaitAsync(TimeSpan.FromSeconds(10));
    }

    [Fact]
    public async Task The_talk_tours_open_notepad_said_to_the_offline_session_moves_its_step_to_the_next_app()
    {
        // Off Windows the Start menu has no folder, so the catalogue reads "Programs" under the working directory:
        // it lists Notepad, and not Slack.
        var shortcut = Path.Combine("Programs", "Notepad.lnk");
        // The shortcut file is empty, because only its name is needed for the catalogue's listing.
        // It is deleted once the catalogue's log line shows it was read.
        Directory.CreateDirectory("Programs");
        File.WriteAllText(shortcut, "");
        // The desktop's step is stood in by a bench rig whose steps land, as the offline command tests do.
        var steps = new List<FastIntent>();
        // The script feeds three wake-word phrases. The intent handler records each intent it
        // receives and answers done, so the recorded list shows which phrases became commands.
        services.Bench = new BenchRig(new Script("Hey Cortex, copy that", "Hey Cortex, open Notepad", "Hey Cortex, open Slack"),
            (intent, _) =>
            {
                lock (steps) steps.Add(intent);
                return Task.FromResult<FastPathResult>(new FastPathResult.Done("Done."));
            },
            (_, _) => { }, _ => new Mouth());
        services.Features.UserSettings.Set("offline.serverUrl", "about:blank");
        pages.AttachGuidedTour(services, work => work());
        pages.GuidedTour.Start(ModeTours.Talk(Ready with { WorkOffline = true }));

        var session = services.CreateOfflineSession();
        await Wait.Until(() => log.Any(line => line.StartsWith("[offline] app catalogue:")), "the app catalogue");
        File.Delete(shortcut);
        // Each wake opens listening for the next phrase. The microphone's queued utterances carry
        // the first two phrases, and the extra speech said below carries the third.
        services.WakeAudio.Woke();
        var run = session.StartAsync();
        // The copy's answer answers the question step; then Notepad opens.
        await Wait.Until(() => pages.GuidedTour.Say == "Open Slack");
        // Slack, which the catalogue does not list, is no command.
        services.WakeAudio.Woke();
        microphone.Say(3_200, 0.5);
        microphone.Say(25_600, 0.0);
        // The app missing from the catalogue is expected to count as a miss, not a step. The tour
        // stays on the open-two-apps step, and only the copy and the open of the listed app reach
        // the handler.
        await Wait.Until(() => session.State.Missed, "open Slack taken as no command");
        session.Stop();
        await run.WaitAsync(TimeSpan.FromSeconds(10));

        Assert.Equal("Open two apps. Each one opens without the assistant saying anything.", pages.GuidedTour.Step?.Line);
        lock (steps) Assert.Equal([new CopyText(), new OpenApp("notepad")], steps);
    }

    [Fact]
    public async Task A_second_talk_tour_in_the_same_run_moves_past_its_call_though_the_first_ended_while_its_session_was_on()
    {
        pages.AttachGuidedTour(services, work => work());
        var talk = ModeTours.Talk(Ready with { WorkOffline = true });
        // The visitor ends the first tour as soon as its session is on; the session ends after it.
        void EndFirst(Cortex.Core.Desktop.Offline.OfflineSessionState state)
        {
            if (!state.IsActive) return;
            services.OfflineSessionChanged -= EndFirst;
            pages.GuidedTour.End(ModeTourEndWhy.EndTour);
        }
        services.OfflineSessionChanged += EndFirst;
        pages.GuidedTour.Start(talk);
        var first = services.CreateOfflineSession();
        var firstRun = first.StartAsync();
        first.Stop();
        await firstRun.WaitAsync(TimeSpan.FromSeconds(10));

        pages.GuidedTour.Start(talk);
        var second = services.CreateOfflineSession();
        var run = second.StartAsync();

        Assert.Equal("Ask a question:", pages.GuidedTour.Step?.Line);
        second.Stop();
        await run.WaitAsync(TimeSpan.FromSeconds(10));
    }

    [Fact]
    public async Task A_tour_ended_during_its_meeting_stops_that_meeting_and_clears_the_conversation()
    {
        // Meetings come from the services here, as in the program, so ending the tour has a real
        // meeting session to stop and remove.
        meetings = services.CreateMeetingSession;
        pages.AttachGuidedTour(services, work => work());
        pages.GuidedTour.Start(ModeTours.LiveAudio(Ready with { MeetingDisclosed = false }));
        shell.Notes.BeginMeeting();
        shell.Notes.ConsentStartCommand.Execute(null);
        await Wait.Until(() => shell.Notes.RecordingMeetingId is not null);

        pages.GuidedTour.End(ModeTourEndWhy.EndTour);

        // The reset finishes in the background, so the test waits for its log line before reading
        // what it cleared.
        await Wait.Until(() => log.Any(line => line.StartsWith("[tour] reset ")), "the tour's reset");
        Assert.Contains("conversation=cleared meeting=removed", log.Single(line => line.StartsWith("[tour] reset ")));
        Assert.False(shell.Notes.HasMeetingSession);
    }

    [Fact]
    public void The_live_audio_tour_moves_past_the_recording_notice_once_the_shells_meeting_records_and_holds_it_as_its_own()
    {
        pages.AttachGuidedTour(services, work => work());
        pages.GuidedTour.Start(ModeTours.LiveAudio(Ready with { MeetingDisclosed = false }));
        Assert.Equal(ModeTourEvent.RecordingStarted, pages.GuidedTour.Awaits);

        // The person chooses Record on the notice.
        shell.Notes.BeginMeeting();
        shell.Notes.ConsentStartCommand.Execute(null);
        // Pushing a live state with an id is what counts as the meeting recording. The tour then
        // awaits separated turns, and the pages claim that meeting as the tour's own.
        meeting.Push(_ => FakeNotetakeSession.Live("m1"));

        Assert.Equal(ModeTourEvent.TurnsSeparated, pages.GuidedTour.Awaits);
        Assert.True(pages.HoldsTourMeeting);
    }

    [Fact]
    public async Task The_booth_tours_download_step_reports_the_apps_own_readying_failing_with_its_retry()
    {
        pages.AttachGuidedTour(services, work => work());

        // The booth model is not ready and every request is refused, so readying fails. The step
        // reacts by offering Retry while it still awaits BoothModelReady.
        pages.GuidedTour.Start(ModeTours.PhotoBooth(Ready with { WorkOffline = true, BoothModelReady = false }));

        await Wait.Until(() => pages.GuidedTour.HasReaction);
        Assert.Equal("Retry", pages.GuidedTour.PrimaryText);
        Assert.Equal(ModeTourEvent.BoothModelReady, pages.GuidedTour.Awaits);
    }

    [Fact]
    public void A_step_points_at_the_main_windows_part_it_names_and_nothing_without_a_tour()
    {
        var part = new PixelRect(5, 6, 7, 8);
        pages.GuidedTourIslandBounds = () => new PixelRect(1, 2, 3, 4);
        pages.GuidedTourPartBounds = asked => asked == ModeTourTarget.CallView ? part : null;
        // Without a running tour there is no target. The talk tour's first step names the call
        // view, so the part's bounds are expected, not the island's.
        Assert.Null(pages.GuidedTourTarget());

        pages.GuidedTour.Start(ModeTours.Talk(Ready));

        Assert.Equal(part, pages.GuidedTourTarget());
    }

    [Fact]
    public async Task The_last_job_result_is_the_newest_finished_jobs_summary()
    {
        Assert.Null(pages.LastJobResult());
        // Job b is the newest finished job with a non-blank summary. Job c failed and job d's
        // summary is only a space, so both are passed over though they completed later.
        server.Jobs =
        [
            Job("a", "done", "older", "2026-01-01T10:00:00Z"),
            Job("b", "done", "newest", "2026-01-02T10:00:00Z"),
            Job("c", "error", "failed later", "2026-01-03T10:00:00Z"),
            Job("d", "done", " ", "2026-01-04T10:00:00Z"),
        ];

        // The result is read from the store's fetched jobs, so it stays null until a fetch has
        // run.
        await jobs.FetchJobsAsync();

        Assert.Equal("newest", pages.LastJobResult());
    }

    /// <summary>
    /// Builds a brief job record from the id, status, summary and completion time that the
    /// last-result test varies.
    /// </summary>
    static JsonObject Job(string id, string status, string summary, string completed) => new()
    {
        ["id"] = id, ["type"] = "brief", ["status"] = status, ["summary"] = summary, ["completed_at"] = completed,
    };
}
