using Cortex.App.Shared;
using Cortex.Core.Desktop.Offline;

namespace Cortex.App.Settings;

/// <summary>Which state the offline readiness line is in.</summary>
public enum OfflineReadinessKind
{
    Ready,
    /// <summary>Still asking what this PC can hear.</summary>
    Checking,
    NeedsDesktopControl,
    NeedsListening,
    NeedsModel,
    GettingReady,
    DownloadFailed,
}

/// <summary>The readiness line's one action.</summary>
public enum OfflineReadinessAction
{
    None,
    OpenDesktopControl,
    Download,
    Retry,
    Cancel,
    Remove,
}

/// <summary>
/// Whether working offline is ready on this PC, in one line with at most one action, the percent
/// of a download in progress and a note on what happens meanwhile.
/// </summary>
public sealed record OfflineReadiness(
    OfflineReadinessKind Kind,
    string Line,
    OfflineReadinessAction Action,
    string? ActionLabel,
    double? Percent,
    string? Note)
{
    public bool IsReady => Kind == OfflineReadinessKind.Ready;
    public bool HasAction => Action != OfflineReadinessAction.None;
    public bool HasNote => Note is not null;
    public bool ShowsProgress => Kind == OfflineReadinessKind.GettingReady;

    public Tone Tone => Kind switch
    {
        OfflineReadinessKind.Ready => Tone.Success,
        OfflineReadinessKind.Checking or OfflineReadinessKind.GettingReady => Tone.Secondary,
        _ => Tone.Warning,
    };

    public string Glyph => OfflinePartText.Glyph(Tone);

    /// <summary>
    /// Desktop control comes first, then listening, then the model. Without a model (none on this
    /// PC, or no way to run it) listening alone is ready. Until the model is there, the note says
    /// where calls go: to the cloud while working offline is off, nowhere while it is on.
    /// </summary>
    public static OfflineReadiness Decide(bool workOffline, bool desktopControl, LocalSpeechPaths? speech, OfflineModelSnapshot? model)
    {
        if (!desktopControl)
        {
            return new(OfflineReadinessKind.NeedsDesktopControl, DesktopControlText.OfflineNeedsDesktopControl,
                OfflineReadinessAction.OpenDesktopControl, DesktopControlText.OfflineOpenDesktopControl, null, null);
        }

        if (speech is null)
        {
            return new(OfflineReadinessKind.Checking, DesktopControlText.LocalSpeechChecking,
                OfflineReadinessAction.None, null, null, null);
        }

        if (!speech.Hears)
        {
            return new(OfflineReadinessKind.NeedsListening, DesktopControlText.OfflineNeedsListening,
                OfflineReadinessAction.None, null, null, null);
        }

        var meanwhile = workOffline ? DesktopControlText.OfflineMeanwhileNoCalls : DesktopControlText.OfflineMeanwhileCloud;
        return model?.Phase switch
        {
            null or LocalModelPhase.Present or LocalModelPhase.Installed =>
                new(OfflineReadinessKind.Ready, DesktopControlText.OfflineReady,
                    model is null ? OfflineReadinessAction.None : OfflineReadinessAction.Remove,
                    model is null ? null : "Remove", null, null),

            LocalModelPhase.Checking or LocalModelPhase.Downloading => GettingReady(
                Math.Floor((model.Fraction ?? 0) * 100), OfflineReadinessAction.Cancel, DesktopControlText.OfflineCancel, meanwhile),

            LocalModelPhase.Verifying => GettingReady(100, OfflineReadinessAction.None, null, meanwhile),

            LocalModelPhase.Canceled or LocalModelPhase.Failed or LocalModelPhase.Corrupt =>
                new(OfflineReadinessKind.DownloadFailed, DesktopControlText.OfflineDownloadFailed,
                    OfflineReadinessAction.Retry, DesktopControlText.OfflineRetry, null, meanwhile),

            _ => new(OfflineReadinessKind.NeedsModel, DesktopControlText.OfflineNeedsModel(model.Bytes),
                OfflineReadinessAction.Download, DesktopControlText.OfflineDownload, null, meanwhile),
        };
    }

    private static OfflineReadiness GettingReady(double percent, OfflineReadinessAction action, string? label, string note) =>
        new(OfflineReadinessKind.GettingReady, DesktopControlText.OfflineGettingReady(percent), action, label, percent, note);
}
