using Cortex.App.Call;
using Cortex.App.Composition;
using Cortex.App.DemoMode;
using Cortex.App.Modes;
using Cortex.App.Modes.Tour;
using Cortex.App.Pages.Details;
using Cortex.App.Pages.Home;
using Cortex.App.Pages.Notes;
using Cortex.App.Pages.Personalize;
using Cortex.App.Pages.Personalize.About;
using Cortex.App.Pages.Personalize.AboutYou;
using Cortex.App.Pages.Personalize.AITools;
using Cortex.App.Pages.Personalize.Preferences;
using Cortex.App.Pages.Personalize.Privacy;
using Cortex.App.Pages.Personalize.Connectors;
using Cortex.App.Pages.Personalize.Mcp;
using Cortex.App.Pages.Personalize.NextStep;
using Cortex.App.Pages.Personalize.Notifications;
using Cortex.App.Pages.Personalize.Tree;
using Cortex.App.Pages.Recent;
using Cortex.App.Pages.Search;
using Cortex.App.Screens;
using Cortex.App.Settings;
using Cortex.App.Shared;
using Cortex.App.Shared.Audio;
using Cortex.App.Shell;
using Cortex.App.Shell.Studio;
using Cortex.App.Shell.Studio.Tour;
using Cortex.App.TaskSheet;
using Cortex.App.Theme;
using Cortex.App.ViewModels;
using Cortex.App.WinUI.Bench;
using Cortex.Core.Auth;
using Cortex.Core.Desktop.Offline;
using Cortex.Core.Features.Interview;
using Cortex.Core.Features.ProfileGraph;
using Cortex.Core.Features.Reach;
using Cortex.Core.Voice.LocalAgent;
using Cortex.Core.Features.Briefing;
using Cortex.Core.Features.Approvals;
using Cortex.Core.Features.CallHistory;
using Cortex.Core.Features.Mcp;
using Cortex.Core.Features.Notetake;
using Cortex.Core.Features.ResearchJobs;
using Cortex.Core.Features.Schedules;
using Cortex.Core.Notifications;
using Cortex.Core.Screens;
using Cortex.Windows.Notifications;
using Cortex.Windows.Storage;
using Microsoft.UI.Xaml;

namespace Cortex.App.WinUI;

/// <summary>The launch: the services, the shell and its pages, the main window, then the start.</summary>
public partial class App
{
    protected override void OnLaunched(LaunchActivatedEventArgs args)
    {
        var launch = Environment.GetCommandLineArgs().Skip(1).ToArray();
        var screens = ScreensOptions.From(launch, Environment.GetEnvironmentVariable);
        screensRun = screens is not null;
        var settings = new JsonSettingsStore();
        AppearanceManager.Initialize(new SettingsKeyValueStore(settings));
        var sheet = new RunnerTaskSheet();
        var built = services = BuildServices(settings, sheet, quiet: screensRun || BenchMode.IsOn);
        if (BenchMode.IsOn)
        {
            PrepareBench(built);
        }

        // Which window opens, narrow or Studio: read once, before the window sizes itself by it.
        StudioWindow.Read(built.KeyValues, Environment.GetEnvironmentVariable(StudioWindow.EnvironmentKey));
        var main = window = new MainWindow();
        void Marshal(Action work) => main.DispatcherQueue.TryEnqueue(() => work());
        var ui = SynchronizationContext.Current;
        // A screens run poses scripted sessions instead of calling the service.
        ICallSession calls = screensRun ? scriptedCall = new ScriptedCallSession() : built.CreateCallSession();
        // Made now in a screens run, so that the screens runner poses the same session the note-taker reads.
        scriptedNotes = screensRun ? new ScriptedNotetakeSession() : null;
        Func<Cortex.Core.Sessions.Notetake.INotetakeSession> scripted = () => scriptedNotes ??= new ScriptedNotetakeSession();
        var notes = new NotetakeViewModel(
            screensRun ? scripted : built.CreateNotetakeSession,
            built.KeyValues, marshal: Marshal, meetings: screensRun ? scripted : built.CreateMeetingSession,
            // Meetings: whether one can begin now, what it offers and its spoken answers (a screens run's: the scripted page's).
            meetingEntry: built.MeetingEntry, meetingFeatures: screensRun ? NotesScreens.Features : built.MeetingFeatures,
            spokenAnswers: screensRun ? NotesScreens.SpokenAnswers : built.MeetingSpokenAnswers);
        var viewModel = shell = new ShellViewModel(new CallViewModel(calls, ui, built.Features.Browser.Open) { Devices = built.DevicePicker }, signIn = new SignInViewModel(built.EmailAuth, built.Auth), notes);

        // The notes service's sessions, which Home and Recent list and a note's page renames and deletes; the meetings
        // kept on this PC are listed for whoever is signed in (null while no one is, as a kept meeting is stamped).
        var noteService = new NotetakeService(built.Api);
        var noteHistory = new NotetakeHistoryStore(noteService);
        // Home: the shell's call start and pages, the account, the Daily briefing switch, the call history and
        // briefings it shares with Recent, and the profile its Improve cards are decided from.
        var callHistory = new CallHistoryStore(built.Http);
        var briefings = new BriefingStore(built.Http);
        var home = viewModel.Home = HomeOnShell.Build(viewModel, briefings, built.Features.UserSettings,
            () => built.Auth.State is AuthState.SignedIn, () => built.Notifications.Briefing, callHistory, built.LocalMeetings, Marshal,
            owner: () => built.Auth.CurrentUserId, notes: noteHistory, profile: built.Features.Profile);
        var jobs = new ResearchJobsStore(built.Http);
        var approvals = new ApprovalStore(built.Http);
        var recent = viewModel.Recent = new RecentViewModel(jobs, approvals,
            callHistory, briefings, viewModel, new SchedulesStore(built.Http),
            marshal: Marshal, notes: noteHistory, localMeetings: built.LocalMeetings, owner: () => built.Auth.CurrentUserId);
        // The call's stores (the task sheet, research jobs and their approvals, the local MCP servers) and its modes.
        viewModel.Call.AttachDesktop(sheet);
        viewModel.Call.AttachJobs(id => jobs.State.InProgressJobs.Concat(jobs.State.Jobs).FirstOrDefault(job => job.Id == id));
        viewModel.Call.AttachApprovals(approvals);
        viewModel.Call.AttachCoding(built.LocalMcp, () => built.Features.UserSettings.Set(LocalMcpApproval.AlwaysAllowKey, "true"));
        viewModel.ModesEnvironment = built.ReadModes;
        viewModel.ModesStore = built.KeyValues;
        // Details: a note, job, call, briefing or approval target opens its record, from the stores Recent reads.
        viewModel.DetailFactory = new DetailTargets(noteService, built.LocalMeetings, jobs, callHistory,
            briefings, approvals, viewModel, Marshal, path => System.Diagnostics.Process.Start("explorer.exe", $"/select,\"{path}\""),
            () => built.Auth.CurrentUserId, noteHistory).Open;
        // The Personalize hub's pages, one for each leaf and screen that has a view here.
        var interview = new InterviewService(built.Http);
        var version = typeof(App).Assembly.GetName().Version!;
        var personalize = viewModel.Personalize = new PersonalizeHubViewModel(key => key switch
        {
            // The mode tours are offered from the live shelf and walked as the guided tour.
            "modes" => WarmingTours(new ModesViewModel(viewModel, setting => viewModel.Open(new NavTarget("personalize", setting)), Marshal,
                () => pages?.GuidedTourShelf() ?? TourShelf.Empty, offer => pages?.StartGuidedTour(offer),
                () => _ = built.SpeechServer?.RefreshAsync(), viewModel.WindowForward)),
            "offline" => OfflinePage(built, viewModel, Marshal),
            "personal" => new AboutYouViewModel(built.Features.Profile, new PreferencesStore(interview),
                new ProfileGraphStore(built.Http), viewModel),
            "preferences" => new PreferencesViewModel(new ReachStore(built.Http, built.Features.Profile), built.Features.Profile,
                Marshal, viewModel),
            // Turning the Daily briefing on there is the work Home's briefing card offers, done.
            "notifications" => new NotificationsViewModel(built.Features.Profile, viewModel, built.Notifications,
                new ToastChannel(pageToasts!), Marshal, briefingTurnedOn: home.CompleteBriefing),
            "sms" => new SmsViewModel(built.Features.Profile, viewModel, uri => built.Features.Browser.Open(new Uri(uri)), Marshal),
            "roles" => new RolesViewModel(interview, built.Features.Profile),
            "connected-apps" => new ConnectorsViewModel(built.Features.Connectors, Marshal),
            "apps" => viewModel.Personalize.PageFor("connected-apps"),
            "desktop-control" or "dictation" => new ShellScreen(key, viewModel),
            "privacy" => Privacy(built, viewModel, Marshal),
            "mcp-connections" => new McpConnectionsViewModel(built.LocalMcp, built.LocalMcpRelay),
            // The Account leaf's About panel, over the head's own version and build (its assembly's).
            "account" => new AboutViewModel(version.ToString(3), version.Revision.ToString(),
                uri => built.Features.Browser.Open(new Uri(uri)), built.Updates, Marshal),
            "developer" when BuildFlags.DebugMenuEnabled => new AIToolsViewModel([], null, null, built.Features.UserSettings,
                (url, ct) => new LocalAgentCheck(built.Http).RunAsync(url, null, ct), Marshal,
                built.SpeechServer is { } server ? new SpeechServerSetupViewModel(server, Marshal) : null,
                new VoiceRuntimeViewModel(built.VoiceRuntime, Marshal, developer: true),
                built.CodingFolder, built.ShowCodingFolder, () => _ = built.SpeechServerIfMade?.RefreshAsync()),
            _ => null,
        });
        // A tour card coming forward warms what its tour hears through: the speech server, and the booth's model.
        ModesViewModel WarmingTours(ModesViewModel modes)
        {
            modes.TourApproached += id =>
            {
                built.SpeechServerUpForTour();
                if (id == ModeTours.PhotoBoothId) built.SpeculatePhotoBooth("tour");
            };
            return modes;
        }
        // The search finds the Personalize leaves the hub gives a page to (asked when a query names one, not at launch),
        // and the calls and conversations of the stores Recent reads.
        var search = viewModel.Search = new GlobalSearchViewModel(Enum.GetValues<PersonalizeLeaf>()
            .Select(leaf => new GlobalSearchSetting(PersonalizeTree.Title(leaf),
                new NavTarget("personalize", PersonalizeTree.LeafKey(leaf))))
            .ToList(), personalize.HasPage, callHistory, noteHistory, Marshal);
        // The Studio rail, its top bar and tour store: the shell's seam for the rail (ShellView hosts the two views).
        // No page holds the island's settings, so its row is not listed.
        var studioGates = new StudioGates(Island: false, CortexComputer: viewModel.ShowsCortexComputer,
            new PersonalizeTreeGates(DesktopControl: true, Developer: BuildFlags.DebugMenuEnabled));
        var studioTree = personalizeTree = new PersonalizeTreeViewModel(personalize, studioGates.Tree);
        // The You leaf's account and next step, from the profile and the person's apps; each step opens its page.
        void OpenLeaf(string key) => viewModel.Open(new NavTarget("personalize", key));
        studioTree.FollowProfile(built.Features.Profile, built.Features.Connectors, new McpCatalogStore(built.Http),
            new PersonalizeNextStepActions(() => OpenLeaf("personal"), () => OpenLeaf("connected-apps"),
                () => OpenLeaf("mcp-connections"), _ => Task.FromResult(McpCatalogConnectResult.Failed), () => true),
            () => built.Auth.Claims?.Email, Marshal, Log);
        var studioRail = viewModel.Studio = new StudioRailViewModel(viewModel, studioTree, studioGates);
        // The rail's Activity row counts what Recent counts (pending approvals and unread rows).
        recent.UnreadBadgeCountChanged += count => viewModel.PendingCount = count;
        // Its next-step mark is on the page of the setup step the tree leads with, and off once no step is left.
        if (studioTree.NextStep is { } next)
            next.PropertyChanged += (_, _) => studioRail.NextStep = next.MarkedPage is { } leaf ? StudioPages.From(leaf) : null;
        var studioBar = viewModel.StudioBar = new StudioTopBarViewModel(() => viewModel.StartInIsland("studio"),
            () => viewModel.Open(new NavTarget("personalize", "desktop-control")));
        var studioTour = viewModel.StudioTour = new StudioTourStore();
        // Home in Studio: the hero it leads with and Studio's home sections, whose pages the rail opens.
        if (StudioWindow.IsOn)
        {
            var hero = home.Studio = new StudioHeroViewModel(home, () => viewModel.Modes);
            // The Tour slide starts the first tour the live shelf has ready, else opens Modes & Tours, which says why.
            hero.OfferTourBy(built.Flags, Marshal);
            hero.StartTour = () =>
            {
                if (pages?.GuidedTourShelf().Offers.FirstOrDefault(offer => offer.Enabled) is { } ready)
                    pages.StartGuidedTour(ready);
                else
                    viewModel.Open(new NavTarget("personalize", "modes"));
            };
            home.StudioSections = new StudioHomeSectionsViewModel(home, built.Features.Connectors, built.Features.Profile,
                () => built.Auth.State is AuthState.SignedIn, studioRail.Open, Marshal);
        }
        // The photo booth's call runs on its own chat session, shown as the booth cover.
        var chat = new PhotoBoothChatSession();
        viewModel.BoothCall = new CallViewModel(chat, ui, built.Features.Browser.Open) { Devices = built.DevicePicker };
        // A call, a meeting or notes asked for while the booth holds the microphone is refused there, and the booth's
        // chat says why.
        viewModel.BoothBusy += () => chat.Notice(PhotoBoothChatSession.MicBusy);
        // The flags are fetched after the launch: demo mode is offered as they say, and a saved on waits for them.
        var demoMode = new DemoModeStore(built.KeyValues, offered: null, Log);
        demoMode.OfferBy(built.Flags, Marshal);
        built.DemoModeOn = () => demoMode.IsOn;
        // Demo mode starts from the Studio card's Demo slide; Home shows its front and its settings.
        home.Demo = new DemoFrontViewModel(demoMode,
            () => pages?.PosedDemoShelf ?? pages?.GuidedTourShelf() ?? TourShelf.Empty, offer => pages?.StartGuidedTour(offer), () => _ = built.SpeechServer?.RefreshAsync(),
            () => pages?.PosedDemoOnThisPc ?? DemoHere(built));
        home.DemoSettings = new DemoSettingsViewModel(viewModel,
            new AudioDevicesViewModel(built.DevicePicker, built.LevelProbe.Peak, built.SpeakerTest.Play,
                new AudioDevicePlatform(AudioDeviceText.OpenSoundSettings,
                    () => built.Features.Browser.Open(new Uri("ms-settings:sound"))), Marshal),
            new DemoModeSettingsViewModel(demoMode));
        void OfferDemo()
        {
            if (home.Studio is { } hero) hero.StartDemo = demoMode.CanStart ? () => demoMode.Start() : null;
        }
        home.PropertyChanged += (_, e) => { if (e.PropertyName == nameof(HomeViewModel.Studio)) OfferDemo(); };
        demoMode.PropertyChanged += (_, e) => { if (e.PropertyName == nameof(DemoModeStore.IsOffered)) OfferDemo(); };
        OfferDemo();
        var booth = new PhotoBoothEventMode(new PhotoBoothEventHost(built, viewModel, chat, Log),
            TimeProvider.System, Marshal, Log);
        var tours = pages = new ShellPages(home, recent, search, personalize, jobs, demoMode, booth, viewModel, built.KeyValues, Log)
        {
            GuidedTourContext = () => built.TourContext,
        };
        // The guided tour's clock ticks while a tour runs, so read steps move on and quiet ones nudge; the Modes
        // page's tour rows follow the speech server's answer and a tour starting or ending.
        var tourClock = main.DispatcherQueue.CreateTimer();
        tourClock.Interval = TimeSpan.FromSeconds(1);
        tourClock.Tick += (_, _) => tours.GuidedTour.Tick();
        void RefreshTours() => Marshal(() => (personalize.PageFor("modes") as ModesViewModel)?.RefreshTours());
        built.SpeechServerChanged += RefreshTours;
        tours.GuidedTour.Started += _ => { tourClock.Start(); RefreshTours(); };
        tours.GuidedTour.Ended += _ => { tourClock.Stop(); RefreshTours(); };
        updates = new UpdateBannerViewModel(built.Updates, Marshal);

        // An installed copy sends toasts as its installation's identity.
        var toasts = pageToasts = new WindowsToasts(VelopackInstall.ResolveToastIdentity(Log), CortexLinks.For, Log);
        // Each part exists before what reads it: the tray (AttachDesktop) before the notifications AttachShell
        // builds on it, and every subscriber before AttachShell hands on the launch's own links.
        AttachTaskSheet(sheet, main, viewModel, built);
        AttachDesktop(main, viewModel, built, screensRun);
        // The tours follow the app's own events once AttachDesktop has handed the shell its switches.
        tours.AttachGuidedTour(built, Marshal);
        AttachDemoMode(pages);
        AttachPhotoBoothEvent(main, built, pages);
        AttachShell(main, viewModel, built, sheet, toasts, screensRun);
        // Translation the call's agent asks for is handed over to the shell, which shows it and starts the pair; an MCP
        // connect link, which comes from a call, opens the MCP connections page over the call's cover, with the window
        // shown, as the other settings routes from a call do; Work offline turned on, wherever, turns Desktop control on.
        built.TranslateRequested += (request, callUp) => Marshal(() => _ = viewModel.HandOverToTranslateAsync(request, callUp, built.KeyValues));
        built.McpRequested += () => Marshal(() =>
        {
            viewModel.HideCallForSettings();
            OpenLeaf("mcp-connections");
            ShowMainWindow();
        });
        built.WorkOffline.Changed += () => WorkOfflineConsent.Switching(desktopControlSettings!, built.WorkOffline.IsOn, Log);
        // A finished call is saved to the call history on the service (Recent's), then no longer held; at sign-in the
        // translated calls still held (left open when the app closed) are offered for saving again, but for those the
        // history, fetched first, already lists.
        async Task SaveCall(CallRecord record)
        {
            if (await callHistory.SaveAsync(record)) built.CallSaved(record.Id);
        }
        async Task RecoverCalls()
        {
            try
            {
                await callHistory.FetchFromServerAsync();
            }
            catch (Exception e) when (e is not OutOfMemoryException)
            {
                Log("[history] held calls not recovered error=" + e.GetType().Name);
                return;
            }
            await built.RecoverHeldCallsAsync(id => callHistory.Records.Any(call => call.Id == id), SaveCall);
        }
        built.CallFinished += record => _ = SaveCall(record);
        built.Auth.StateChanged += state =>
        {
            if (state is AuthState.SignedIn)
                _ = RecoverCalls();
        };
        // Recent refreshes while it is the page shown, so a change of page is reflected as a change of auth is.
        viewModel.PropertyChanged += (_, e) =>
        {
            if (e.PropertyName is nameof(ShellViewModel.Destination))
            {
                pages?.ReflectVisibility(viewModel.Destination, built.Auth.State is AuthState.SignedIn);
            }
        };
        built.Auth.StateChanged += state => main.DispatcherQueue.TryEnqueue(() => ReflectAuth(state));
        // A new theme's resources are cooked into fresh views.
        AppearanceManager.Changed += RebuildContent;
        BuildContent();
        ReflectAuth(built.Auth.State);
        main.Activate();
        _ = StartAsync(screens);
    }

    // The toasts made at launch, which the notifications page asks about.
    private WindowsToasts? pageToasts;

    /// <summary>The Personalize tree the launch builds, which the rail and the Personalize page both show.</summary>
    private PersonalizeTreeViewModel? personalizeTree;

    // The privacy page, and where demo calls go on this PC now.

    private static PrivacyViewModel Privacy(AppServices built, ShellViewModel shell, Action<Action> marshal)
    {
        // The booth's saved photos show on the page, with its clear and its folder.
        var privacy = new PrivacyViewModel(built.Features.Privacy, built.Features.Profile,
            uri => built.Features.Browser.Open(new Uri(uri)), marshal)
        {
            BoothPhotos = built.PhotoBoothWall,
            OpenBoothPhotos = built.OpenPhotoBoothFolder,
        };
        privacy.AccountDeleted += () => shell.Open(new NavTarget("account-deleted"));
        return privacy;
    }

    private static DemoOnThisPc DemoHere(AppServices built)
    {
        var calls = !built.WorkOffline.IsOn ? DemoCallsGo.CloudWorkOfflineOff
            : built.Auth.State is not AuthState.SignedIn ? DemoCallsGo.CloudSignedOut
            : !built.DesktopControlOn ? DemoCallsGo.CloudDesktopControlOff
            : DemoCallsGo.ThisPc;
        var answers = built.SpeechServerIfMade?.Answers;
        var model = built.OfflineModel.Phase is LocalModelPhase.Present or LocalModelPhase.Installed
            ? built.OfflineModel.Selected.Model.Name
            : null;
        return new DemoOnThisPc(calls, answers, answers, false, model, null, null);
    }
}
