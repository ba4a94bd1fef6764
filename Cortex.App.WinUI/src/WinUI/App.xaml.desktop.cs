/*
 * Wires the desktop side of the app: demo mode locking, the offline nudge, banner and speech
 * runtime hooks, the island (a docked orb or an island window), the global hotkey, the keyboard
 * tap-key hook, the wake word and offline command sessions. Every call start passes through
 * PresentCallOrOffline, which may route it to the booth or to an offline session instead. The
 * single offline session lives in the offline field, and each session's handlers check it is still
 * current before acting. Window messages bring resume handling and tray recreation, and
 * DisposeDesktop releases the hooks, the island and the tray.
 */
using System.ComponentModel;
using Cortex.App.Call;
using Cortex.App.Composition;
using Cortex.App.Island;
using Cortex.App.Modes;
using Cortex.App.Pages.Notes;
using Cortex.App.Pages.Personalize.Connectors;
using Cortex.App.RunHistory;
using Cortex.App.Settings;
using Cortex.App.Shared;
using Cortex.App.Shell.Studio;
using Cortex.App.Theme;
using Cortex.App.Tray;
using Cortex.App.ViewModels;
using Cortex.Core.Audio;
using Cortex.Core.Auth;
using Cortex.Core.CallKey;
using Cortex.Core.Desktop.Link;
using Cortex.Core.Desktop.Offline;
using Cortex.Core.Desktop.Offline.VoiceRuntime;
using Cortex.Core.Features.Connectors;
using Cortex.Windows.Audio;
using Cortex.Windows.Net;
using Cortex.Windows.Shell;
using Cortex.Wire.Meetings;
using Cortex.Wire.Voice;
using Microsoft.UI.Dispatching;
using Microsoft.UI.Windowing;
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Automation.Peers;
using WinRT.Interop;

namespace Cortex.App.WinUI;

public partial class App
{
    /// <summary>
    /// The power broadcast message and its two resume codes, which the window message handler turns
    /// into OnResumed.
    /// </summary>
    private const uint WmPowerBroadcast = 0x218;
    private const nint PbtResumeSuspend = 7;
    private const nint PbtResumeAutomatic = 18;

    /// <summary>
    /// While true the island is unavailable, tap keys are not set up and closing the window is
    /// allowed.
    /// </summary>
    private bool screensRun;
    /// <summary>
    /// Follows the main window's Activated events; IsMainWindowActive also needs the window to be
    /// visible.
    /// </summary>
    private bool mainActive;

    private bool DemoLocked => pages?.DemoMode.IsOn ?? false;

    /// <summary>
    /// Reflects demo mode now and on each IsOn change, bringing the main window up while demo mode
    /// is on, and lets the studio rail's leave request end demo mode.
    /// </summary>
    private void AttachDemoMode(ShellPages composition)
    {
        composition.DemoMode.PropertyChanged += (_, e) =>
        {
            if (e.PropertyName != "IsOn")
            {
                return;
            }
            ReflectDemoLock();
            if (DemoLocked)
            {
                ShowMainWindow();
            }
        };
        if (shell?.Studio is { } studio)
        {
            studio.LeaveRequested += composition.DemoMode.Leave;
        }
        ReflectDemoLock();
        if (DemoLocked)
        {
            ShowMainWindow();
        }
    }

    /// <summary>
    /// The update banner is held while demo mode is on.
    /// </summary>
    private void ReflectDemoLock()
    {
        if (updates is { } banner)
        {
            banner.IsHeld = DemoLocked;
        }
        // While demo mode is on, the shell opens only what it allows and the rail locks, offering its hold to leave.
        if (shell is { } locked)
        {
            locked.DemoAllows = DemoLocked ? (to, _) => Cortex.App.DemoMode.DemoModeRules.Allows(to, pages?.HoldsTourMeeting ?? false) : null;
            if (locked.Studio is { } rail) rail.IsLocked = DemoLocked;
            if (locked.StudioBar is { } bar) bar.IsLocked = DemoLocked;
        }
    }

    /// <summary>
    /// Builds the offline nudge and banner and the speech server and voice runtime hooks on the
    /// call. Screens runs use a network watch that always reports up; showOffline opens the offline
    /// settings on the UI thread.
    /// </summary>
    private void AttachOfflineNudge(Microsoft.UI.Xaml.Window main, ShellViewModel shell, AppServices services, bool screens)
    {
        network = screens ? new NetworkWatch(() => true) : WindowsNetwork.Watch();
        Action showOffline = () => main.DispatcherQueue.TryEnqueue(() =>
        {
            ShowMainWindow();
            shell.HideCallForSettings();
            shell.Open(new NavTarget("personalize", "offline"));
        });
        Action<Action> onUi = work => main.DispatcherQueue.TryEnqueue(() => work());
        var nudge = new OfflineNudgeViewModel(shell.DesktopControlSettings,
            new OfflineNudge(services.KeyValues, null),
            network.IsUp,
            () => services.OfflineCommandsMayRun,
            showOffline,
            onUi);
        network.Changed += up =>
        {
            Log("[offline] network " + (up ? "up" : "down"));
            nudge.NetworkChanged(up);
        };
        shell.Call.OfflineNudge = nudge;
        if (pages is not null)
        {
            pages.Home.OfflineNudge = nudge;
        }
        shell.OfflineBanner = new OfflineBannerViewModel(shell.DesktopControlSettings, services.OfflineModel,
            showOffline, onUi, null, null,
            () => services.SpeechServerIfMade,
            () => services.SpeechServerDownloadIfMade?.State);
        shell.Call.SpeechServerNeedsRestart = () => services.SpeechServerIfMade is { NeedsRestart: true };
        shell.Call.RestartSpeechServer = () => services.SpeechServerIfMade?.RestartAsync();
        services.SpeechServerChanged += () =>
        {
            shell.OfflineBanner?.SpeechServerChanged();
            shell.Call.SpeechServerChanged();
        };
        shell.Call.SpeechServerDownloadLine = () => services.SpeechServerDownloadIfMade is { } download
            ? SpeechServerDownloadText.QuietLine(download.State)
            : null;
        services.SpeechServerDownloadChanged += () =>
        {
            shell.OfflineBanner?.SpeechServerDownloadChanged();
            shell.Call.SpeechServerDownloadChanged();
        };
        shell.Call.VoiceRuntimeOffer = () => services.VoiceRuntimeIfMade?.CallOffer ?? VoiceRuntimeCallOffer.None;
        shell.Call.StartVoiceRuntime = () => services.VoiceRuntime.EnsureRunningAsync(VoiceRuntimeTrigger.CallScreen);
        // The voice runtime setup action exists only when the debug menu is built in.
        shell.Call.SetUpVoiceRuntime = BuildFlags.DebugMenuEnabled ? showOffline : null;
        // The model download is acted on only from the Download, Resume or Retry state; the
        // offline settings open in every case.
        shell.Call.DownloadOfflineModel = () =>
        {
            if (services.OfflineModel.Action is OfflineModelAction.Download or OfflineModelAction.Resume
                or OfflineModelAction.Retry)
            {
                services.OfflineModel.Act();
            }
            showOffline();
        };
        shell.Call.VoiceRuntimeMissed += services.VoiceRuntimeMissed;
        services.VoiceRuntimeChanged += shell.Call.VoiceRuntimeChanged;
        // Every activation other than deactivation tells the shell the window came forward.
        main.Activated += (_, e) =>
        {
            if (e.WindowActivationState != WindowActivationState.Deactivated)
            {
                shell.ReflectWindowForward();
            }
        };
    }

    /// <summary>
    /// Speaks the meeting stop line offline; any failure except OutOfMemoryException is logged.
    /// </summary>
    private static async Task SayAsync(AppServices services, string line)
    {
        try
        {
            await services.OfflineSpeaker.SpeakAsync(line, null, CancellationToken.None).ConfigureAwait(false);
        }
        catch (Exception e) when (e is not OutOfMemoryException)
        {
            Log("[meeting] stop line outcome=unsaid error=" + e.GetType().Name);
        }
    }

    /// <summary>
    /// The prompt sees a user id only while signed in, and runs its UI work on the main dispatcher.
    /// </summary>
    private void AttachMeetingUploadPrompt(Microsoft.UI.Xaml.Window main, AppServices services)
    {
        var prompt = new LocalMeetingUploadPromptViewModel(services.LocalMeetingUploadChoices,
            () => services.Auth.IsSignedIn ? services.Auth.CurrentUserId : null,
            services.UploadLocalMeetings,
            work => main.DispatcherQueue.TryEnqueue(() => work()));
        services.LocalMeetingUploads.ChoiceNeeded += prompt.Ask;
        if (pages is not null)
        {
            pages.Home.MeetingUploadPrompt = prompt;
        }
    }

    /// <summary>
    /// Builds the island host. Docked orb settings get a pin and the factory makes a
    /// DockedOrbIsland, recorded in dockedOrb; other settings make an IslandWindow. The island
    /// rebuilds on appearance changes, and for the docked orb the dictation pill is also
    /// re-reflected.
    /// </summary>
    private IslandHost CreateIsland(ShellViewModel shell, AppServices services, IIslandSettings islandSettings)
    {
        var pin = islandSettings is DockedOrbIslandSettings ? new OrbPin(islandSettings, IslandScreens.All) : null;
        var docked = pin is not null;
        shell.OrbPin = pin;
        var host = new IslandHost(shell, islandSettings,
            new MainWindowIslandHost(ShowMainWindow, shell.PresentCall),
            () =>
            {
                if (pin is null)
                {
                    return new IslandWindow(islandSettings)
                    {
                        CallContent = new CallView(shell.Call),
                        ModesPicker = new ModesPickerViewModel(() => shell.ModesMenu("orb_menu")),
                        Meeting = shell.IslandMeeting
                    };
                }
                var orb = new DockedOrbIsland(pin)
                {
                    CallContent = new CallView(shell.Call),
                    ModesPicker = new ModesPickerViewModel(() => shell.ModesMenu("orb_menu")),
                    Meeting = shell.IslandMeeting,
                    Participants = null
                };
                orb.TourClip = pages?.GuidedTourClip;
                dockedOrb = orb;
                return orb;
            },
            Log, null, services.DesktopMode, null);
        AppearanceManager.Changed += host.Rebuild;
        if (docked)
        {
            AppearanceManager.Changed += () => reflectDictationPill?.Invoke();
        }
        // Fixed at creation: meetings open in the island only when it is the docked orb.
        shell.MeetingOpensInIsland = () => docked;
        services.IslandHostsCall = () => host.HostsCallAtTop;
        AttachIslandConnect(shell, services, host);
        if (pages is not null)
        {
            pages.TourHasIsland = () => host.ShowsAtTop;
            pages.TourIslandIsOrb = () => docked;
            pages.TourIsland = host.ShowForTour;
            pages.GuidedTourShowMeetingCard = host.ShowMeetingForTour;
            pages.GuidedTourHoldMeetingCard = host.HoldMeetingForTour;
        }
        return host;
    }

    /// <summary>
    /// Sets up the desktop in order: stall watch, the island, tray, the call card, window messages
    /// and hotkey, the call key toggles, push-to-talk, desktop control settings and wake word,
    /// offline features, call start routing and session keys. The main window's Closed event tears
    /// it down.
    /// </summary>
    private void AttachDesktop(Microsoft.UI.Xaml.Window main, ShellViewModel shell, AppServices services, bool screens)
    {
        if (!screens)
        {
            WatchStalls(main);
        }
        IIslandSettings islandSettings = new KeyValueIslandSettings(services.KeyValues);
        // An island at the top edge becomes the docked orb.
        if (islandSettings.AtTopEdge)
        {
            islandSettings = new DockedOrbIslandSettings(islandSettings);
        }
        var host = island = CreateIsland(shell, services, islandSettings);
        host.MainWindowInFront = IsMainWindowActive;
        tray = screens ? null : new TrayIcon(shell, ShowMainWindow, Quit);
        // The card counts as visible when the island shows the call panel, or when the main window
        // is active and presents the call.
        services.Runner.CallCard = new CallTaskCard(shell.Call,
            () => host.ShowsCallPanel || IsMainWindowActive() && shell.IsCallPresented,
            read => RunOnUi(main, read),
            null);
        var hwnd = WindowNative.GetWindowHandle(main);
        services.CortexWindow = () => hwnd;
        hotkey = new GlobalHotkey(hwnd, 1);
        // Resume messages run OnResumed except on screens runs, and TaskbarCreated recreates the
        // tray icon. A message the hotkey handles returns 0; null leaves the message to default
        // handling.
        mainMessages = new WindowMessages(hwnd, (msg, wParam, _) =>
        {
            if (msg == WmPowerBroadcast && (wParam == PbtResumeSuspend || wParam == PbtResumeAutomatic) && !screens)
            {
                OnResumed();
            }
            if (msg == WmTaskbarCreated)
            {
                tray?.TryCreate();
            }
            return hotkey?.TryHandleMessage((int)msg, wParam) == true ? 0 : (nint?)null;
        });
        if (!screens)
        {
            RegisterHotkey(HotkeyStore.Load(services.Settings));
        }
        // The toggle is on while a call is active or offline commands run; a tap then stops the
        // offline session by key if one runs, otherwise ends the call with the TapKey source.
        callKeyToggle = new CallKeyToggle(
            () => shell.Call.IsActive || OfflineCommandsOn,
            () => PresentCallOrOffline(() =>
            {
                services.NoteLaunchSource("hotkey");
                host.PresentCall(CallKeySurface());
            }),
            () =>
            {
                if (OfflineCommandsOn)
                {
                    StopOfflineCommandsByKey();
                    return;
                }
                shell.Call.EndAsync(CallEndSource.TapKey);
            });
        AttachPushToTalk(main, shell, services, host, islandSettings, screens);
        // Same as the call key, but the call starts in desktop mode, and a tap during a call goes
        // to the shell's desktop mode handling.
        desktopModeKeyToggle = new CallKeyToggle(
            () => shell.Call.IsActive || OfflineCommandsOn,
            () => PresentCallOrOffline(() =>
            {
                services.NoteLaunchSource("desktop_hotkey");
                shell.Call.StartNextCallIn(CallStartMode.Desktop);
                host.PresentCall(CallKeySurface());
            }, CallStartMode.Desktop),
            () =>
            {
                if (OfflineCommandsOn)
                {
                    StopOfflineCommandsByKey();
                    return;
                }
                shell.DesktopModeKeyInCall("desktop_hotkey");
            });
        StudioPages.TapKeys = () => new TapKeyBindingPreference(services.KeyValues, WindowsKeys.Defaults).Binding;
        // The settings can re-run ReflectTapKeys and show a message while the hook is refused.
        desktopControlSettings = new AppDesktopControlSettings(services, hotkey, Log, ReflectTapKeys,
            () => tapKeysRefused ? "Windows blocked these keys. Restart On-Device assistant for OEMs to try again." : null);
        desktopControlSettings.AttachWakeWord(services.WakeWord, services.Spotter);
        // The top bar's wake row: the listener's phase, the wake word switch and the phrase listened for.
        var wakeSettings = desktopControlSettings;
        void ReflectWake() => shell.StudioBar?.Reflect(services.WakeWord.Phase, wakeSettings.WakeWordEnabled, services.WakeWord.Phrase);
        services.WakeWord.PhaseChanged += _ => main.DispatcherQueue.TryEnqueue(ReflectWake);
        wakeSettings.Changed += () => main.DispatcherQueue.TryEnqueue(ReflectWake);
        // The wake row is reflected once now, then on each phase or settings change.
        ReflectWake();
        desktopControlSettings.AttachPushToTalkCleanup(services.PushToTalkCleanupRow);
        shell.DesktopControlSettings = desktopControlSettings;
        pages?.RecoverGuidedTourSwitches();
        pages?.AttachDemoWorkOffline();
        AttachOfflineNudge(main, shell, services, screens);
        AttachMeetingUploadPrompt(main, services);
        if (shell.Notes is { } notes)
        {
            notes.MeetingStopConfirmed += line => _ = SayAsync(services, line);
        }
        shell.RunHistory = new RunLogHistory(services.RunLog);
        shell.MainWindowRequested += () => main.DispatcherQueue.TryEnqueue(ShowMainWindow);
        shell.CallStartRequested += request => main.DispatcherQueue.TryEnqueue(() =>
            PresentCallOrOffline(() =>
            {
                services.NoteLaunchSource(request.Source);
                shell.Arm(request);
                host.PresentCall(request.Surface);
            }, request.Mode));
        // On activation the island reasserts topmost, the wake word is armed when signed in and
        // not quiet, and the home page is told.
        main.Activated += (_, e) =>
        {
            mainActive = e.WindowActivationState != WindowActivationState.Deactivated;
            if (!mainActive)
            {
                return;
            }
            host.ReassertTopmost();
            if (services.Auth.IsSignedIn && !services.Quiet)
            {
                services.WakeWord.Activate();
            }
            pages?.Home.WindowActivated();
        };
        services.DesktopControlChanged += () => main.DispatcherQueue.TryEnqueue(() => ReflectDesktop(services.Auth.State));
        // The island learns the link state directly; the call is updated on the UI thread.
        services.Link.StateChanged += state =>
        {
            var linked = state.Phase == LinkPhase.Linked;
            host.SetLinked(linked);
            main.DispatcherQueue.TryEnqueue(() => shell.Call.SetDesktopLinked(linked));
        };
        services.Sheet.Progressed += progress => host.SetRunPhase(progress.Phase);
        host.StopCapture = services.StopCapture;
        // The time is read before posting, so the UI thread's delay is not counted. The wake is
        // dropped while a note or meeting records, answered by the offline Talk screen or booth
        // when the shell says so, and otherwise presents the call.
        services.WakeWord.Fired += _ =>
        {
            var spokenAt = DateTimeOffset.UtcNow;
            main.DispatcherQueue.TryEnqueue(() =>
            {
                if (shell.Notes is { HasSession: true })
                {
                    Log("[wake] dropped: a note or meeting is recording");
                    return;
                }
                if (shell.WakeOpensOffline())
                {
                    Log("[wake] no call: the offline Talk screen or the photo booth answers outcome=ok");
                    return;
                }
                PresentCallOrOffline(() => host.PresentWake(spokenAt));
            });
        };
        // Presenting a call marks the call form up for the wake word and stops any offline
        // session.
        host.Presented += () => services.WakeWord.SetCallFormUp(true);
        host.Presented += StopOfflineCommands;
        host.OfflineStopRequested += StopOfflineCommands;
        // A call that could not reach the server hands over to offline commands.
        services.CallStartedOffline += () => main.DispatcherQueue.TryEnqueue(() =>
            StartOfflineCommands(services, "the call could not reach the server"));
        shell.StartsOffline = () => StartsOffline(shell.Call.NextCallMode);
        shell.OfflineListening = new DesktopOfflineListening(this, services);
        shell.TalksOnThisPc = services.RouteTalkStart;
        shell.CodingModelReady = () => services.CodingModelReady;
        shell.RecordsMeetingsOffline = () => services.LocalMeetingsOn;
        host.SetWorkOffline(services.WorkOffline.IsOn);
        // Turning work offline off also stops a running offline session.
        services.WorkOffline.Changed += () => main.DispatcherQueue.TryEnqueue(() =>
        {
            host.SetWorkOffline(services.WorkOffline.IsOn);
            if (!services.WorkOffline.IsOn)
            {
                StopOfflineCommands();
            }
        });
        shell.Call.Ended += () => services.WakeWord.SetCallFormUp(false);
        if (shell.Notes is { } yielding)
        {
            NoteWakeYield.Attach(yielding, services.WakeWord);
        }
        AttachSessionKeys(main, shell, screens);
        main.Closed += (_, _) => DisposeDesktop();
    }

    /// <summary>
    /// Adds mute and sound feedback to both the call and the notes call, and tracks whether either
    /// session is live. Only a change of that state re-runs ReflectTapKeys and updates the hook,
    /// which turns the Ctrl+Alt chords on and off.
    /// </summary>
    private void AttachSessionKeys(Microsoft.UI.Xaml.Window main, ShellViewModel shell, bool screens)
    {
        Func<IAudioPlayback>? playback = screens ? null : () => new WasapiClipPlayer(null);
        var mic = new MicMuteFeedback(Log, playback, said => Announce(main, said, "cortex-mic"));
        mic.Attach(shell.Call);
        mic.Attach(shell.NotesCall);
        var sound = new SoundMuteFeedback(Log, playback, said => Announce(main, said, "cortex-sound"));
        sound.Attach(shell.Call);
        sound.Attach(shell.NotesCall);
        PropertyChangedEventHandler reflectSession = (_, e) =>
        {
            // Only IsActive, or a change of every property (null or empty name), can change
            // liveness.
            if (e.PropertyName is not (null or "" or "IsActive"))
            {
                return;
            }
            var live = MicMuteKey.AnyLive(shell.Call, shell.NotesCall);
            if (live == micSessionLive)
            {
                return;
            }
            micSessionLive = live;
            ReflectTapKeys();
            if (tapKeys is { } keys)
            {
                keys.SessionLive = live;
            }
        };
        shell.Call.PropertyChanged += reflectSession;
        if (shell.NotesCall is { } notesCall)
        {
            notesCall.PropertyChanged += reflectSession;
        }
    }

    /// <summary>
    /// Press returns false when no session can take the mute, which is logged.
    /// </summary>
    private void OnMicChord()
    {
        if (shell is not { } current || !MicMuteKey.Press(current.Call, current.NotesCall))
        {
            Log("[mic] Ctrl+Alt+M came as the session ended; nothing to mute");
        }
    }

    private void OnSoundChord()
    {
        if (shell is not { } current || !SoundMuteKey.Press(current.Call, current.NotesCall))
        {
            Log("[sound] Ctrl+Alt+S came as the session ended; nothing to silence");
        }
    }

    /// <summary>
    /// Raises a UI automation notification on the window's content, creating a peer when none
    /// exists. ImportantMostRecent lets a newer notice replace a queued one, and the activity id
    /// groups notices of one kind.
    /// </summary>
    private static void Announce(Microsoft.UI.Xaml.Window main, string said, string activityId)
    {
        if (main.Content is not FrameworkElement content)
        {
            return;
        }
        var peer = FrameworkElementAutomationPeer.FromElement(content)
            ?? FrameworkElementAutomationPeer.CreatePeerForElement(content);
        peer?.RaiseNotificationEvent(AutomationNotificationKind.ActionCompleted,
            AutomationNotificationProcessing.ImportantMostRecent, said, activityId);
    }

    /// <summary>
    /// After sleep the hook and push-to-talk are reset, the island reasserts topmost, and the link,
    /// speech server and voice runtime are told to resume.
    /// </summary>
    private void OnResumed()
    {
        Log("[power] resumed");
        tapKeys?.Reset();
        LetGoPushToTalk();
        island?.ReassertTopmost();
        services?.Link.Resume();
        services?.SpeechServerResumed();
        services?.VoiceRuntimeResumed();
    }

    /// <summary>
    /// Reads a value on the UI thread; the task is cancelled if the dispatcher refuses the work,
    /// and carries the exception if the read throws.
    /// </summary>
    private static Task<bool> RunOnUi(Microsoft.UI.Xaml.Window main, Func<bool> read)
    {
        var done = new TaskCompletionSource<bool>();
        if (!main.DispatcherQueue.TryEnqueue(() =>
        {
            try { done.SetResult(read()); }
            catch (Exception error) { done.SetException(error); }
        }))
        {
            done.SetCanceled();
        }
        return done.Task;
    }

    /// <summary>
    /// Counts skipping sign-in as signed in; a real sign-out stops offline commands. The island is
    /// available only outside screens runs and the event, when signed in and desktop control is on.
    /// </summary>
    private void ReflectDesktop(AuthState state)
    {
        var signedIn = state is AuthState.SignedIn || (services?.SkipsSignIn ?? false);
        if (!signedIn && state is AuthState.SignedOut)
        {
            StopOfflineCommands();
        }
        island?.SetAvailable(!screensRun && !EventOn && signedIn && (services?.DesktopControlOn ?? false));
        window?.DispatcherQueue.TryEnqueue(() => reflectDictationPill?.Invoke());
        ReflectTapKeys();
    }

    private bool OfflineCommandsOn => offline is { IsActive: true };

    /// <summary>
    /// Starts an offline command session on the island and returns whether it started. Working
    /// offline shows a hidden island first; it refuses while a session runs, without a showing
    /// island, or when offline commands may not run. Each handler checks the session is still the
    /// current one, so events from a replaced session do nothing.
    /// </summary>
    private bool StartOfflineCommands(AppServices services, string why)
    {
        if (services.WorkOffline.IsOn && island is { IsShowing: false } hidden)
        {
            hidden.Show();
        }
        if (OfflineCommandsOn || island is not { } host || !host.IsShowing || !services.OfflineCommandsMayRun)
        {
            return false;
        }

        var session = services.CreateOfflineSession();
        offline = session;
        host.SetOfflineAnswer(session.Answer);
        session.Changed += state => window?.DispatcherQueue.TryEnqueue(() =>
        {
            if (!ReferenceEquals(offline, session))
            {
                return;
            }
            var shown = IslandOffline.From(state);
            // During a local meeting recording the island shows the offline state in its meeting
            // form.
            host.SetOffline(shown is not null && services.LocalMeetingRecording ? IslandOffline.DuringMeeting(shown) : shown);
        });
        session.MeetingRecorderRequested += () => window?.DispatcherQueue.TryEnqueue(() =>
        {
            if (!ReferenceEquals(offline, session) || shell is not { } current)
            {
                return;
            }
            StopOfflineCommands();
            current.HandOverToMeetingRecorderAsync(MeetingRecorderAction.Start, false);
        });
        session.MeetingStopRequested += () => window?.DispatcherQueue.TryEnqueue(() =>
        {
            Log("[meeting] stop by voice through offline commands");
            shell?.NotesCall?.EndAsked(CallEndSource.Voice);
            StopOfflineCommands();
            shell?.Notes?.EndAsync(true);
        });
        // The first Ended handler hands the session to offlineEndings on the raising thread; the
        // second clears the island on the UI thread.
        session.Ended += _ => offlineEndings.Ending(session);
        session.Ended += _ => window?.DispatcherQueue.TryEnqueue(() =>
        {
            if (!ReferenceEquals(offline, session))
            {
                return;
            }
            offline = null;
            host.SetOffline(null);
            host.SetOfflineAnswer(null);
        });
        Log("[offline] " + why + "; offline commands start");
        // The start is not awaited; the session reports through Changed and Ended.
        session.StartAsync();
        return true;
    }

    /// <summary>
    /// Every call start goes through here: a booth holding the mic may take the start, then offline
    /// routing may; only otherwise does present run.
    /// </summary>
    private void PresentCallOrOffline(Action present, CallStartMode? mode = null)
    {
        if (shell is { BoothHoldsMic: true } current && current.CallStartsOffline())
        {
            return;
        }
        if (StartsOffline(mode))
        {
            return;
        }
        present();
    }

    /// <summary>
    /// Returns true when the start was handled offline. A this-PC start stops any offline session
    /// and proceeds. With a session running, working offline means the tap stops it and returns
    /// true; otherwise the call proceeds. Without a session, CallStartRouting decides, and true
    /// needs the session to actually start.
    /// </summary>
    private bool StartsOffline(CallStartMode? mode)
    {
        if (services is not { } current || shell is not { } view)
        {
            return false;
        }
        if (view.StartsOnThisPc(mode))
        {
            if (OfflineCommandsOn)
            {
                StopOfflineCommands();
            }
            return false;
        }
        var workOffline = current.WorkOffline.IsOn;
        if (OfflineCommandsOn)
        {
            if (!workOffline)
            {
                return false;
            }
            StopOfflineCommands();
            return true;
        }
        return CallStartRouting.Decide(workOffline, current.OfflineCommandsMayRun) == CallStartRoute.Offline
            && StartOfflineCommands(current, "work offline");
    }

    private void StopOfflineCommandsByKey()
    {
        shell?.Call.EndAsked(CallEndSource.TapKey);
        StopOfflineCommands();
    }

    /// <summary>
    /// The field is cleared before the session goes to offlineEndings, so the session's own Ended
    /// handler finds it no longer current and leaves the island alone.
    /// </summary>
    private void StopOfflineCommands()
    {
        if (offline is not { } session)
        {
            return;
        }
        offline = null;
        island?.SetOffline(null);
        island?.SetOfflineAnswer(null);
        offlineEndings.Ending(session);
    }

    /// <summary>
    /// Waits up to five seconds for ending sessions; a failure inside them is ignored so shutdown
    /// continues.
    /// </summary>
    private void FinishOfflineNotes()
    {
        try
        {
            offlineEndings.FinishAsync().Wait(TimeSpan.FromSeconds(5));
        }
        catch (AggregateException)
        {
        }
    }

    /// <summary>
    /// The press handler is added before registering. If the chosen chord cannot be registered and
    /// is not the default, the default is tried next.
    /// </summary>
    private void RegisterHotkey(HotkeyChord chord)
    {
        if (hotkey is null)
        {
            return;
        }
        hotkey.Pressed += () => PresentCallOrOffline(() =>
        {
            Log($"[hotkey] {hotkey?.Registered} pressed");
            services?.NoteLaunchSource("hotkey");
            island?.PresentCall(CallKeySurface());
        });
        if (hotkey.Register(chord))
        {
            Log($"[hotkey] {chord} registered");
            return;
        }
        Log(hotkey.IsTakenByAnotherApp
            ? $"[hotkey] {chord} is taken by another app"
            : $"[hotkey] {chord} could not be registered (error {hotkey.LastError})");
        if (chord != HotkeyChord.Default && hotkey.Register(HotkeyChord.Default))
        {
            Log($"[hotkey] fell back to {HotkeyChord.Default}");
        }
    }

    /// <summary>
    /// Reflects the tap-key settings into the keyboard hook: preferences count only when signed in,
    /// and the chords only while a session is live. With nothing wanted, the hook is removed and
    /// push-to-talk released. An installed hook is updated in place; otherwise a new one is
    /// installed, and a refusal is recorded and reported to the settings.
    /// </summary>
    private void ReflectTapKeys()
    {
        if (screensRun || quitting)
        {
            return;
        }
        var keyValues = services?.Auth is { IsSignedIn: true } ? services.KeyValues : null;
        var callKey = keyValues is not null && new CallKeyPreference(keyValues).Enabled;
        var dictationKey = keyValues is not null && new DictationKeyPreference(keyValues).Enabled;
        var desktopKey = keyValues is not null && new DesktopModeKeyPreference(keyValues).Enabled;
        tapKeyBinding = keyValues is not null
            ? new TapKeyBindingPreference(keyValues, WindowsKeys.Defaults).Binding
            : WindowsKeys.Defaults;
        // Example: signed in with every key switch off but a call live, chords is true and the
        // hook stays installed for Ctrl+Alt+M and Ctrl+Alt+S.
        var chords = keyValues is not null && micSessionLive;
        if (!callKey && !dictationKey && !desktopKey && !chords)
        {
            tapKeysRefused = false;
            if (tapKeys is null)
            {
                return;
            }
            tapKeys.Dispose();
            tapKeys = null;
            LetGoPushToTalk();
            Log("[callkey] off");
            return;
        }
        // With the dictation key switched off, any held press is released.
        if (!dictationKey)
        {
            pushToTalk?.LetGo();
        }
        // While the settings record a new tap key, the hook gets the paused binding.
        var binding = desktopControlSettings?.IsRecordingTapKey ?? false ? TapKeyWarnings.Paused : tapKeyBinding;
        if (tapKeys is { } installed)
        {
            installed.MasksAltMenu = dictationKey;
            installed.Binding = binding;
            return;
        }
        // The hook is given the push-to-talk key when it is created.
        var hook = new RightKeyTapHook(pushToTalk?.Key, binding)
        {
            MasksAltMenu = dictationKey,
            SessionLive = micSessionLive
        };
        // Hook events are posted to the UI thread before reaching the app.
        hook.Tapped += key => window?.DispatcherQueue.TryEnqueue(() => OnTapKey(key));
        hook.HoldChanged += change => window?.DispatcherQueue.TryEnqueue(() => pushToTalk?.KeyChanged(change));
        hook.DictationKeyMoved += down => window?.DispatcherQueue.TryEnqueue(() => DictationKeyMoved(down));
        hook.MicChordPressed += () => window?.DispatcherQueue.TryEnqueue(OnMicChord);
        hook.SoundChordPressed += () => window?.DispatcherQueue.TryEnqueue(OnSoundChord);
        hook.Missed += (key, why) => window?.DispatcherQueue.TryEnqueue(() =>
            Log("[callkey] " + TapKeyName(key) + " let go, not a tap: " + why));
        hook.Reinstalled += (ok, error, silentMs) => window?.DispatcherQueue.TryEnqueue(() =>
            Log(ok
                ? $"[callkey] input went unseen for {silentMs} ms (the hook was dropped, or a window running as administrator is in front); hooks set again"
                : $"[callkey] the keyboard hook could not be set again (error {error}); the tap keys are off until Cortex restarts"));
        tapKeysRefused = !hook.Install();
        if (tapKeysRefused)
        {
            Log($"[callkey] the keyboard hook was refused (error {hook.LastError})");
            desktopControlSettings?.CallKeyChanged();
            return;
        }
        tapKeys = hook;
        Log($"[callkey] a {TapKeyName(TapKey.Call)} tap starts and ends a call, {TapKeyName(TapKey.Dictation)} held is push to talk, a {TapKeyName(TapKey.Desktop)} tap starts and stops desktop mode, Ctrl+Alt+M mutes and unmutes the microphone and Ctrl+Alt+S turns Cortex's sound off and on while a session is live");
        if (!hook.SeesMouse)
        {
            Log($"[callkey] the mouse hook was refused (error {hook.MouseLastError}), so {TapKeyName(TapKey.Call)}+click can count as a tap");
        }
    }

    /// <summary>
    /// The Call key uses the call toggle and any other key the desktop-mode toggle; a key whose
    /// switch is off, or whose toggle is missing, is logged and ignored.
    /// </summary>
    private void OnTapKey(TapKey key)
    {
        if (services is not { } current)
        {
            return;
        }
        var (enabled, toggle) = key == TapKey.Call
            ? (new CallKeyPreference(current.KeyValues).Enabled, callKeyToggle)
            : (new DesktopModeKeyPreference(current.KeyValues).Enabled, desktopModeKeyToggle);
        if (!enabled || toggle is null)
        {
            Log("[callkey] " + TapKeyName(key) + " tap ignored: its switch is off in Settings");
            return;
        }
        Log("[callkey] " + TapKeyName(key) + " tap " + TapKeyVerdicts.Describe(toggle.Tap()));
    }

    /// <summary>
    /// The label of whichever key the current binding assigns to this tap key.
    /// </summary>
    private string TapKeyName(TapKey key) => tapKeyBinding.KeyOf(key).Label;

    private bool DictationKeyDown() => RightKeyTapHook.DictationKeyDown(tapKeyBinding);

    // 0xA5 is the right Alt key.
    private bool PasteKeyHeld() => DictationKeyDown() || RightKeyTapHook.IsHeld(0xA5);

    /// <summary>
    /// Needs the window visible and its last Activated event not a deactivation.
    /// </summary>
    private bool IsMainWindowActive() => window is { } main && main.AppWindow.IsVisible && mainActive;

    /// <summary>
    /// The call opens in the window when it is visible and not minimized, otherwise on the island.
    /// </summary>
    private CallSurface CallKeySurface() =>
        window is { } main && main.AppWindow.IsVisible &&
        main.AppWindow.Presenter is not OverlappedPresenter { State: OverlappedPresenterState.Minimized }
            ? CallSurface.Window
            : CallSurface.Island;

    /// <summary>
    /// Shows the window, restores it if minimized, then activates it.
    /// </summary>
    private void ShowMainWindow()
    {
        if (window is null)
        {
            return;
        }
        window.AppWindow.Show();
        if (window.AppWindow.Presenter is OverlappedPresenter { State: OverlappedPresenterState.Minimized } presenter)
        {
            presenter.Restore();
        }
        window.Activate();
    }

    /// <summary>
    /// Runs once; refused during the event, and in demo mode refused with the window brought up.
    /// Tears down the desktop before the shell, then exits.
    /// </summary>
    private void Quit()
    {
        if (quitting)
        {
            return;
        }
        if (EventOn)
        {
            Log("[photo-booth] quit refused: event mode");
            return;
        }
        if (DemoLocked)
        {
            Log("[demo] quit refused");
            ShowMainWindow();
            return;
        }
        quitting = true;
        DisposeDesktop();
        DisposeShell();
        Exit();
    }

    /// <summary>
    /// The watch posts heartbeats to the UI thread, and AppLog reports each write to it.
    /// </summary>
    private void WatchStalls(Microsoft.UI.Xaml.Window main)
    {
        var watch = stalls = new UiStallWatch(beat => main.DispatcherQueue.TryEnqueue(() => beat()), Log, null);
        AppLog.Seen = watch.Saw;
        watch.Start();
    }

    /// <summary>
    /// Releases the hooks and window messages, push-to-talk and the offline session (waiting for
    /// offline notes), then the network watch, settings, island and tray, nulling most fields so a
    /// second call skips them.
    /// </summary>
    private void DisposeDesktop()
    {
        AppLog.Seen = null;
        stalls?.Dispose();
        stalls = null;
        mainMessages?.Dispose();
        mainMessages = null;
        hotkey?.Dispose();
        hotkey = null;
        tapKeys?.Dispose();
        tapKeys = null;
        DisposePushToTalk();
        StopOfflineCommands();
        FinishOfflineNotes();
        network?.Dispose();
        network = null;
        desktopControlSettings?.Dispose();
        island?.Dispose();
        island = null;
        dockedOrb = null;
        tray?.Dispose();
        tray = null;
    }

    /// <summary>
    /// Connects the island's connect requests to the connectors. Rows match names ignoring case; a
    /// browser route opens its URL, any other route opens the apps settings and, for an app route,
    /// asks the connectors page to connect it. A dock connect request is taken only while the
    /// island hosts the call at the top, otherwise the fallback runs.
    /// </summary>
    private void AttachIslandConnect(ShellViewModel shell, AppServices services, IslandHost host)
    {
        var ui = DispatcherQueue.GetForCurrentThread();
        var connectors = services.Features.Connectors;
        ConnectorRow? Row(string name) => connectors.Rows.FirstOrDefault(
            row => string.Equals(row.Name, name, StringComparison.OrdinalIgnoreCase));
        var requests = new IslandConnectRequests(
            name => Row(name) is not null,
            name => Row(name) is { IsConnected: true },
            () => connectors.RefreshAsync(),
            null);
        requests.Open = (_, route) =>
        {
            Log("[island] connect route=" + route.GetType().Name.ToLowerInvariant() + " outcome=ok");
            if (route is IslandConnectRoute.Browser browser)
            {
                services.Features.Browser.Open(browser.Url);
                return;
            }
            shell.HideCallForSettings();
            shell.Open(new NavTarget("personalize", "apps"));
            if (route is IslandConnectRoute.App app &&
                pages?.Personalize.PageFor("connected-apps") is ConnectorsViewModel connectorsPage)
            {
                connectorsPage.AskToConnect(app.Name);
            }
            ShowMainWindow();
        };
        shell.Call.IslandConnect = requests;
        // Each connectors change lets pending requests settle, logged when one settles.
        connectors.Changed += () => ui.TryEnqueue(() =>
        {
            if (requests.Settle() is not null)
            {
                Log("[island] connect settled outcome=connected");
            }
        });
        services.DockConnect = (request, otherwise) => ui.TryEnqueue(() =>
        {
            if (!host.HostsCallAtTop)
            {
                otherwise();
                return;
            }
            if (requests.Ask(request.Url, request.Label))
            {
                Log("[island] connect request docked outcome=ok");
                connectors.RefreshAsync();
            }
        });
        // Each time the island presents, pending requests are checked again.
        host.Presented += requests.CheckAgain;
    }

    /// <summary>
    /// Lets the shell start and stop offline listening through the app's single offline session.
    /// </summary>
    private sealed class DesktopOfflineListening : IOfflineListening
    {
        private readonly App app;
        private readonly AppServices services;

        public DesktopOfflineListening(App app, AppServices services)
        {
            this.app = app;
            this.services = services;
        }

        public bool WorkingOffline =>
            CallStartRouting.Decide(services.WorkOffline.IsOn, services.OfflineCommandsMayRun) == CallStartRoute.Offline;

        /// <summary>
        /// True when a session already runs or one starts now.
        /// </summary>
        public bool Listen() => app.OfflineCommandsOn || app.StartOfflineCommands(services, "work offline");

        /// <summary>
        /// After listening starts, coding mode starts coding when the coding model is ready; any
        /// other mode, or an unready model, stops coding.
        /// </summary>
        public bool Listen(CortexMode mode)
        {
            if (!Listen())
            {
                return false;
            }
            if (app.offline is not { } session)
            {
                return true;
            }
            if (mode == CortexMode.Coding && services.CodingModelReady)
            {
                _ = CodeAsync(session);
            }
            else
            {
                session.StopCoding();
            }
            return true;
        }

        /// <summary>
        /// The coding preview opens only when the session reports coding started.
        /// </summary>
        private async Task CodeAsync(OfflineCommandSession session)
        {
            if (await session.StartCodingAsync().ConfigureAwait(false))
            {
                services.OpenCodingPreview();
            }
        }

        public void Stop() => app.StopOfflineCommands();
    }
}
