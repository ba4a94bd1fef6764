namespace Cortex.App.Modes.Tour;

/// <summary>Something a tour step does, on arrival, on a button or on a skip.</summary>
public enum ModeTourAction
{
    None,
    TurnOnDictationKey,
    OpenNotepad,
    TurnOnWorkOffline,
    StartTalk,
    StartCoding,
    WarmCoding,
    StartMeeting,
    StartPodcastMeeting,
    PlayOpeningTurns,
    PlayAnalysisTurns,
    EndSample,
    OpenMic,
    ResumeSample,
    EndMeeting,
    ReadyPhotoBooth,
    StartPhotoBooth,
}
