/*
 * Builds the app shell around the main window: failure reporting in the constructor, content built
 * from cached page and cover views, sign-in state reflected into the shell and pages, the order of
 * startup, notification routing and shutdown. Page and Cover create each view on first request and
 * keep it; RebuildContent drops the cache so a new shell view gets fresh ones. Startup runs the
 * services first, then the photo booth event, the bench or a screens run. Shell events are
 * marshalled to the UI thread through the window's dispatcher, and DisposeShell tears everything
 * down once, waiting a bounded time on each async disposal.
 */
using System.ComponentModel;
using System.Text;
using System.Windows.Input;
using Cortex.App.Call;
using Cortex.App.Composition;
using Cortex.App.Island;
using Cortex.App.Modes;
using Cortex.App.Pages.Home;
using Cortex.App.Pages.Notes;
using Cortex.App.Pages.Personalize;
using Cortex.App.Pages.Recent;
using Cortex.App.Pages.Search;
using Cortex.App.Screens;
using Cortex.App.Shared;
using Cortex.App.Shell;
using Cortex.App.TaskSheet;
using Cortex.App.Theme;
using Cortex.App.Tray;
using Cortex.App.ViewModels;
using Cortex.App.WinUI.Bench;
using Cortex.Core.Audio.Devices;
using Cortex.Core.Auth;
using Cortex.Core.CallKey;
using Cortex.Core.Config;
using Cortex.Core.Desktop.Offline;
using Cortex.Core.Desktop.Offline.PhotoBooth;
using Cortex.Core.Desktop.Plan;
using Cortex.Core.Notifications;
using Cortex.Core.Screens;
using Cortex.Core.Sessions.Dictation;
using Cortex.Core.Sessions.Notetake;
using Cortex.Windows.Audio;
using Cortex.Windows.Notifications;
using Cortex.Windows.Shell;
using Cortex.Windows.Storage;
using Microsoft.UI.Dispatching;
using Microsoft.UI.Windowing;
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Input;
using Microsoft.UI.Xaml.Media;
using Microsoft.Win32;
using Windows.System;

namespace Cortex.App.WinUI;

public partial class App : Application
{
    /// <summary>
    /// The message id registered for "TaskbarCreated", which the shell broadcasts when the taskbar
    /// is recreated; the window message handler uses it to recreate the tray icon.
    /// </summary>
    private static readonly uint WmTaskbarCreated = RegisterWindowMessageW("TaskbarCreated");
    /// <summary>
    /// The push-to-talk timer interval: at 50 ms the controller and key gate tick up to 20 times a
    /// second.
    /// </summary>
    private static readonly TimeSpan PushToTalkTick = TimeSpan.FromMilliseconds(50);
    /// <summary>
    /// Collects offline sessions as they end, so FinishOfflineNotes can wait on them at shutdown.
    /// </summary>
    private readonly OfflineSessionEndings offlineEndings = new(true);

    /// <summary>
    /// RegisterWindowMessageW returns the same id for the same name in every process, which lets
    /// this window recognise the broadcast.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("user32.dll", CharSet = System.Runtime.InteropServices.CharSet.Unicode)]
    private static extern uint RegisterWindowMessageW(string name);
    private IslandHost? island;
    private DockedOrbIsland? dockedOrb;
    private TrayIcon? tray;
    private GlobalHotkey? hotkey;
    private WindowMessages? mainMessages;
    private RightKeyTapHook? tapKeys;
    /// <summary>
    /// Volatile so a read from another thread sees the latest binding ReflectTapKeys wrote; it
    /// starts as the Windows defaults.
    /// </summary>
    private volatile TapKeyBinding tapKeyBinding = WindowsKeys.Defaults;
    private CallKeyToggle? callKeyToggle;
    private CallKeyToggle? desktopModeKeyToggle;
    /// <summary>
    /// Set when the keyboard hook is refused; it drives the message the desktop settings show.
    /// </summary>
    private bool tapKeysRefused;
    private AppDesktopControlSettings? desktopControlSettings;
    private OfflineCommandSession? offline;
    private NetworkWatch? network;
    private UiStallWatch? stalls;
    /// <summary>
    /// Set once by Quit; afterwards closing the window is not cancelled and the tap keys are no
    /// longer reflected.
    /// </summary>
    private bool quitting;
    /// <summary>
    /// Whether a call or notes session was live at the last check; the mic and sound chords are
    /// only hooked while it is true.
    /// </summary>
    private bool micSessionLive;

    private DictationSession? commandDictation;
    private DesktopNotifications? notifications;
    private MeetingAppDetector? meetingOffers;
    private AudioDeviceLoss? deviceLoss;
    private ScreenViewObserver? screenViews;
    /// <summary>
    /// Makes DisposeShell run once.
    /// </summary>
    private bool shellDisposed;
    private Microsoft.UI.Xaml.Window? window;
    private AppServices? services;
    private ShellViewModel? shell;
    private ShellPages? pages;
    private ShellView? shellView;
    private TaskSheetPresenter? taskSheet;
    private SignInViewModel? signIn;
    private UpdateBannerViewModel? updates;
    /// <summary>
    /// Views made on first request by Page and Cover and kept until RebuildContent clears them.
    /// </summary>
    private HomeView? home;
    private PersonalizeView? personalize;
    private ScriptedCallSession? scriptedCall;
    private ScriptedNotetakeSession? scriptedNotes;
    private NotetakeLiveView? notesView;
    private CallView? callView;
    private CallView? boothView;
    private DetailPage? detail;
    private RecentView? recent;
    private SearchView? search;
    private PastRunsPage? pastRuns;
    private DesktopControlPage? desktopControl;
    private BenchHost? benchHost;

    /// <summary>
    /// The first-chance handler sees every exception when thrown, including ones caught later;
    /// unhandled UI exceptions are logged with the focused control, and unobserved task exceptions
    /// are logged by shape.
    /// </summary>
    public App()
    {
        InitializeComponent();
        ClipboardText.Setter = SystemClipboard.TrySet;
        AppDomain.CurrentDomain.FirstChanceException += (_, e) => UiFailureReport.Thrown(e.Exception);
        UnhandledException += (_, e) => Log(UiFailureReport.Describe(e.Exception, e.Message, Focused()));
        TaskScheduler.UnobservedTaskException +=
            (_, e) => Log($"[task] unobserved: {UiFailureReport.Shape(e.Exception)}");
        // Only when a synchronization context exists at construction is it wrapped, so work posted
        // through it that throws is reported by ReportPostedFailure.
        if (SynchronizationContext.Current is { } fromStart)
        {
            SynchronizationContext.SetSynchronizationContext(new ReportingSynchronizationContext(
                fromStart, ReportPostedFailure));
        }
    }

    private static void Log(string line) => AppLog.Write(line);

    /// <summary>
    /// A failure that reached a place nothing can observe it is written out here on its way down,
    /// together with the control that had the focus, and the log is flushed.
    /// </summary>
    private void ReportPostedFailure(Exception escaping)
    {
        Log(UiFailureReport.Describe(escaping, where: "in posted work", focus: Focused()));
        AppLog.Flush();
    }

    /// <summary>
    /// The control that had the focus when a failure came up, by type and name, and above it the
    /// nearest named control it sits in.
    /// </summary>
    private string Focused()
    {
        try
        {
            if (window?.Content?.XamlRoot is not { } root)
            {
                return "none";
            }
            if (FocusManager.GetFocusedElement(root) is not DependencyObject dependency)
            {
                return "none";
            }
            var container = dependency;
            // Climbs while the element is an unnamed FrameworkElement and has a parent. Example:
            // an unnamed focused TextBox inside a Grid named SearchBox gives "TextBox:@SearchBox";
            // a focused Button named Go gives "Button:Go", since the container is the button
            // itself.
            while (container is FrameworkElement { Name: "" } && VisualTreeHelper.GetParent(container) is { } up)
            {
                container = up;
            }
            var held = dependency as FrameworkElement;
            var heldName = held is null ? "" : held.Name;
            var list = container as FrameworkElement;
            return $"{dependency.GetType().Name}:{heldName}" +
                (list is null || list.Name.Length == 0 || ReferenceEquals(list, dependency) ? "" : $"@{list.Name}");
        }
        catch (Exception e)
        {
            // Any failure while reading the focus gives unknown with the exception's type name, so
            // the report itself does not throw.
            return $"unknown({e.GetType().Name})";
        }
    }

    /// <summary>
    /// Needs the window, shell and sign-in view model, and does nothing without them. The new shell
    /// view takes Page and Cover as factories, so views are made when first shown.
    /// </summary>
    private void BuildContent()
    {
        if (window is not { } activeWindow || shell is not { } activeShell || signIn is not { } activeSignIn)
        {
            return;
        }

        shellView = new ShellView(
            activeShell,
            Page,
            new SignInView(activeSignIn),
            Cover);
        shellView.UpdateBar.ViewModel = updates;
        // A new shell view starts without the event margin, so it is put back while the event
        // runs.
        if (eventMargin is { } eventColumn)
        {
            shellView.Margin = eventColumn;
        }
        // Shortcuts are added before the view becomes the window's content.
        AddShortcuts(activeShell);
        activeWindow.Content = shellView;
        // The caption band is painted with the theme of the page now on the window.
        TitleBarTint.Apply(activeWindow);
    }

    /// <summary>
    /// Detaches the old shell view and drops every cached page and cover view, so BuildContent and
    /// the factories make fresh ones for the new view.
    /// </summary>
    private void RebuildContent()
    {
        if (shellView is null)
        {
            return;
        }

        shellView.Detach();
        home = null;
        recent = null;
        search = null;
        pastRuns = null;
        personalize = null;
        detail = null;
        desktopControl = null;
        callView = null;
        notesView = null;
        boothView = null;
        BuildContent();
    }

    /// <summary>
    /// Connects the task sheet's presenter to the window and shell: settings and open requests are
    /// posted to the UI thread, answers and stop go to the runner, a summary that waits on the
    /// person shows after the call ends, the History surface shows the sheet, and each finished run
    /// gets a screenshot.
    /// </summary>
    private void AttachTaskSheet(RunnerTaskSheet sheet,
        Microsoft.UI.Xaml.Window main, ShellViewModel shell, AppServices services)
    {
        var presenter = new TaskSheetPresenter(main, () => main.AppWindow.IsVisible, sheet);
        taskSheet = presenter;
        presenter.DesktopControlRequested += () => shell.OpenDesktopControlCommand.Execute(null);
        presenter.SettingsRequested += () => main.DispatcherQueue.TryEnqueue(() =>
        {
            main.Activate();
            shell.Destination = ShellDestination.Desktop;
        });
        sheet.OpenRequested += () => main.DispatcherQueue.TryEnqueue(presenter.Show);
        // The person's answer to a waiting step and their stop, on the sheet or the call's card, reach the runner.
        sheet.StepAnswered += services.Runner.AnswerStep;
        sheet.StopRequested += services.Runner.Stop;
        // A summary that waits on the person appears once the call has ended.
        shell.Call.Ended += () => main.DispatcherQueue.TryEnqueue(() =>
        {
            if (sheet.Snapshot.WaitsOnPerson)
            {
                presenter.Show();
            }
        });
        // Only History is handled here; the other surfaces go to OnDesktopSurfaceRequested through
        // its own handler.
        shell.DesktopSurfaceRequested += surface =>
        {
            if (surface == DesktopSurface.History)
            {
                main.Activate();
                presenter.Show();
            }
        };
        // The screenshot runs fire and forget, tied to the run's serial.
        sheet.RunFinished += serial => _ = AttachScreenshotAsync(services, sheet, serial);
    }

    /// <summary>
    /// Captures the finished screen into the screenshots folder under the app root; after
    /// ConfigureAwait(false), AttachScreenshot may run on a thread-pool thread.
    /// </summary>
    private static async Task AttachScreenshotAsync(AppServices services, RunnerTaskSheet sheet, int serial)
    {
        var directory = Path.Combine(CortexPaths.Root, "screenshots");
        var path = await FinishedScreenshot.CaptureAsync(
            services.Hands,
            services.Runner,
            directory,
            serial,
            Log).ConfigureAwait(false);
        sheet.AttachScreenshot(serial, path);
    }

    /// <summary>
    /// Makes each cover view on first request and reuses it; null when its view model is missing.
    /// </summary>
    private FrameworkElement? Cover(ShellCover cover) => cover switch
    {
        ShellCover.Call when shell is not null => callView ??= new CallView(shell.Call),
        ShellCover.Notes when shell?.Notes is { } notes && shell.NotesCall is { } notesCall =>
            notesView ??= new NotetakeLiveView(notes, notesCall, island: shell.IslandMeeting),
        ShellCover.Booth when shell?.BoothCall is { } booth => boothView ??= new CallView(booth),
        _ => null
    };

    /// <summary>
    /// Makes each page on first request and reuses it; any destination whose dependencies are
    /// missing gives null.
    /// </summary>
    private FrameworkElement? Page(ShellDestination destination) => destination switch
    {
        ShellDestination.Home when pages is not null => home ??= new HomeView(pages.Home),
        ShellDestination.Recent when pages is not null => recent ??= new RecentView(pages.Recent),
        ShellDestination.Search when pages is not null && shell is not null => search ??= new SearchView(pages.Search, target =>
        {
            // As the rail's search does: the query is cleared and the setting opened.
            shell.ClearSearch();
            shell.Open(target);
        }),
        ShellDestination.History when shell is not null => pastRuns ??= new PastRunsPage(shell),
        ShellDestination.Settings when pages is not null && personalizeTree is not null =>
            personalize ??= new PersonalizeView(pages.Personalize, personalizeTree),
        ShellDestination.Detail when shell is not null => detail ??= new DetailPage(shell),
        ShellDestination.Desktop when shell is not null => desktopControl ??= new DesktopControlPage(
            shell,
            railInset: true,
            inTree: false),
        _ => null
    };

    /// <summary>
    /// Reflects a sign-in state change: signed-out cleanup first, then the sign-in door, the pages,
    /// the account names and the desktop state. States other than SignedIn and SignedOut call
    /// neither SignedIn nor SignedOut on the pages.
    /// </summary>
    private void ReflectAuth(AuthState state)
    {
        if (shell is null)
        {
            return;
        }

        ReflectSignedOut(state);
        // The door depends both on being signed out and on whether the photo booth event is on.
        shell.ShowsSignIn = PhotoBoothEvent.ShowsSignInDoor(state is AuthState.SignedOut, EventOn);
        if (pages is not null)
        {
            if (state is AuthState.SignedIn)
            {
                pages.SignedIn();
            }
            else if (state is AuthState.SignedOut)
            {
                pages.SignedOut();
            }
            pages.ReflectVisibility(shell.Destination, state is AuthState.SignedIn);
        }
        // The first name, else the email, else empty; empty whenever not signed in.
        shell.DisplayName = state is AuthState.SignedIn signedIn ? signedIn.Claims.FirstName ?? signedIn.Claims.Email ?? "" : "";
        // The rail's footer names the account by the same name, else by its email.
        shell.AccountName = shell.DisplayName;
        shell.AccountDetail = state is AuthState.SignedIn account ? account.Claims.Email : null;
        ReflectDesktop(state);
    }

    /// <summary>
    /// The services start before anything else; the photo booth event then starts for ordinary
    /// runs, the bench starts in bench mode, and a screens run goes last because it ends the
    /// process.
    /// </summary>
    private async Task StartAsync(ScreensOptions? screens)
    {
        await StartServicesAsync(services);
        if (screens is null && !BenchMode.IsOn)
        {
            StartPhotoBoothEvent(Environment.GetCommandLineArgs().Skip(1).ToArray(), orSaved: true);
        }
        if (BenchMode.IsOn)
        {
            StartBench();
        }
        if (screens is not null)
        {
            await RunScreensAsync(screens);
        }
    }

    /// <summary>
    /// The exit code stays 1 unless the runner returns one; a failure is logged and exits with 1.
    /// The log is flushed first because Environment.Exit ends the process.
    /// </summary>
    private async Task RunScreensAsync(ScreensOptions screens)
    {
        var code = 1;
        try
        {
            code = await new ScreensRunner(screens, window, services, shell,
                () => shellView, Page, Log,
                scriptedCall: scriptedCall, scriptedNotetake: scriptedNotes, pages: pages).RunAsync();
        }
        catch (Exception e)
        {
            Log($"[screens] failed: {e}");
        }

        AppLog.Flush();
        Environment.Exit(code);
    }

    /// <summary>
    /// Builds the services with server settings layered on the settings store; a saved server
    /// setting that AppConfig rejects is logged and its reason kept so it can be shown. The
    /// microphone comes from bench mode when set, else the mock audio mode.
    /// </summary>
    private static AppServices BuildServices(JsonSettingsStore settings, RunnerTaskSheet sheet,
        bool quiet)
    {
        var serverSettings = new ServerSettingsStore(new SettingsKeyValueStore(settings));
        var config = AppConfig.LoadWithSaved(serverSettings.AsConfigValues(), out var ignored);
        if (ignored is not null)
        {
            Log($"[config] saved server ignored: {ignored.Message}");
            serverSettings.IgnoredReason = ignored.Message;
        }
        return new AppServices(config, Log, sheet,
            FinishedScreenshot.Jpeg, settings, serverSettings, quiet,
            null,
            BenchMode.Microphone ?? MockAudioMode.Microphone,
            new WindowNumbersOverlay(Microsoft.UI.Dispatching.DispatcherQueue.GetForCurrentThread()));
    }

    /// <summary>
    /// Readies the bench: it talks over standard input and output, its rig goes into the services,
    /// work-offline and desktop control are switched on.
    /// </summary>
    private void PrepareBench(AppServices services)
    {
        // UTF8Encoding(false) writes no byte-order mark, so nothing precedes the bench's own
        // output.
        var outputWriter = new StreamWriter(Console.OpenStandardOutput(), new UTF8Encoding(false))
        {
            AutoFlush = false
        };
        var inputReader = new StreamReader(Console.OpenStandardInput(), Encoding.UTF8);
        benchHost = new BenchHost(BenchMode.Microphone!, services, new BenchHost.Controls(
            OpenBenchOffline, CloseBenchOffline, QuitBench), inputReader, outputWriter, Log);
        services.Bench = benchHost.Rig;
        services.WorkOffline.IsOn = true;
        services.DesktopSettings.DesktopControlEnabled = true;
        Log("[bench] offline, desktop control on, sign-in skipped");
    }

    /// <summary>
    /// Does nothing without a bench host or a window; otherwise minimizes the window on the UI
    /// thread and runs the bench loop on the thread pool.
    /// </summary>
    private void StartBench()
    {
        if (benchHost is null || window is null)
        {
            return;
        }

        window.DispatcherQueue.TryEnqueue(() =>
            (window.AppWindow.Presenter as OverlappedPresenter)?.Minimize());
        _ = Task.Run(benchHost.RunAsync);
    }

    /// <summary>
    /// The bench's handle on opening Talk: the open is handed over to the UI thread and the answer
    /// comes back through a completion source.
    /// </summary>
    private Task<bool> OpenBenchOffline() => OnUi(() =>
        services is not null && StartOfflineCommands(services, "bench"));

    /// <summary>
    /// Returns true only to fit OnUi's Func&lt;T&gt;; callers get a Task that completes when the
    /// stop has run on the UI thread.
    /// </summary>
    private Task CloseBenchOffline() => OnUi(() =>
    {
        StopOfflineCommands();
        return true;
    });

    /// <summary>
    /// Flushes the log before Environment.Exit ends the process with the bench's code.
    /// </summary>
    private static void QuitBench(int code)
    {
        AppLog.Flush();
        Environment.Exit(code);
    }

    /// <summary>
    /// Runs work on the UI thread and hands back its result or exception as a task.
    /// RunContinuationsAsynchronously keeps the awaiting code from running inline inside SetResult
    /// on the UI thread. If there is no window or the dispatcher refuses the work, the task faults
    /// with InvalidOperationException.
    /// </summary>
    private Task<T> OnUi<T>(Func<T> work)
    {
        var done = new TaskCompletionSource<T>(TaskCreationOptions.RunContinuationsAsynchronously);
        if (window?.DispatcherQueue.TryEnqueue(() =>
        {
            try { done.SetResult(work()); }
            catch (Exception error) { done.SetException(error); }
        }) != true)
        {
            done.SetException(new InvalidOperationException("the app's window is gone"));
        }
        return done.Task;
    }

    /// <summary>
    /// Connects the shell to the desktop: toast registration, screen view analytics, notifications
    /// with meeting offers and device loss warnings, window visibility and closing, and the shell's
    /// command events. Toasts, notifications and session switch handling are skipped on screens
    /// runs.
    /// </summary>
    private void AttachShell(Microsoft.UI.Xaml.Window main, ShellViewModel shell, AppServices services,
        RunnerTaskSheet sheet, WindowsToasts toasts, bool screens)
    {
        if (screens)
        {
            Log("[toasts] screens run; not registered");
        }
        else if (Environment.ProcessPath is { } path)
        {
            // Toasts need the running executable's path; without it they stay unregistered and
            // notifications fall back to tray balloons.
            toasts.Register(path, ExtractToastIcon());
        }
        else
        {
            Log("[toasts] the running executable's path is unknown; toasts unavailable");
        }
        screenViews = new ScreenViewObserver(shell, services.Analytics);
        if (!screens && tray is { } trayIcon)
        {
            var gate = new NotificationGate(shell, services.Notifications, Log);
            INotificationPresenter balloons = new TrayBalloons(trayIcon,
                link => main.DispatcherQueue.TryEnqueue(() => gate.Clicked(link, ShowMainWindow)));
            // Registered toasts go first with balloons as fallback; otherwise only balloons are
            // used.
            INotificationPresenter presenter = toasts.IsRegistered
                ? new FallbackPresenter(toasts, balloons)
                : balloons;
            Log(toasts.IsRegistered ? "[notify] Windows toasts, tray balloons as fallback" : "[notify] tray balloons only");
            var notesReady = notifications = new DesktopNotifications(services.Features, services.Notifications,
                services.KeyValues, shell, IsMainWindowActive, presenter, Log);
            services.DesktopResultOutlivedCall += notesReady.ShowOutlivedTask;
            notesReady.MeetingStopIsTours = () => pages?.HoldsTourMeeting ?? false;
            if (shell.Notes is { } notes)
            {
                notes.MeetingStopConfirmed += notesReady.MeetingStopped;
            }
            services.LocalMeetingNotesReady += meeting => notesReady.MeetingNotesReady(
                LocalMeetingNote.NoteId(meeting), LocalMeetingMarkdown.Title(meeting), meeting.NotesOff);
            // The probe reads the Windows microphone consent store; an offer is made only when
            // notes can begin a meeting and no call is active.
            meetingOffers = new MeetingAppDetector(
                new ConsentStoreMicProbe(null,
                    @"Software\Microsoft\Windows\CurrentVersion\CapabilityAccessManager\ConsentStore\microphone"),
                services.KeyValues,
                () => shell.Notes is { CanBeginMeeting: true } && shell.Call is { IsActive: false },
                notesReady.ShowMeetingOffer,
                null,
                Log,
                new AudioSessionOutputProbe(),
                MeetingAppDetector.OutputPollInterval);
            meetingOffers.Start();
            // AudioDeviceLoss is built on a thread-pool thread; the work it hands back is posted
            // to the UI thread.
            Task.Run(() => deviceLoss = new AudioDeviceLoss(services.AudioEndpoints, services.AudioChoice,
                presenter, gate.Allows, Log, work => main.DispatcherQueue.TryEnqueue(() => work())));
        }
        main.AppWindow.Changed += (_, e) =>
        {
            if (e.DidVisibilityChange || e.DidPresenterChange)
            {
                ReflectWindowShown();
            }
        };
        // Closing is cancelled unless quitting or in a screens run; during demo or event mode the
        // window simply stays, otherwise pending tap-key captures are cancelled and the window is
        // hidden.
        main.AppWindow.Closing += (_, e) =>
        {
            if (quitting || screensRun)
            {
                return;
            }
            e.Cancel = true;
            if (DemoLocked || EventOn)
            {
                return;
            }
            TapKeyCapture.CancelAll();
            main.AppWindow.Hide();
            ReflectWindowShown();
        };
        services.Setup.SetupRequested += () => main.DispatcherQueue.TryEnqueue(() =>
        {
            shell.HideCallForSettings();
            shell.Open(new NavTarget("personalize", "desktop-control"));
            ShowMainWindow();
        });
        shell.ProtocolLinkReceived += uri => Log($"[activation] cortex link: {uri}");
        shell.CopyRequested += target => Copy(shell, sheet, target, pages);
        shell.SignOutRequested += () => services.Auth.SignOutAsync();
        shell.DesktopSurfaceRequested += surface =>
            main.DispatcherQueue.TryEnqueue(() => OnDesktopSurfaceRequested(shell, surface));
        shell.DictationToggleRequested += () => _ = ToggleCommandDictationAsync(services, shell);
        shell.DictationStopRequested += () => commandDictation?.Stop();
        services.Updates.RestartRequested += () => main.DispatcherQueue.TryEnqueue(Quit);
        shell.CommandSubmitted += text =>
        {
            commandDictation?.Stop();
            // Any running command dictation is stopped before the text runs, with a direct intent
            // worked out for "windows".
            services.Runner.RunAsync(text, false, null, RunSurface.CommandBar, default,
                OfflineCommands.Shared.DirectIntent(text, "windows"), false);
        };
        // Records the unhandled exception with the services; any failure there is swallowed so the
        // report cannot throw from the handler.
        UnhandledException += (_, _) =>
        {
            try
            {
                services.RecordUnhandledException();
            }
            catch (Exception)
            {
            }
        };
        if (!screens)
        {
            SystemEvents.SessionSwitch += OnSessionSwitch;
        }
        // Activations from later launches are posted to the UI thread as Activate.
        if (Program.Instance is { } instance)
        {
            instance.Activated += launch => main.DispatcherQueue.TryEnqueue(() => Activate(launch));
        }
        // The first launch's own arguments, minus the executable path, are handled here.
        shell.HandleActivation(Environment.GetCommandLineArgs().Skip(1).ToArray());
    }

    /// <summary>
    /// Adds Ctrl+Shift shortcuts on the shell view. Each press is marked handled, and its command
    /// runs only outside demo and event mode and when it can execute. The hidden placement keeps
    /// the shortcut text off tooltips.
    /// </summary>
    private void AddShortcuts(ShellViewModel shell)
    {
        if (shellView is null)
        {
            return;
        }

        (VirtualKey Key, ICommand Command)[] shortcuts =
        {
            (VirtualKey.K, shell.OpenDesktopControlCommand),
            (VirtualKey.T, shell.OpenDesktopTaskCommand),
            (VirtualKey.L, shell.OpenPastRunsCommand),
            (VirtualKey.D, shell.DictateCommand),
            (VirtualKey.C, shell.CopySpokenAnswerCommand),
            (VirtualKey.R, shell.CopyLatestResultCommand),
        };
        foreach (var (key, command) in shortcuts)
        {
            var accelerator = new KeyboardAccelerator
            {
                Key = key,
                Modifiers = VirtualKeyModifiers.Control | VirtualKeyModifiers.Shift
            };
            accelerator.Invoked += (_, e) =>
            {
                e.Handled = true;
                if (!DemoLocked && !EventOn && command.CanExecute(null))
                {
                    command.Execute(null);
                }
            };
            shellView.KeyboardAccelerators.Add(accelerator);
        }
        shellView.KeyboardAcceleratorPlacementMode = KeyboardAcceleratorPlacementMode.Hidden;
    }

    /// <summary>
    /// Only on SignedOut: an active call is ended, notes are signed out and notifications cleared;
    /// the async calls are not awaited.
    /// </summary>
    private void ReflectSignedOut(AuthState state)
    {
        if (state is not AuthState.SignedOut || shell is null)
        {
            return;
        }

        if (shell.Call.IsActive)
        {
            shell.Call.EndAsync();
        }
        shell.Notes?.SignedOutAsync();
        notifications?.SignedOut();
    }

    /// <summary>
    /// A later launch's arguments: they are handled, the window is shown, and the event starts only
    /// if the arguments ask for it, since the saved setting counts only at first launch.
    /// </summary>
    private void Activate(IReadOnlyList<string> launch)
    {
        shell?.HandleActivation(launch);
        ShowMainWindow();
        StartPhotoBoothEvent(launch, false);
    }

    /// <summary>
    /// The launch source is "url" when any argument classifies as a protocol link, else "icon"; a
    /// startup failure is logged, and the auth state is reflected on the UI thread either way.
    /// </summary>
    private async Task StartServicesAsync(AppServices services)
    {
        try
        {
            var fromLink = Environment.GetCommandLineArgs().Skip(1)
                .Any(arg => ActivationLinks.Classify(arg, out _) == ActivationLinkKind.Protocol);
            await services.StartAsync(fromLink ? "url" : "icon");
        }
        catch (Exception e)
        {
            Log("[startup] " + e.GetType().Name + ": " + e.Message);
        }
        window?.DispatcherQueue.TryEnqueue(() => ReflectAuth(services.Auth.State));
    }

    /// <summary>
    /// Main and DesktopControl show the window; Dictation toggles the call's own dictation when an
    /// active call shows the pill, else chooses dictation mode. Other surfaces do nothing here.
    /// </summary>
    private void OnDesktopSurfaceRequested(ShellViewModel shell, DesktopSurface surface)
    {
        switch (surface)
        {
            case DesktopSurface.Main or DesktopSurface.DesktopControl:
                ShowMainWindow();
                return;
            case DesktopSurface.Dictation:
                if (shell.Call.IsActive && shell.Call.DictationPillShown)
                {
                    shell.Call.ToggleDictation();
                    return;
                }
                shell.ChooseMode(CortexMode.Dictation, "dictation_hotkey");
                return;
            // A desktop task starts as the desktop-mode key starts one: a call in desktop mode on the island.
            case DesktopSurface.Task when island is { } host:
                PresentCallOrOffline(() =>
                {
                    services?.NoteLaunchSource("desktop_task");
                    shell.Call.StartNextCallIn(Cortex.Wire.Voice.CallStartMode.Desktop);
                    host.PresentCall(CallKeySurface());
                }, Cortex.Wire.Voice.CallStartMode.Desktop);
                return;
        }
    }

    /// <summary>
    /// Makes the command bar's dictation session on first use and keeps it. Its changes update the
    /// shell on the UI thread; the text is copied into the command bar only while active or when
    /// back at Idle, and a completed utterance submits the bar.
    /// </summary>
    private async Task ToggleCommandDictationAsync(AppServices services, ShellViewModel shell)
    {
        if (commandDictation is null)
        {
            var session = services.CreateDictationSession();
            session.Changed += state => window?.DispatcherQueue.TryEnqueue(() =>
            {
                shell.IsDictating = state.IsActive;
                shell.DictationStatus = CommandBarText.Status(state, true);
                if (state.IsActive || state.Phase == DictationPhase.Idle)
                {
                    shell.CommandBarText = state.Text;
                }
            });
            session.UtteranceCompleted += _ => window?.DispatcherQueue.TryEnqueue(shell.SubmitCommandBar);
            commandDictation = session;
        }
        try
        {
            await commandDictation.ToggleAsync(shell.CommandBarText);
        }
        catch (Exception e)
        {
            Log("[dictation] " + e.GetType().Name + ": " + e.Message);
        }
    }

    private void ReflectWindowShown()
    {
        // Shown means visible and not minimized; any presenter other than a minimized overlapped
        // one counts.
        var shown = window is { } main && main.AppWindow.IsVisible &&
            main.AppWindow.Presenter is not OverlappedPresenter { State: OverlappedPresenterState.Minimized };
        pages?.SetWindowShown(shown);
        shell?.ReflectMainWindowShown(shown);
    }

    /// <summary>
    /// SpokenAnswer copies the last assistant entry that is not a card; any other target copies the
    /// last card, else the last job result, else the run log. Blank text is logged and not copied.
    /// </summary>
    private static void Copy(ShellViewModel shell, RunnerTaskSheet sheet, CopyTarget target, ShellPages? pages)
    {
        var text = target == CopyTarget.SpokenAnswer
            ? shell.Call.Transcript.LastOrDefault(entry => entry.Role == TranscriptRole.Assistant && !entry.IsCard)?.Text
            : shell.Call.Transcript.LastOrDefault(entry => entry.IsCard)?.Text
                ?? pages?.LastJobResult() ?? sheet.RunLogText();
        if (string.IsNullOrWhiteSpace(text))
        {
            Log($"[copy] nothing to copy for {target}");
            return;
        }
        if (!ClipboardText.TrySet(text))
        {
            Log("[copy] the clipboard is held by another process");
        }
    }

    /// <summary>
    /// The hook is reset on the thread that raised the session switch, while the push-to-talk
    /// release is posted to the UI thread.
    /// </summary>
    private void OnSessionSwitch(object sender, SessionSwitchEventArgs e)
    {
        tapKeys?.Reset();
        window?.DispatcherQueue.TryEnqueue(LetGoPushToTalk);
    }

    /// <summary>
    /// The restart flag is set first so it is in place when Quit exits.
    /// </summary>
    public void Restart()
    {
        Program.RestartOnExit = true;
        window?.DispatcherQueue.TryEnqueue(Quit);
    }

    /// <summary>
    /// Stops session work, then disposes the call, notes and services, waiting up to five seconds
    /// on each; a failure is logged so the later steps still run. The log is flushed last.
    /// </summary>
    private void DisposeShell()
    {
        if (shellDisposed)
        {
            return;
        }

        shellDisposed = true;
        SystemEvents.SessionSwitch -= OnSessionSwitch;
        commandDictation?.Stop();
        screenViews?.Dispose();
        notifications?.Dispose();
        meetingOffers?.Dispose();
        deviceLoss?.Dispose();
        if (shell is { } current)
        {
            try
            {
                // Task.Wait with a timeout returns false instead of throwing when time runs out,
                // so a slow disposal only lets shutdown move on.
                current.Call.DisposeAsync().AsTask().Wait(TimeSpan.FromSeconds(5));
            }
            catch (Exception e)
            {
                Log("[exit] call: " + e.Message);
            }
            try
            {
                current.Notes?.DisposeAsync().AsTask().Wait(TimeSpan.FromSeconds(5));
            }
            catch (Exception e)
            {
                Log("[exit] notes: " + e.Message);
            }
        }
        if (services is { } running)
        {
            try
            {
                running.DisposeAsync().AsTask().Wait(TimeSpan.FromSeconds(5));
            }
            catch (Exception e)
            {
                Log("[exit] " + e.Message);
            }
        }
        AppLog.Flush();
    }

    /// <summary>
    /// Copies the bundled icon to the app root when the copy is missing or its bytes differ, and
    /// returns that path. With no bundled icon, an existing copy is used or null; any failure is
    /// logged and gives null.
    /// </summary>
    private static string? ExtractToastIcon()
    {
        try
        {
            var bundled = Path.Combine(AppContext.BaseDirectory, "Theme", "CortexAppIcon.png");
            if (!File.Exists(bundled))
            {
                return File.Exists(ToastIcon.Path) ? ToastIcon.Path : null;
            }
            var bytes = File.ReadAllBytes(bundled);
            if (!File.Exists(ToastIcon.Path) || !File.ReadAllBytes(ToastIcon.Path).AsSpan().SequenceEqual(bytes))
            {
                Directory.CreateDirectory(CortexPaths.Root);
                File.WriteAllBytes(ToastIcon.Path, bytes);
            }
            return ToastIcon.Path;
        }
        catch (Exception e)
        {
            Log("[toasts] icon: " + e.GetType().Name + ": " + e.Message);
            return null;
        }
    }

    private static class ToastIcon
    {
        public static string Path => global::System.IO.Path.Combine(CortexPaths.Root, "toast-icon.png");
    }

    /// <summary>
    /// Shows notifications as tray balloons; a click opens the link of the last balloon shown, and
    /// nothing when that balloon had no link.
    /// </summary>
    private sealed class TrayBalloons : INotificationPresenter
    {
        private readonly TrayIcon tray;
        private NotificationLink? last;

        public TrayBalloons(TrayIcon tray, Action<NotificationLink> open)
        {
            this.tray = tray;
            tray.BalloonClicked += () =>
            {
                if (last is { } link)
                {
                    open(link);
                }
            };
        }

        public bool Show(DesktopNotification notification)
        {
            last = notification.Link;
            return tray.ShowBalloon(notification.Title, notification.Body);
        }
    }
}
