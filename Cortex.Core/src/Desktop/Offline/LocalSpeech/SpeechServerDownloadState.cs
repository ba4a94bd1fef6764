namespace Cortex.Core.Desktop.Offline.LocalSpeech;

/// <summary>
/// The speech server download at one moment: its step, percent (null where the step has none),
/// bytes done of the total, whether the connection is metered, the problem that stopped it, the
/// bytes it needs free, and whether it runs.
/// </summary>
public sealed record SpeechServerDownloadState(
    SpeechServerDownloadStep Step,
    int? Percent = null,
    long Done = 0,
    long Total = 0,
    bool Metered = false,
    SpeechServerDownloadProblem Problem = SpeechServerDownloadProblem.Interrupted,
    long Needed = 0)
{
    public static readonly SpeechServerDownloadState Idle = new(SpeechServerDownloadStep.Idle);

    /// <summary>Whether work is underway: from asking for the bundle through switching to it.</summary>
    public bool Runs => Step is SpeechServerDownloadStep.Preparing or SpeechServerDownloadStep.Downloading
        or SpeechServerDownloadStep.Verifying or SpeechServerDownloadStep.Unpacking
        or SpeechServerDownloadStep.Installing or SpeechServerDownloadStep.Switching;
}
