using Cortex.App.Modes;
using Cortex.App.Modes.Tour;
using Cortex.App.Shared;
using Cortex.Core.Desktop;
using Cortex.Core.Desktop.Offline;
using Cortex.Core.Desktop.ScreenText;
using Cortex.Core.Sessions.Notetake;
using Cortex.Windows.PhotoBooth;

namespace Cortex.App.Composition;

public sealed partial class ShellPages
{
    /// <summary>Quit waits no longer than this for the tour's putting back.</summary>
    private static readonly TimeSpan QuitWithin = TimeSpan.FromSeconds(2);

    private ModeTourReset<object> guidedTourReset;
    private ModeTourBooth guidedTourBooth;
    // What AttachGuidedTour hands over: the app's own parts, and its UI thread.
    private AppServices? tourServices;
    private Action<Action> tourUi = work => work();
    private IPhotoBoothWindow? tourBoothWindow;
    private Cortex.Core.Desktop.Offline.PhotoBooth.PhotoBoothCall? tourBoothCall;
    private Cortex.Core.Audio.ClipAudioSource? followedClip;
    private OfflineSessionState tourOfflineNow = OfflineSessionState.Idle;

    /// <summary>The sample meeting the live-audio tour plays: a silent placeholder clip shipped beside the app.</summary>
    public static string SampleClip => Path.Combine(AppContext.BaseDirectory, "Tour", "sample-meeting.wav");

    /// <summary>The context the guided tours on Modes &amp; Tours are posed with for the screens probe; null when none is posed.</summary>
    public ModeTourContext? PosedGuidedTours { get; private set; }

    /// <summary>Raised when the guided tours are posed or taken down.</summary>
    public event Action? GuidedToursPosed;

    /// <summary>Poses the guided tours with this context, or takes them down with null; nothing happens when it is already so.</summary>
    public void ShowGuidedToursForScreens(ModeTourContext? context)
    {
        if (PosedGuidedTours == context) return;
        PosedGuidedTours = context;
        GuidedToursPosed?.Invoke();
    }

    /// <summary>The live state the tours are offered over (App hands over AppServices.TourContext); null before it is.</summary>
    public Func<ModeTourContext>? GuidedTourContext { get; set; }

    /// <summary>The tours on offer now over the live state, the running tour and the call taken in; empty without it.</summary>
    public TourShelf GuidedTourShelf() => GuidedTourContext?.Invoke() is { } context
        ? ModeTours.Shelf(context with { TourRunning = GuidedTour.IsRunning, CallActive = shell.Call.IsActive })
        : TourShelf.Empty;

    /// <summary>Starts an offered tour as the guided tour, unless the shelf said it cannot start.</summary>
    public void StartGuidedTour(TourOffer offer)
    {
        if (offer.Enabled) GuidedTour.Start(offer.Tour);
    }

    /// <summary>The guided tour being walked, whose card the coach window shows.</summary>
    public ModeTourStore GuidedTour { get; private set; }

    /// <summary>Follows push-to-talk for the dictation tour.</summary>
    public ModeTourDictation GuidedTourDictation { get; private set; }

    /// <summary>Follows the coding tour's session; CodingOn while the tour owns one.</summary>
    public ModeTourCoding GuidedTourCoding { get; private set; }

    /// <summary>Follows the talk tour's call and its offline listener.</summary>
    public ModeTourTalk GuidedTourTalk { get; private set; }

    /// <summary>Follows the live-audio tour's sample meeting.</summary>
    public ModeTourLiveAudio GuidedTourLiveAudio { get; private set; }

    /// <summary>The clip a tour plays on the docked orb's card.</summary>
    public TourClipStage GuidedTourClip { get; private set; }

    /// <summary>Whether the meeting now recorded is the live-audio tour's own.</summary>
    public bool HoldsTourMeeting => GuidedTourLiveAudio.MeetingId is not null;

    // What App hands the tours: the doors to its windows, the island and push-to-talk.
    public Func<float>? GuidedTourVoiceLevel { get; set; }
    public Func<bool>? GuidedTourNoInternet { get; set; }
    public Action? GuidedTourStopDictation { get; set; }
    public Func<PixelRect?>? GuidedTourMainBounds { get; set; }
    public Func<ModeTourTarget, PixelRect?>? GuidedTourPartBounds { get; set; }
    public Func<PixelRect?>? GuidedTourIslandBounds { get; set; }
    public Func<IPhotoBoothWindow?>? GuidedTourBooth { get; set; }
    public Action? GuidedTourShowMain { get; set; }
    public Action? GuidedTourShowMeetingCard { get; set; }
    public Action<bool>? GuidedTourHoldMeetingCard { get; set; }
    public Func<bool>? TourHasIsland { get; set; }
    public Func<bool>? TourIslandIsOrb { get; set; }
    public Action<bool>? TourIsland { get; set; }

    /// <summary>Raised when the tour coach should be placed again.</summary>
    public event Action? GuidedTourPlace;

    /// <summary>
    /// The screen bounds of what the tour's step points at: the island's card for the island, the
    /// main window's part otherwise; null for no target or one that is not on screen.
    /// </summary>
    public PixelRect? GuidedTourTarget() =>
        TargetBounds(GuidedTour.Target, GuidedTourIslandBounds, GuidedTourPartBounds);

    internal static PixelRect? TargetBounds(ModeTourTarget target, Func<PixelRect?>? island,
        Func<ModeTourTarget, PixelRect?>? part) => target switch
    {
        ModeTourTarget.None => null,
        ModeTourTarget.Island => island?.Invoke(),
        _ => part?.Invoke(target),
    };

    /// <summary>The room the coach may sit in when there is no target: the main window, while it shows.</summary>
    public PixelRect? GuidedTourRoom() => GuidedTourMainBounds?.Invoke();

    /// <summary>Puts back the switches a tour left turned in a run that did not end.</summary>
    public void RecoverGuidedTourSwitches() => guidedTourReset.RecoverSwitches();

    /// <summary>Ends a running tour for the quit and puts back what it turned, before the process goes.</summary>
    public void EndGuidedTourForQuit()
    {
        if (!GuidedTour.IsRunning) return;
        GuidedTour.End(ModeTourEndWhy.Quit);
        guidedTourReset.Quit(GuidedTourDictation.TakeCopied(), QuitWithin);
    }

    private void BuildGuidedTour(IKeyValueStore settings, TimeProvider time)
    {
        var idle = new ModeTourIdle(time);
        GuidedTour = new ModeTourStore(RunTourAction, log, time,
            noInternet: () => GuidedTourNoInternet?.Invoke() ?? false);
        GuidedTourDictation = new ModeTourDictation(GuidedTour, idle, log);
        GuidedTourCoding = new ModeTourCoding(GuidedTour, idle, log);
        GuidedTourTalk = new ModeTourTalk(GuidedTour, idle, log);
        GuidedTourLiveAudio = new ModeTourLiveAudio(GuidedTour, idle, log);
        guidedTourBooth = new ModeTourBooth(idle, work => tourUi(work));
        GuidedTourClip = new TourClipStage();
        guidedTourReset = new ModeTourReset<object>(new GuidedTourDesk(this), settings, log);
        // A tour starts from the state the app is in (a session or call already on is not its own), and the coding
        // tour stages its own game, which its end clears.
        GuidedTour.Started += tour =>
        {
            GuidedTourCoding.Reset(tourOfflineNow.IsActive && tourOfflineNow.Coding);
            GuidedTourTalk.Reset(shell.Call.TalksOnThisPc, tourOfflineNow.IsActive);
            guidedTourReset.Began(stage: tour.Id == ModeTours.CodingId);
        };
        // A finished tour leaves none of its meeting's state for the next.
        GuidedTour.Ended += _ => GuidedTourLiveAudio.Reset();
        // An ended tour puts back what it turned (a quit does so itself, in EndGuidedTourForQuit); Modes opens
        // again unless another tour takes its place, and Work offline stays on for a session the visitor moved on to.
        GuidedTour.Ended += why =>
        {
            if (why != ModeTourEndWhy.Quit)
                _ = guidedTourReset.Ended(why, GuidedTourDictation.TakeCopied(), openModes: why != ModeTourEndWhy.TryAnother,
                    movedOn: ModeTourCoding.MovedOn(GuidedTour.LastEndBy, tourOfflineNow));
        };
        GuidedTourLiveAudio.RecordingBegan += FollowSampleClip;
        // The pause for your turn may already be reached (the clip's end stands for it) when its step arrives.
        GuidedTour.PropertyChanged += (_, _) =>
        {
            if (GuidedTour.Awaits == ModeTourEvent.SamplePaused) GuidedTourLiveAudio.CatchUp();
        };
    }

    /// <summary>
    /// Joins the tours to the app's own events: the shell's switches (handed over by then), the offline session
    /// and its game turns, the call, the meeting and its cue, and the booth's closer look.
    /// </summary>
    public void AttachGuidedTour(AppServices services, Action<Action> ui)
    {
        tourServices = services;
        tourUi = ui;
        // An earlier run's sample meetings go at launch.
        services.RemoveTourMeetings(atLaunch: true);
        var call = shell.Call;
        shell.DesktopControlSettings.Changed += () => ui(ReportGuidedTourSwitches);
        services.OfflineSessionChanged += state => ui(() =>
        {
            tourOfflineNow = state;
            var endedBy = ModeTourCoding.EndedBy(state, call.EndAskedBy);
            GuidedTourCoding.Changed(state.IsActive && state.Coding, state.Phase == OfflineSessionPhase.Writing, state.Heard, endedBy);
            GuidedTourTalk.OfflineChanged(state.IsActive, endedBy);
        });
        services.GameTurned += turn => ui(() => GuidedTourCoding.Turned(turn));
        call.PropertyChanged += (_, _) => GuidedTourTalk.Changed(call.TalksOnThisPc, call.Transcript,
            call.IsAgentSpeaking, ModeTourTalk.EndedBy(call.Snapshot, call.EndAskedBy));
        services.TalkCommandRan += ids => ui(() => GuidedTourTalk.Ran(ids));
        services.OfflineTalkAnswered += () => ui(GuidedTourTalk.Answered);
        if (shell.Notes is { } notes)
            notes.PropertyChanged += (_, _) => GuidedTourLiveAudio.Changed(notes.State, notes.HasMeetingSession,
                notes.RecordingMeetingId, call.EndAskedBy);
        // The card's 'Say "next"', heard in the tour's meeting.
        services.TourCueHeard += () => ui(() => GuidedTour.Next("voice"));
        services.LocalMeetingNotesReady += meeting => ui(() => TourMeetingKept(meeting));
        services.PhotoBoothLookedCloser += () => ui(() => GuidedTour.Handle(ModeTourEvent.LookedCloser));
    }

    /// <summary>A switch the step waits to see on is reported once it is.</summary>
    private void ReportGuidedTourSwitches()
    {
        var switches = shell.DesktopControlSettings;
        if (GuidedTour.Awaits == ModeTourEvent.WorkOfflineOn && switches.WorkOffline)
            GuidedTour.Handle(ModeTourEvent.WorkOfflineOn);
        if (GuidedTour.Awaits == ModeTourEvent.DictationKeyOn && switches.DictationKeyEnabled)
            GuidedTour.Handle(ModeTourEvent.DictationKeyOn);
    }

    /// <summary>
    /// Runs a step's action as the app does it: the switches a tour turns on (recorded so they are put back), Notepad,
    /// the modes, the tour's meeting and its sample, and the photo booth.
    /// </summary>
    private void RunTourAction(ModeTourAction action)
    {
        switch (action)
        {
            case ModeTourAction.TurnOnDictationKey:
                guidedTourReset.Turn(ModeTourSwitch.DictationKey, true);
                ReportGuidedTourSwitches();
                break;
            case ModeTourAction.TurnOnWorkOffline:
                guidedTourReset.Turn(ModeTourSwitch.WorkOffline, true);
                ReportGuidedTourSwitches();
                break;
            case ModeTourAction.OpenNotepad:
                _ = OpenGuidedTourNotepadAsync();
                break;
            case ModeTourAction.StartTalk:
                shell.ChooseMode(CortexMode.Talk, TourSource);
                // An offline session already listening is taken up as Talk's, not started again.
                GuidedTourTalk.Claim();
                break;
            case ModeTourAction.StartCoding:
                shell.ChooseMode(CortexMode.Coding, TourSource);
                // A coding session already on is taken up as the tour's, not started again.
                GuidedTourCoding.Claim();
                break;
            case ModeTourAction.WarmCoding:
                tourServices?.WarmCodingGames();
                break;
            case ModeTourAction.StartMeeting or ModeTourAction.PlayOpeningTurns:
                PlayGuidedTourSample();
                break;
            case ModeTourAction.OpenMic:
                shell.Notes?.AskOutLoud();
                break;
            case ModeTourAction.ResumeSample:
                // The placeholder has no turns after the visitor's: its end already counted.
                GuidedTourClip.Resume();
                GuidedTourLiveAudio.TurnOver();
                GuidedTourLiveAudio.CatchUp();
                break;
            case ModeTourAction.EndSample:
                GuidedTourLiveAudio.SampleFinished(skipped: true);
                break;
            case ModeTourAction.EndMeeting:
                GuidedTourLiveAudio.EndRequested();
                _ = shell.Notes?.EndAsync(finalize: true);
                break;
            case ModeTourAction.ReadyPhotoBooth:
                _ = ReadyGuidedTourBoothAsync();
                break;
            case ModeTourAction.StartPhotoBooth:
                _ = StartGuidedTourBoothAsync();
                break;
            case ModeTourAction.None:
                break;
            default:
                log("[tour] action=" + action + " has no door here");
                break;
        }
    }

    private const string TourSource = "tour";

    /// <summary>Opens the dictation tour's Notepad through the reset, which closes it when the tour ends.</summary>
    private async Task OpenGuidedTourNotepadAsync() =>
        log("[tour] notepad=" + (await guidedTourReset.OpenNotepadAsync()).ToString().ToLowerInvariant());

    /// <summary>
    /// Starts the tour's meeting over the sample clip (the meeting hears the clip instead of the PC's sound) and
    /// shows the clip on the card.
    /// </summary>
    private void PlayGuidedTourSample()
    {
        tourServices?.RecordNextMeetingForTour(SampleClip);
        GuidedTourClip.Show(SampleClip, ModeTourText.SampleClipTitle, ModeTourText.SampleClipCaption);
        shell.ChooseMode(CortexMode.Meeting, TourSource);
        GuidedTourShowMeetingCard?.Invoke();
        // A meeting begun at once has its clip now; one behind the notice has it once it records.
        FollowSampleClip();
    }

    /// <summary>The sample's progress as the tour's meeting hears its clip: halfway, then its end.</summary>
    private void FollowSampleClip()
    {
        if (tourServices?.TourClip is not { } clip || clip == followedClip) return;
        followedClip = clip;
        var half = (long)(clip.Length.TotalSeconds * 16_000);
        long heard = 0;
        clip.Captured += (frame, _) =>
        {
            var now = Interlocked.Add(ref heard, frame.Length);
            if (now >= half && now - frame.Length < half) tourUi(GuidedTourLiveAudio.SampleHalfway);
        };
        clip.Finished += () => tourUi(() => GuidedTourLiveAudio.SampleFinished());
    }

    /// <summary>The tour's meeting was kept with its notes: the notes step is met, and its page opens once.</summary>
    private void TourMeetingKept(LocalMeeting meeting)
    {
        if (meeting.Id != GuidedTourLiveAudio.MeetingId) return;
        // Kept with its notes, it is not removed with the tour's other sample meetings.
        tourServices?.KeepTourMeeting(meeting.Id);
        GuidedTourLiveAudio.Kept(meeting.Status);
        if (!GuidedTourLiveAudio.WantsPage) return;
        shell.Open(new NavTarget("note", LocalMeetingNote.NoteId(meeting)));
        GuidedTourLiveAudio.PageOpened();
    }

    /// <summary>Readies the booth's model, reporting whether it is here.</summary>
    private async Task ReadyGuidedTourBoothAsync()
    {
        if (tourServices is not { } services) return;
        var ready = await services.ReadyPhotoBoothAsync();
        tourUi(() => GuidedTour.Handle(ready ? ModeTourEvent.BoothModelReady : ModeTourEvent.BoothModelFailed));
    }

    /// <summary>
    /// Opens the booth's window and, with the camera on, its call: what the camera, the call, its answers and
    /// the photo do is reported, and the call is followed for the tour's idle clock while it lasts.
    /// </summary>
    private async Task StartGuidedTourBoothAsync()
    {
        if (tourServices is not { } services || GuidedTourBooth?.Invoke() is not { } window) return;
        tourBoothWindow = window;
        var camera = await window.OpenAsync();
        var opened = camera switch
        {
            PhotoBoothCameraState.ShutterClosed => ModeTourEvent.CameraShut,
            PhotoBoothCameraState.NoCamera or PhotoBoothCameraState.AccessDenied or PhotoBoothCameraState.InUse
                or PhotoBoothCameraState.Unavailable => ModeTourEvent.CameraRefused,
            _ => ModeTourEvent.BoothOpened,
        };
        tourUi(() => GuidedTour.Handle(opened));
        if (opened != ModeTourEvent.BoothOpened) return;
        var call = tourBoothCall = services.PhotoBoothCall(window);
        tourUi(() => guidedTourBooth.Attach(call));
        call.Started += () => tourUi(() => GuidedTour.Handle(ModeTourEvent.CallStarted));
        call.Said += _ => tourUi(() => GuidedTour.Handle(ModeTourEvent.Answered));
        call.Ended += dropped => tourUi(() =>
        {
            guidedTourBooth.Detach();
            if (dropped) GuidedTour.Handle(ModeTourEvent.CallDropped);
        });
        window.Taken += _ => tourUi(() => GuidedTour.Handle(ModeTourEvent.PhotoTaken));
        try
        {
            await call.ListenAsync();
            window.Ready();
        }
        catch (Exception e) when (e is not OutOfMemoryException)
        {
            log("[tour] booth call failed error=" + e.GetType().Name);
            tourUi(() => GuidedTour.Handle(ModeTourEvent.CallDropped));
        }
    }
}
