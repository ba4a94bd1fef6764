using Cortex.App.Modes.Tour;
using Cortex.Core.Desktop;
using Cortex.Core.Desktop.ScreenText;

namespace Cortex.App.Composition;

public sealed partial class ShellPages
{
    /// <summary>Quit waits no longer than this for the tour's putting back.</summary>
    private static readonly TimeSpan QuitWithin = TimeSpan.FromSeconds(2);

    private ModeTourReset<object> guidedTourReset;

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
        GuidedTourLiveAudio = new ModeTourLiveAudio(GuidedTour, idle, log);
        GuidedTourClip = new TourClipStage();
        guidedTourReset = new ModeTourReset<object>(new GuidedTourDesk(this), settings, log);
        // A finished tour leaves none of its meeting's state for the next.
        GuidedTour.Ended += _ => GuidedTourLiveAudio.Reset();
    }

    /// <summary>Runs a step's action: the switches a tour turns on, recorded so they are put back.</summary>
    private void RunTourAction(ModeTourAction action)
    {
        switch (action)
        {
            case ModeTourAction.TurnOnDictationKey:
                guidedTourReset.Turn(ModeTourSwitch.DictationKey, true);
                break;
            case ModeTourAction.TurnOnWorkOffline:
                guidedTourReset.Turn(ModeTourSwitch.WorkOffline, true);
                break;
            case ModeTourAction.None:
                break;
            default:
                log("[tour] action=" + action + " has no door here");
                break;
        }
    }
}
