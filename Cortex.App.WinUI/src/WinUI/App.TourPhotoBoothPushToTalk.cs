/*
 * Wires the guided tour, the photo booth event layout and push-to-talk dictation into the main
 * window. AttachPushToTalk builds the push-to-talk controller, a key gate and a dispatcher timer
 * that ticks both only while either reports NeedsTicks, then hands the same controller to
 * AttachGuidedTour so the tour's dictation steps follow it. Each controller change runs
 * ReflectDictationPill, which shows the state on the docked orb when it is visible and on a
 * floating pill window otherwise. During a photo booth event the main window goes full screen with
 * a right margin and the booth window fills that strip; the earlier layout is saved and put back
 * when the booth closes. The attach steps store detach actions and window references that
 * DisposePushToTalk and DisposeGuidedTour release.
 */
using System.ComponentModel;
using Cortex.App.Composition;
using Cortex.App.Island;
using Cortex.App.Modes.Tour;
using Cortex.App.PhotoBooth;
using Cortex.App.PushToTalk;
using Cortex.App.Settings;
using Cortex.App.Shared;
using Cortex.App.Shell.Tour;
using Cortex.App.Theme;
using Cortex.App.ViewModels;
using Cortex.App.WinUI.Bench;
using Cortex.Core.Audio;
using Cortex.Core.Desktop.Offline.PhotoBooth;
using Cortex.Core.Desktop.PushToTalk;
using Cortex.Core.Desktop.ScreenText;
using Cortex.Core.Screens;
using Cortex.Windows.Audio;
using Cortex.Windows.PhotoBooth;
using Cortex.Windows.Tour;
using Microsoft.UI.Dispatching;
using Microsoft.UI.Windowing;
using Microsoft.UI.Xaml;
using Windows.Graphics;
using WinRT.Interop;

namespace Cortex.App.WinUI;

public partial class App
{
    /// <summary>
    /// How long after a tour starts the coach holds back on a Field step whose target has not been
    /// found yet; once this many milliseconds pass, PlaceTourCoach places it in the room or at the
    /// default spot instead.
    /// </summary>
    private const long TourCoachWaitsMs = 5000;
    /// <summary>
    /// Share of the monitor width given to the booth during an event: on a 1920-pixel-wide monitor
    /// Math.Round(1920 * 0.6) gives the booth 1152 pixels and leaves 768 for the main window.
    /// </summary>
    private const double BoothShare = 0.6;

    private TourCoachWindow? tourCoach;
    private TourScoreWindow? tourScores;
    private PhotoBoothWindow? photoBooth;
    /// <summary>
    /// The last target, room and target kind the coach was placed for; PlaceTourCoach compares
    /// against them to skip a repeat placement and to tell when the kind changed.
    /// </summary>
    private RectInt32? tourCoachTarget;
    private RectInt32? tourCoachRoom;
    private ModeTourTarget tourCoachKind;
    /// <summary>
    /// False until the first placement of a run; cleared on start, on end and whenever the card is
    /// hidden, so the next placement counts as a first one and shows the window.
    /// </summary>
    private bool tourCoachPlaced;
    /// <summary>
    /// Environment.TickCount64 at tour start, the reference for the TourCoachWaitsMs delay.
    /// </summary>
    private long tourCoachSince;
    private Action? detachGuidedTour;
    private PhotoBoothKeyLock? eventKeys;
    /// <summary>
    /// The main window's bounds and presenter flags from before the event; the ??= in LayOutEvent
    /// keeps the first capture across repeated layouts, and PutMainBack restores and clears it.
    /// </summary>
    private MainLayout? mainBeforeEvent;
    /// <summary>
    /// The right margin kept while the event is on, so BuildContent can put it back on a freshly
    /// built shell view.
    /// </summary>
    private Thickness? eventMargin;
    private PushToTalkController? pushToTalk;
    private KeyGateWatch? dictationKeyGate;
    private DictationPillWindow? dictationPill;
    private DispatcherQueueTimer? pushToTalkTicks;
    private EarconQueue? pushToTalkEarcons;
    private Action? reflectDictationPill;
    private Action? detachPushToTalk;
    /// <summary>
    /// The last Finished outcome already announced or noted, so repeated reflections of the same
    /// finished view announce it once; cleared as soon as the phase leaves Finished.
    /// </summary>
    private string? pushToTalkSaid;

    /// <summary>
    /// Connects the tour store and its dictation page to the controller and fills the tour's hooks
    /// for bounds, stopping dictation, raising the main window and opening the booth. Does nothing
    /// when pages is null, and then detachGuidedTour stays unset.
    /// </summary>
    private void AttachGuidedTour(PushToTalkController controller)
    {
        // Copied to a local so every lambda below captures this pages instance and not the field.
        var tours = pages;
        if (tours is null)
        {
            return;
        }
        var store = tours.GuidedTour;
        var dictation = tours.GuidedTourDictation;
        // The dictation page's handlers are subscribed directly, and the Changed lambda is held in
        // a local, so detachGuidedTour can remove the very same delegates.
        controller.Landed += dictation.Landed;
        controller.ListeningChanged += dictation.Listening;
        Action changed = () => dictation.Changed(controller.View);
        controller.Changed += changed;
        // The meter reads 0 whenever the controller is not listening, so a stale level is not
        // drawn.
        tours.GuidedTourVoiceLevel = () => controller.IsListening ? controller.Level : 0f;
        // The controller stays local-only while the tour card shows; detaching sets this back to a
        // lambda that returns false.
        controller.LocalOnly = () => store.ShowsCard;
        tours.GuidedTourNoInternet = () => network is { IsUp: false };
        // Hands-free is stopped and then cancelled under the "tour" reason, and the tick timer is
        // re-checked so it stops if nothing needs ticks any more.
        tours.GuidedTourStopDictation = () =>
        {
            controller.StopHandsFree("tour");
            controller.CancelHandsFree("tour");
            ReflectPushToTalkTicks();
        };
        // Null while the main window is hidden, so the tour does not point at a window that is not
        // on screen.
        tours.GuidedTourMainBounds = () => window?.AppWindow is { IsVisible: true } main
            ? new PixelRect(main.Position.X, main.Position.Y, main.Size.Width, main.Size.Height)
            : (PixelRect?)null;
        tours.GuidedTourPartBounds = TourPartBounds;
        tours.GuidedTourIslandBounds = () => dockedOrb?.CardScreenBounds;
        // The booth hook is set only when services exist; each call makes a new PhotoBoothWindow
        // and stores it in photoBooth, so DisposeGuidedTour closes the latest one.
        var booths = services;
        if (booths is not null)
        {
            tours.GuidedTourBooth = () => photoBooth = new PhotoBoothWindow(booths.PhotoBoothWall, Log);
        }
        tours.GuidedTourShowMain = () =>
        {
            ShowMainWindow();
            // The raise is fire and forget; RaiseForTourAsync logs its own refusal or failure.
            if (window is { } main && services is { } withServices)
            {
                _ = RaiseForTourAsync(withServices, WindowNative.GetWindowHandle(main));
            }
        };
        Action<ModeTour> started = tour =>
        {
            // The dictation tour gets its score window at start; other tours create one later on
            // first use.
            if (tour.Id == "dictation" && tourScores is null)
            {
                tourScores = new TourScoreWindow();
            }
            // Clearing the placed flag and stamping the start time makes the next placement a
            // first one, subject to the Field wait.
            tourCoachPlaced = false;
            tourCoachSince = Environment.TickCount64;
            PlaceTourCoach();
        };
        // On end the coach window is hidden but kept, so the next tour reuses it.
        Action<ModeTourEndWhy> ended = _ =>
        {
            tourCoachPlaced = false;
            tourCoach?.Hide();
        };
        // Hides the coach while the tour runs without its card, and re-places it when Target
        // changes or when every property is reported changed (a null or empty property name).
        PropertyChangedEventHandler coachFollows = (_, e) =>
        {
            if (store.IsRunning && !store.ShowsCard)
            {
                tourCoachPlaced = false;
                tourCoach?.Hide();
                return;
            }
            if (store.IsRunning && e.PropertyName is ("Target" or null or ""))
            {
                PlaceTourCoach();
            }
        };
        // An async lambda used as an Action runs as async void, so the catch below is what keeps a
        // failure in the caret lookup or in playing scores from escaping.
        Action<IReadOnlyList<ModeTourWord>> cutLanded = async cut =>
        {
            try
            {
                PixelRect? caret = services is { } withServices
                    ? await withServices.Hands.CaretBoundsAsync(CancellationToken.None)
                    : null;
                // Checked after the await because the card can close while the caret bounds are
                // being fetched.
                if (!store.ShowsCard)
                {
                    return;
                }
                Log(caret is { } at
                    ? $"[tour] scores n={cut.Count} at=caret x={at.X:0} y={at.Y:0} h={at.Height:0}"
                    : $"[tour] scores n={cut.Count} at=card");
                // With a caret the scores play at the caret in the score window, made here if it
                // does not exist yet; without one they pop on the coach card.
                if (caret is { } place)
                {
                    (tourScores ??= new TourScoreWindow()).Play(place, cut);
                }
                else
                {
                    tourCoach?.PopCutOnCard();
                }
            }
            catch (Exception error)
            {
                Log("[tour] scores failed error=" + error.GetType().Name);
            }
        };
        // Shared by the closure so the hint appears once per run; reset when the store stops
        // running so the next run can show it again.
        var orbHinted = false;
        PropertyChangedEventHandler orbHint = (_, _) =>
        {
            if (!store.IsRunning)
            {
                orbHinted = false;
                return;
            }
            // The hint needs a Hold or HandsFree press and a visible docked orb, and is shown only
            // if it has not been shown in this run.
            if (orbHinted || store.Press is not (ModeTourPress.Hold or ModeTourPress.HandsFree) ||
                dockedOrb is not { IsVisible: true } orb)
            {
                return;
            }
            orbHinted = true;
            orb.ShowNote("It glows blue while you dictate");
        };
        store.Started += started;
        store.Ended += ended;
        store.PropertyChanged += coachFollows;
        store.CutLanded += cutLanded;
        store.PropertyChanged += orbHint;
        tours.GuidedTourPlace += PlaceTourCoach;
        // Removes every handler subscribed above and puts LocalOnly back to false; the tour hooks
        // set on pages are left as they are.
        detachGuidedTour = () =>
        {
            store.CutLanded -= cutLanded;
            store.PropertyChanged -= orbHint;
            controller.Landed -= dictation.Landed;
            controller.ListeningChanged -= dictation.Listening;
            controller.Changed -= changed;
            controller.LocalOnly = () => false;
            store.Started -= started;
            store.Ended -= ended;
            store.PropertyChanged -= coachFollows;
            tours.GuidedTourPlace -= PlaceTourCoach;
        };
    }

    /// <summary>
    /// Moves the coach window next to the current step's target. The target is the orb for the
    /// "live-audio-pick" tour, else GuidedTourTarget; a room is looked up only when there is no
    /// target. A placement equal to the last one is skipped, and a first placement on a Field step
    /// without a target waits out TourCoachWaitsMs. The branches prefer, in order, over the orb,
    /// above an Island target, beside any target, inside the room, then the default spot, and the
    /// window is shown only on a first placement.
    /// </summary>
    private void PlaceTourCoach()
    {
        if (pages is not { } tours || tours.GuidedTour is not { ShowsCard: true } store)
        {
            return;
        }
        if (store.Target == ModeTourTarget.Island)
        {
            tourCoach?.RaiseAboveIsland();
        }
        // For the "live-audio-pick" tour the coach goes over the orb's screen bounds when the
        // docked orb reports them, instead of over the step's target.
        RectInt32? over = store.Tour?.Id == "live-audio-pick" && dockedOrb?.OrbScreenBounds is { } orb
            ? Pixels(orb)
            : null;
        var target = over ?? (tours.GuidedTourTarget() is { } part ? Pixels(part) : (RectInt32?)null);
        // On a Field step the score window is settled onto the field's bounds each time placement
        // is re-run.
        if (store.Target == ModeTourTarget.Field && tours.GuidedTourTarget() is { } scored)
        {
            tourScores?.Settle(scored);
        }
        // The room is only looked up when there is no target, so a found target always wins over
        // the room.
        var room = target is null && tours.GuidedTourRoom() is { } space ? Pixels(space) : (RectInt32?)null;
        // Nullable.Equals compares both the null state and the value, so an unchanged target and
        // room leave the coach where it is.
        if (tourCoachPlaced && Nullable.Equals(target, tourCoachTarget) && Nullable.Equals(room, tourCoachRoom))
        {
            return;
        }
        // Example: the tour started at tick 10000 and at 12000 the field is not found yet; 2000 <
        // 5000 so nothing happens. At 15000 or later the coach is placed in the room or at the
        // default spot.
        if (!tourCoachPlaced && target is null && store.Target == ModeTourTarget.Field &&
            Environment.TickCount64 - tourCoachSince < TourCoachWaitsMs)
        {
            return;
        }
        var coach = tourCoach ??= new TourCoachWindow(store);
        var first = !tourCoachPlaced;
        // A change of target kind between placements re-anchors the window before it is moved.
        if (!first && store.Target != tourCoachKind)
        {
            coach.Reanchor();
        }
        // The state is recorded so the next call can compare against this placement.
        tourCoachPlaced = true;
        tourCoachTarget = target;
        tourCoachRoom = room;
        tourCoachKind = store.Target;
        if (over is { } orbBounds)
        {
            coach.PlaceOver(orbBounds);
        }
        else if (target is { } above && store.Target == ModeTourTarget.Island)
        {
            coach.PlaceAbove(above);
        }
        else if (target is { } beside)
        {
            coach.PlaceBeside(beside);
        }
        else if (room is { } inside)
        {
            coach.PlaceIn(inside);
        }
        else
        {
            coach.PlaceDefault();
        }
        // Only a first placement calls Show; later calls move a window that is already showing.
        if (first)
        {
            coach.Show();
        }
    }

    /// <summary>
    /// The casts truncate toward zero, so a frame at x = 10.7 lands at 10.
    /// </summary>
    private static RectInt32 Pixels(PixelRect frame) =>
        new((int)frame.X, (int)frame.Y, (int)frame.Width, (int)frame.Height);

    /// <summary>
    /// Finds the tour part in the main window's XAML tree and converts the frame ScreenRoom.Of
    /// gives it into physical pixels by multiplying by the rasterization scale. Returns null when
    /// the window is hidden, the part is not found, the scale is not positive or the frame has no
    /// width. Example: a frame at (100, 50) of 200 by 40 at scale 1.5 becomes (150, 75) of 300 by
    /// 60.
    /// </summary>
    private PixelRect? TourPartBounds(ModeTourTarget part)
    {
        if (window is not { AppWindow.IsVisible: true, Content.XamlRoot: { } root } ||
            StudioTour.Find(part, root) is not { } anchor)
        {
            return null;
        }
        var scale = root.RasterizationScale;
        if (scale <= 0 || ScreenRoom.Of(anchor) is not { } found || found.Item1.Width <= 0)
        {
            return null;
        }
        var frame = found.Item1;
        var top = frame.Top;
        var bottom = frame.Top + frame.Height;
        return new PixelRect(frame.X * scale, top * scale, frame.Width * scale, (bottom - top) * scale);
    }

    /// <summary>
    /// Asks TourForeground to bring the main window in front; a false result is logged as refused,
    /// and any failure except OutOfMemoryException is logged instead of thrown.
    /// </summary>
    private async Task RaiseForTourAsync(AppServices withServices, nint hwnd)
    {
        try
        {
            if (!await TourForeground.BringAsync(withServices.Hands, hwnd))
            {
                Log("[tour] modes forward=refused");
            }
        }
        catch (Exception e) when (e is not OutOfMemoryException)
        {
            Log("[tour] modes forward failed error=" + e.GetType().Name);
        }
    }

    /// <summary>
    /// Ends the tour before detaching its handlers, then closes the coach, score and booth windows
    /// and clears their fields.
    /// </summary>
    private void DisposeGuidedTour()
    {
        pages?.EndGuidedTourForQuit();
        detachGuidedTour?.Invoke();
        detachGuidedTour = null;
        tourCoach?.Close();
        tourCoach = null;
        tourScores?.Close();
        tourScores = null;
        photoBooth?.Close();
        photoBooth = null;
    }

    /// <summary>
    /// False while pages is not built yet.
    /// </summary>
    private bool EventOn => pages?.PhotoBoothEvent.IsOn ?? false;

    /// <summary>
    /// Connects the photo booth event to the main window: new booth windows read their camera from
    /// the "photo_booth_camera" key, and each layout change is posted to the UI thread where
    /// LayOutEvent splits or restores the screen.
    /// </summary>
    private void AttachPhotoBoothEvent(Microsoft.UI.Xaml.Window main, AppServices services, ShellPages composition)
    {
        var boothEvent = composition.PhotoBoothEvent;
        boothEvent.NewWindow = () => photoBooth = new PhotoBoothWindow(services.PhotoBoothWall, Log)
        {
            CameraPick = () => services.KeyValues.GetString("photo_booth_camera")
        };
        // A laid value that is not a PhotoBoothWindow reaches LayOutEvent as null, which puts the
        // main window back.
        boothEvent.Laid += laid => main.DispatcherQueue.TryEnqueue(() =>
            LayOutEvent(main, services, laid as PhotoBoothWindow));
        // The booth's footing from what the program knows: the network, whether this PC can run it,
        // a call or meeting holding the microphone; a refusal is shown, and its fix opens the settings.
        boothEvent.Online = System.Net.NetworkInformation.NetworkInterface.GetIsNetworkAvailable;
        // Offered is true only when PhotoBoothFit.Why finds no reason against this PC.
        boothEvent.Offered = () => PhotoBoothFit.Why(services.CameraPresent, services.LocalModels.Hardware.RamGb, services.LocalModels.GpuRuntime) is null;
        // A call, meeting or notetake holding the mic is named by its role in lower case;
        // otherwise a local meeting recording reads as "meeting", and null means the mic is free.
        boothEvent.HeldBy = () => services.Mic.HolderRole is MicRole.Call or MicRole.Meeting or MicRole.Notetake
            ? services.Mic.HolderRole.ToString()!.ToLowerInvariant()
            : services.LocalMeetingRecording ? "meeting" : null;
        // Runs on the UI thread and needs the shell; the line shown is built from the remaining
        // value passed with the refusal.
        boothEvent.Refused += (_, remaining) => main.DispatcherQueue.TryEnqueue(() =>
        {
            if (shell is not { } refused) return;
            refused.OpenEventSettings = () => refused.Open(new NavTarget("personalize", "offline"));
            refused.EventRefusedLine = PhotoBoothEventText.DidntStart(remaining);
        });
    }

    /// <summary>
    /// Starts the event when the arguments ask for it, or when orSaved is set and the setting is
    /// saved, tagging the start with where it came from. If the event did not turn on, the main
    /// window is shown instead.
    /// </summary>
    private void StartPhotoBoothEvent(IReadOnlyList<string> args, bool orSaved)
    {
        if (pages is not { } composition || services is not { } current)
        {
            return;
        }
        var asked = PhotoBoothEvent.Asked(args);
        if (!asked && (!orSaved || !PhotoBoothEventSettingsViewModel.Saved(current.KeyValues)))
        {
            return;
        }
        composition.PhotoBoothEvent.Start(asked ? "command_line" : "setting");
        if (!composition.PhotoBoothEvent.IsOn)
        {
            ShowMainWindow();
        }
    }

    /// <summary>
    /// The same test StartAsync uses, without starting anything: false for screens runs and bench
    /// mode; Skip(1) drops the executable path from the arguments.
    /// </summary>
    private static bool EventAtLaunch(ScreensOptions? screens, AppServices services) =>
        screens is null && !BenchMode.IsOn &&
        (PhotoBoothEvent.Asked(Environment.GetCommandLineArgs().Skip(1).ToArray()) ||
         PhotoBoothEventSettingsViewModel.Saved(services.KeyValues));

    /// <summary>
    /// Lays the screen out for the event, or with a null booth restores the main window, drops the
    /// key lock and re-runs ReflectAuth so the sign-in door and island follow the event's end.
    /// Otherwise the main window's layout is captured once, it is restored and made full screen,
    /// its content gets a right margin in device-independent pixels, and the booth is placed in the
    /// right strip of the same monitor.
    /// </summary>
    private void LayOutEvent(Microsoft.UI.Xaml.Window main, AppServices services, PhotoBoothWindow? booth)
    {
        if (booth is null)
        {
            PutMainBack(main);
            eventKeys?.Dispose();
            eventKeys = null;
            ReflectAuth(services.Auth.State);
            return;
        }
        // The presenter has to be overlapped to read its state and flags, so another presenter is
        // swapped for an overlapped one first.
        if (main.AppWindow.Presenter is not OverlappedPresenter presenter)
        {
            main.AppWindow.SetPresenter(AppWindowPresenterKind.Overlapped);
            presenter = (OverlappedPresenter)main.AppWindow.Presenter;
        }
        mainBeforeEvent ??= new MainLayout(
            new RectInt32(main.AppWindow.Position.X, main.AppWindow.Position.Y,
                main.AppWindow.Size.Width, main.AppWindow.Size.Height),
            presenter.State == OverlappedPresenterState.Maximized,
            presenter.HasBorder,
            presenter.HasTitleBar,
            presenter.IsAlwaysOnTop,
            presenter.IsResizable,
            presenter.IsMaximizable,
            presenter.IsMinimizable);
        ShowMainWindow();
        // A maximized or minimized window is restored before the switch to full screen.
        if (presenter.State != OverlappedPresenterState.Restored)
        {
            presenter.Restore();
        }
        // The outer bounds of the display nearest the main window, in physical pixels.
        var monitor = DisplayArea.GetFromWindowId(main.AppWindow.Id, DisplayAreaFallback.Nearest).OuterBounds;
        main.AppWindow.SetPresenter(AppWindowPresenterKind.FullScreen);
        var boothWidth = (int)Math.Round(monitor.Width * BoothShare);
        // The margin is in device-independent pixels: with a 1152-pixel booth at scale 1.5 the
        // content gets a right margin of 768. Win32Dpi.Scale is used when the content has no
        // XamlRoot.
        var scale = main.Content?.XamlRoot?.RasterizationScale ?? Win32Dpi.Scale(main);
        eventMargin = new Thickness(0, 0, boothWidth / scale, 0);
        if (shellView is { } view)
        {
            view.Margin = eventMargin.Value;
        }
        // The booth's strip starts at monitor.X + monitor.Width - boothWidth; on a 1920-wide
        // monitor at x 0 that is x 768, 1152 wide and full height.
        booth.PlaceForEvent(
            new RectInt32(monitor.X + monitor.Width - boothWidth, monitor.Y, boothWidth, monitor.Height),
            WindowNative.GetWindowHandle(main));
        main.Activate();
        // The key lock is made once per event; its staff request is posted to the UI thread.
        if (eventKeys is null)
        {
            eventKeys = new PhotoBoothKeyLock(Log);
            eventKeys.StaffAsked += () => main.DispatcherQueue.TryEnqueue(() => pages?.PhotoBoothEvent.StaffAsked());
        }
        if (shell is { } current)
        {
            // The sign-in door is hidden during the event.
            current.ShowsSignIn = false;
        }
        // ReflectDesktop reads EventOn, so the island is made unavailable while the event runs.
        ReflectDesktop(services.Auth.State);
        Log($"[photo-booth] event layout monitor={monitor.Width}x{monitor.Height} booth_width={boothWidth} keys={(eventKeys.IsHooked ? "locked" : "open")}");
    }

    /// <summary>
    /// Clears the event margin in every case, then, only if a layout was saved, switches back to
    /// the overlapped presenter, reapplies the saved flags and bounds, maximizes if the window was
    /// maximized, and reapplies the title bar tint.
    /// </summary>
    private void PutMainBack(Microsoft.UI.Xaml.Window main)
    {
        eventMargin = null;
        if (shellView is { } view)
        {
            view.Margin = new Thickness(0);
        }
        if (mainBeforeEvent is not { } before)
        {
            return;
        }
        // Cleared before restoring, so the next event captures the layout afresh.
        mainBeforeEvent = null;
        main.AppWindow.SetPresenter(AppWindowPresenterKind.Overlapped);
        if (main.AppWindow.Presenter is not OverlappedPresenter presenter)
        {
            return;
        }
        presenter.IsAlwaysOnTop = before.OnTop;
        presenter.SetBorderAndTitleBar(before.Border, before.TitleBar);
        presenter.IsResizable = before.Resizable;
        presenter.IsMaximizable = before.Maximizable;
        presenter.IsMinimizable = before.Minimizable;
        // The saved bounds are set first and the window maximized after, when it had been
        // maximized.
        main.AppWindow.MoveAndResize(before.Bounds);
        if (before.Maximized)
        {
            presenter.Maximize();
        }
        TitleBarTint.Apply(main);
        Log("[photo-booth] event layout put back");
    }

    /// <summary>
    /// Builds the push-to-talk controller with the call's guards (offline commands, local meeting
    /// recording, tour coding, the booth holding the mic) and an enabled test that needs sign-in
    /// and the dictation key preference. The timer is created here but not started;
    /// ReflectPushToTalkTicks starts it when something needs ticks.
    /// </summary>
    private void AttachPushToTalk(Microsoft.UI.Xaml.Window main, ShellViewModel shell, AppServices services,
        IslandHost host, IIslandSettings islandSettings, bool screens)
    {
        var controller = pushToTalk = services.CreatePushToTalk(
            new PushToTalkCall(shell.Call,
                () => OfflineCommandsOn,
                StopOfflineCommands,
                () => services.LocalMeetingRecording,
                () => pages?.GuidedTourCoding.CodingOn ?? false,
                () => shell.BoothHoldsMic),
            () => services.Auth.IsSignedIn && new Cortex.Core.CallKey.DictationKeyPreference(services.KeyValues).Enabled,
            DictationKeyDown);
        // The gate also counts the paste key as held, through PasteKeyHeld.
        var gate = dictationKeyGate = new KeyGateWatch(services.DictationKeyGate, PasteKeyHeld, Log);
        var ticks = pushToTalkTicks = main.DispatcherQueue.CreateTimer();
        ticks.Interval = PushToTalkTick;
        // Each tick advances the controller and the gate, then stops the timer if neither needs
        // ticks any more.
        ticks.Tick += (_, _) =>
        {
            controller.Tick();
            gate.Tick();
            ReflectPushToTalkTicks();
        };
        // Earcons and the Cue handler are only set up outside screens runs.
        if (!screens)
        {
            pushToTalkEarcons = new EarconQueue(() => new WasapiClipPlayer(null),
                error => Log("[ptt] the earcon did not play: " + error.GetType().Name));
            controller.Cue += cue => PlayPushToTalkCue(shell.Call, cue);
        }
        host.DictationBelow = () => shell.Call.HasCaptureLine;
        reflectDictationPill = () => ReflectDictationPill(main, shell, services, host, islandSettings);
        // The last seen capture state, so the host is told only when HasCaptureLine actually
        // changes.
        var capturing = shell.Call.HasCaptureLine;
        Action changed = () =>
        {
            ReflectPushToTalkTicks();
            reflectDictationPill?.Invoke();
        };
        controller.Changed += changed;
        PropertyChangedEventHandler callChanged = (_, e) =>
        {
            // Only Snapshot and IsActive changes on the call matter here.
            if (e.PropertyName is not ("Snapshot" or "IsActive"))
            {
                return;
            }
            if (shell.Call.HasCaptureLine != capturing)
            {
                capturing = shell.Call.HasCaptureLine;
                host.DictationBelowChanged();
            }
            reflectDictationPill?.Invoke();
        };
        shell.Call.PropertyChanged += callChanged;
        // A local meeting opening ends hands-free dictation with the "meeting" reason, on the UI
        // thread; a press that is not hands-free is left alone.
        Action meetingOpening = () => main.DispatcherQueue.TryEnqueue(() =>
        {
            if (!controller.InHandsFree)
            {
                return;
            }
            controller.StopHandsFree("meeting");
            ReflectPushToTalkTicks();
        });
        services.LocalMeetingOpening += meetingOpening;
        // Removes the changed, call and meeting handlers added above.
        detachPushToTalk = () =>
        {
            controller.Changed -= changed;
            shell.Call.PropertyChanged -= callChanged;
            services.LocalMeetingOpening -= meetingOpening;
        };
        // The tour is attached last, with the same controller.
        AttachGuidedTour(controller);
    }

    /// <summary>
    /// Called on the UI thread from the keyboard hook's DictationKeyMoved; the gate learns the key
    /// state and the timer is re-checked.
    /// </summary>
    private void DictationKeyMoved(bool down)
    {
        dictationKeyGate?.Moved(down);
        ReflectPushToTalkTicks();
    }

    /// <summary>
    /// Releases any held press in both the controller and the gate; used on session switch, on
    /// resume and when the tap keys are switched off.
    /// </summary>
    private void LetGoPushToTalk()
    {
        pushToTalk?.LetGo();
        dictationKeyGate?.LetGo();
        ReflectPushToTalkTicks();
    }

    /// <summary>
    /// Starts the timer when the controller or the gate needs ticks and stops it when neither does;
    /// does nothing before AttachPushToTalk has created the timer.
    /// </summary>
    private void ReflectPushToTalkTicks()
    {
        if (pushToTalkTicks is not { } ticks)
        {
            return;
        }
        var needed = (pushToTalk?.NeedsTicks ?? false) || (dictationKeyGate?.NeedsTicks ?? false);
        if (needed && !ticks.IsRunning)
        {
            ticks.Start();
            return;
        }
        if (!needed && ticks.IsRunning)
        {
            ticks.Stop();
        }
    }

    /// <summary>
    /// No cue plays while an active call has its output muted.
    /// </summary>
    private void PlayPushToTalkCue(CallViewModel call, PushToTalkCue cue)
    {
        if (call.IsActive && call.IsOutputMuted)
        {
            return;
        }
        pushToTalkEarcons?.Play(PushToTalkEarcon.For(cue));
    }

    /// <summary>
    /// Shows the push-to-talk state on the visible docked orb, else on the pill window by phase; a
    /// Finished outcome is also announced once through UI automation. When no phase case applies,
    /// the pill shows the call's capture line if the island sits at the top edge and is showing,
    /// and is hidden otherwise.
    /// </summary>
    private void ReflectDictationPill(Microsoft.UI.Xaml.Window main, ShellViewModel shell, AppServices services,
        IslandHost host, IIslandSettings islandSettings)
    {
        var view = pushToTalk?.View ?? PushToTalkView.Idle;
        // Leaving Finished clears the remembered outcome, so the same text is announced again the
        // next time.
        if (view.Phase != PushToTalkPhase.Finished)
        {
            pushToTalkSaid = null;
        }
        if (dockedOrb is { IsVisible: true } orb)
        {
            dictationPill?.Hide();
            ReflectDictationOnOrb(orb, view);
            return;
        }
        // The orb's dictation view is cleared when the orb is not visible, so it does not come
        // back stale.
        dockedOrb?.ShowDictation(null);
        switch (view.Phase)
        {
            // These cases also need the controller; with none they fall through to the
            // capture-line check below.
            case PushToTalkPhase.Listening or PushToTalkPhase.Opening when pushToTalk is { } pressing:
                // The pill's first argument is true while opening or while the mic is not live
                // yet.
                Pill(services).Show(view.Phase == PushToTalkPhase.Opening || !view.MicLive, () => pressing.Level);
                return;
            case PushToTalkPhase.HandsFree when pushToTalk is { } handsFree:
                Pill(services).ShowHandsFree(!view.MicLive, () => handsFree.Level);
                return;
            case PushToTalkPhase.Stopping:
                Pill(services).ShowStopping();
                return;
            case PushToTalkPhase.Finished when view.Outcome is { } outcome:
                Pill(services).Say(outcome);
                if (outcome != pushToTalkSaid)
                {
                    Announce(main, outcome, "cortex-ptt");
                }
                pushToTalkSaid = outcome;
                return;
        }
        // A call's own dictation uses the pill only when the island is at the top edge and
        // showing.
        if (shell.Call.HasCaptureLine && islandSettings.AtTopEdge && host.IsShowing)
        {
            Pill(services).Show(shell.Call.CapturePaused, () => shell.Call.Amplitude);
            return;
        }
        dictationPill?.Hide();
    }

    /// <summary>
    /// Mirrors the pill's phases on the orb. The first argument is true only while listening with a
    /// live mic; press phases get a level source, CancelPressesFromOrb and true, hands-free gets
    /// StopHandsFree and false, and stopping gets no level. A Finished outcome is shown once as a
    /// note.
    /// </summary>
    private void ReflectDictationOnOrb(DockedOrbIsland orb, PushToTalkView view)
    {
        switch (view.Phase)
        {
            case PushToTalkPhase.Listening or PushToTalkPhase.Opening when pushToTalk is { } pressing:
                orb.ShowDictation(new DockedOrbDictation(view.Phase == PushToTalkPhase.Listening && view.MicLive,
                    () => pressing.Level, CancelPressesFromOrb, true));
                return;
            case PushToTalkPhase.HandsFree when pushToTalk is { } handsFree:
                orb.ShowDictation(new DockedOrbDictation(view.MicLive, () => handsFree.Level, StopHandsFree, false));
                return;
            case PushToTalkPhase.Stopping:
                orb.ShowDictation(new DockedOrbDictation(false, null, CancelPressesFromOrb, true));
                return;
            case PushToTalkPhase.Finished when view.Outcome is { } outcome:
                orb.ShowDictation(null);
                if (outcome != pushToTalkSaid)
                {
                    orb.ShowNote(outcome);
                }
                pushToTalkSaid = outcome;
                return;
        }
        orb.ShowDictation(null);
    }

    /// <summary>
    /// The orb's stop action; it does nothing unless the controller is in hands-free.
    /// </summary>
    private void StopHandsFree()
    {
        if (pushToTalk is not { InHandsFree: true } controller)
        {
            return;
        }
        controller.StopHandsFree("orb");
        ReflectPushToTalkTicks();
    }

    /// <summary>
    /// Does nothing when there is no controller or it is idle; otherwise logs whether CancelPresses
    /// took the cancel.
    /// </summary>
    private void CancelPressesFromOrb()
    {
        if (pushToTalk is not { View.Phase: not PushToTalkPhase.Idle } controller)
        {
            return;
        }
        Log("[ptt] orb pressed outcome=" + (controller.CancelPresses("pill") ? "cancelled" : "ignored"));
        ReflectPushToTalkTicks();
    }

    /// <summary>
    /// Creates the pill window on first use and keeps it. Its stop button tries in order: stopping
    /// hands-free, cancelling a press that is not idle, and otherwise stopping the call's capture.
    /// </summary>
    private DictationPillWindow Pill(AppServices services)
    {
        if (dictationPill is { } existing)
        {
            return existing;
        }
        var pill = dictationPill = new DictationPillWindow();
        pill.StopRequested += () =>
        {
            if (pushToTalk is { InHandsFree: true } handsFree)
            {
                Log("[ptt] pill pressed outcome=stopped");
                handsFree.StopHandsFree("pill");
                ReflectPushToTalkTicks();
                return;
            }
            if (pushToTalk is { View.Phase: not PushToTalkPhase.Idle } pressing)
            {
                Log("[ptt] pill pressed outcome=" + (pressing.CancelPresses("pill") ? "cancelled" : "ignored"));
                ReflectPushToTalkTicks();
                return;
            }
            Log("[dictation] pill pressed outcome=stopped");
            services.StopCapture();
        };
        return pill;
    }

    /// <summary>
    /// Stops the timer first so no tick reaches the controller after it is disposed, tears down the
    /// tour while the controller still exists, detaches handlers, then disposes the controller,
    /// releases the gate and closes the earcons and the pill.
    /// </summary>
    private void DisposePushToTalk()
    {
        pushToTalkTicks?.Stop();
        DisposeGuidedTour();
        detachPushToTalk?.Invoke();
        detachPushToTalk = reflectDictationPill = null;
        pushToTalk?.Dispose();
        pushToTalk = null;
        dictationKeyGate?.LetGo();
        dictationKeyGate = null;
        pushToTalkEarcons?.Dispose();
        pushToTalkEarcons = null;
        dictationPill?.Close();
        dictationPill = null;
    }

    /// <summary>
    /// The main window's layout from before the event, read back by PutMainBack.
    /// </summary>
    private sealed record MainLayout(
        RectInt32 Bounds,
        bool Maximized,
        bool Border,
        bool TitleBar,
        bool OnTop,
        bool Resizable,
        bool Maximizable,
        bool Minimizable);
}
