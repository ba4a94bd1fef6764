namespace Cortex.App.Modes.Tour;

/// <summary>
/// What the state of the app is, for the tours whose steps branch.
/// Read off the shell's flags rather than carried as its own set, so a switch in Settings shows up
/// in a tour that is already open.
///
/// SignedIn is not consulted as a branch: the window is only ever opened for a signed-in
/// user, and each app signs in before it can show a tour.
///
/// LocalSpeechAnswers is null while the setting has not loaded, or while a press is being
/// written — and then no line is drawn at all: a setting that has not loaded is not one that is off.
/// </summary>
public sealed record ModeTourContext(
    bool SignedIn,
    bool DictationKeyOn,
    bool? LocalSpeechAnswers,
    bool MeetingRecording)
{
    /// The total a first download of the Booth's speech models would take, or 0 when none will.
    /// The tour quotes it as 'about N GB'.
    public long BoothDownloadBytes { get; init; }

    /// Automatic tidy-up is switched on (Settings → Writing).
    public bool CleanupOn { get; init; } = true;

    /// Whether a tour is running right now.
    public bool TourRunning { get; init; }

    /// What a hello has already found wrong, carried onto the tour window when it switches
    /// to Settings → Troubleshoot.
    public ModeTourTrouble Trouble { get; init; }

    /// True when this build records meetings at all.
    public bool MeetingRecorderOn { get; init; } = true;

    /// Whether the notes model is on this machine.
    public bool NotesModelReady { get; init; } = true;

    /// The 'a meeting is being recorded' notice — the first-run notice, or the message
    /// Settings keeps while a recording is under way.
    public bool MeetingDisclosed { get; init; } = true;

    /// True when this build answers questions out loud at all.
    public bool TalkOnThisPc { get; init; }

    /// Whether the preferred voice agent is connected (the health window's Voice row).
    public bool? TalkAgentReady { get; init; } = false;

    /// True when the microphone would hear the app's own spoken answer.
    public bool RuntimeHearsItself { get; init; }

    /// True once the desktop-control switch is on.
    public bool DesktopControlOn { get; init; }

    /// Off-grid mode, which takes precedence over every other source of models.
    public bool WorkOffline { get; init; }

    /// A call or meeting is under way.
    public bool CallActive { get; init; }

    /// Whether this build has an area on the meeting card at all.
    public bool MeetingCardOn { get; init; } = true;

    /// Whether the podcast tour has anything to stand on.
    public bool PodcastOn { get; init; }

    /// Whether a camera device is present; an unknown answer is not a 'no'.
    public bool? CameraPresent { get; init; } = true;

    /// The mode allows camera tools at all — independent of whether a camera is plugged in.
    public bool CameraAllowed { get; init; } = true;

    /// Whether the big flagship conversation model is downloaded and installed.
    public bool BoothModelReady { get; init; } = true;
}
