using Cortex.App.Call;
using Cortex.App.Composition;
using Cortex.App.DemoMode;
using Cortex.App.Modes;
using Cortex.App.Pages.Home;
using Cortex.App.Pages.Notes;
using Cortex.App.Pages.Personalize;
using Cortex.App.Pages.Personalize.Connectors;
using Cortex.App.Pages.Personalize.Notifications;
using Cortex.App.Pages.Personalize.Tree;
using Cortex.App.Pages.Recent;
using Cortex.App.Pages.Search;
using Cortex.App.Screens;
using Cortex.App.Settings;
using Cortex.App.Shared;
using Cortex.App.Shell;
using Cortex.App.Shell.Studio;
using Cortex.App.Shell.Studio.Tour;
using Cortex.App.TaskSheet;
using Cortex.App.Theme;
using Cortex.App.ViewModels;
using Cortex.App.WinUI.Bench;
using Cortex.Core.Auth;
using Cortex.Core.Features.Briefing;
using Cortex.Core.Features.Approvals;
using Cortex.Core.Features.CallHistory;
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

        var main = window = new MainWindow();
        void Marshal(Action work) => main.DispatcherQueue.TryEnqueue(() => work());
        var ui = SynchronizationContext.Current;
        // A screens run poses scripted sessions instead of calling the service.
        ICallSession calls = screensRun ? scriptedCall = new ScriptedCallSession() : built.CreateCallSession();
        var notes = new NotetakeViewModel(
            screensRun ? () => scriptedNotes ??= new ScriptedNotetakeSession() : built.CreateNotetakeSession,
            built.KeyValues, marshal: Marshal, meetings: built.CreateMeetingSession);
        var viewModel = shell = new ShellViewModel(new CallViewModel(calls, ui), signIn = new SignInViewModel(built.EmailAuth, built.Auth), notes);

        var home = viewModel.Home = new HomeViewModel(new BriefingStore(built.Http), built.Features.UserSettings,
            () => built.Auth.State is AuthState.SignedIn, () => false,
            row => viewModel.StartInIsland("home", row.Prompt), () => viewModel.Destination = ShellDestination.Recent,
            () => true, marshal: Marshal);
        var jobs = new ResearchJobsStore(built.Http);
        var recent = viewModel.Recent = new RecentViewModel(jobs, new ApprovalStore(built.Http),
            new CallHistoryStore(built.Http), new BriefingStore(built.Http), viewModel, new SchedulesStore(built.Http),
            marshal: Marshal, localMeetings: built.LocalMeetings);
        var search = viewModel.Search = new GlobalSearchViewModel(Enum.GetValues<PersonalizeLeaf>()
            .Select(leaf => new GlobalSearchSetting(leaf.ToString(), new NavTarget("personalize", PersonalizeTree.LeafKey(leaf))))
            .ToList());
        var personalize = viewModel.Personalize = new PersonalizeHubViewModel(key => key switch
        {
            "modes" => new ModesViewModel(viewModel, setting => viewModel.Open(new NavTarget("personalize", setting)), Marshal),
            "offline" => new OfflineSettingsViewModel(() => desktopControlSettings!, Marshal, userSettings: built.Features.UserSettings),
            "connected-apps" => new ConnectorsViewModel(built.Features.Connectors, Marshal),
            "notifications" => new SmsViewModel(built.Features.Profile, viewModel, uri => built.Features.Browser.Open(new Uri(uri)), Marshal),
            _ => null,
        });
        // The Studio rail, its top bar and tour store: the shell's seam for the rail (ShellView hosts the two views).
        // No page holds the island's settings, so its row is not listed.
        var studioGates = new StudioGates(Island: false, CortexComputer: viewModel.ShowsCortexComputer,
            new PersonalizeTreeGates(DesktopControl: true, Developer: BuildFlags.DebugMenuEnabled));
        var studioTree = new PersonalizeTreeViewModel(personalize, studioGates.Tree);
        var studioRail = viewModel.Studio = new StudioRailViewModel(viewModel, studioTree, studioGates);
        var studioBar = viewModel.StudioBar = new StudioTopBarViewModel(() => viewModel.StartInIsland("studio"),
            () => viewModel.Open(new NavTarget("personalize", "desktop-control")));
        var studioTour = viewModel.StudioTour = new StudioTourStore();
        // The photo booth's call runs on its own chat session, shown as the booth cover.
        var chat = new PhotoBoothChatSession();
        viewModel.BoothCall = new CallViewModel(chat, ui);
        var demoMode = new DemoModeStore(built.KeyValues, offered: built.Flags.IsEnabled(DemoModeStore.Flag), Log);
        built.DemoModeOn = () => demoMode.IsOn;
        var booth = new PhotoBoothEventMode(new PhotoBoothEventHost(built, viewModel, chat, Log),
            TimeProvider.System, Marshal, Log);
        pages = new ShellPages(home, recent, search, personalize, jobs, demoMode, booth, viewModel, built.KeyValues, Log);
        updates = new UpdateBannerViewModel(built.Updates, Marshal);

        // An installed copy sends toasts as its installation's identity.
        var toasts = new WindowsToasts(VelopackInstall.ResolveToastIdentity(Log), CortexLinks.For, Log);
        // Each part exists before what reads it: the tray (AttachDesktop) before the notifications AttachShell
        // builds on it, and every subscriber before AttachShell hands on the launch's own links.
        AttachTaskSheet(sheet, main, viewModel, built);
        AttachDesktop(main, viewModel, built, screensRun);
        AttachDemoMode(pages);
        AttachPhotoBoothEvent(main, built, pages);
        AttachShell(main, viewModel, built, sheet, toasts, screensRun);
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
}
