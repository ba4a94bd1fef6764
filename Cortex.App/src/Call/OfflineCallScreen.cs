using Cortex.App.Modes;

namespace Cortex.App.Call;

/// <summary>
/// What one mode's offline call screen says and does — computed once here so the panel finds the
/// text where it finds the view.
/// </summary>
public sealed record OfflineCallScreen(
    CortexMode Mode,
    string Title,
    string Line,
    bool Listens,
    bool OffersModelDownload = false)
{
    // The command surface on its own.
    public const string CommandsLine = "Working offline: say a command, like scroll down, or say stop.";
    /// <summary>
    /// Desktop and Talk share CommandsLine. Any mode For does not list gets the Talk screen, whose
    /// Mode reads Talk rather than the mode asked for.
    /// </summary>
    public const string DictateLine = "Working offline: say start dictating, and what you say is typed.";
    public const string MeetingLine =
        "Recording a meeting needs a connection, so it can't start while you work offline.";
    /// <summary>
    /// For covers every coding state except Ready and NeedsModel, including the default
    /// NeedsConnection.
    /// </summary>
    public const string CodingLine =
        "Coding mode needs a connection, so it can't start while you work offline.";
    public const string CodingOfflineLine =
        "Working offline: say what to build or change, like a game or the page, or say undo that.";
    /// <summary>
    /// The only screen with OffersModelDownload set. It does not listen until the model is ready.
    /// </summary>
    public const string CodingNeedsModelLine =
        "Coding writes with the offline model on this PC, which isn't ready yet.";
    /// <summary>
    /// The download button's label, for the screen that offers one.
    /// </summary>
    public const string DownloadModel = "Download the offline model";
    public const string CouldNotListenLine = "Offline commands couldn't start on this computer.";

    /// <summary>
    /// The screen for a mode offline. Coding listens once the offline model is ready, and offers
    /// the download while it is not. Talk is the commands surface too.
    /// </summary>
    public static OfflineCallScreen For(CortexMode mode, OfflineCodingState coding = OfflineCodingState.NeedsConnection) => mode switch
    {
        CortexMode.Coding => coding switch
        {
            OfflineCodingState.Ready => new OfflineCallScreen(mode, "Coding mode", CodingOfflineLine, true),
            OfflineCodingState.NeedsModel => new OfflineCallScreen(mode, "Coding mode", CodingNeedsModelLine, false, true),
            _ => new OfflineCallScreen(mode, "Coding mode", CodingLine, false),
        },
        CortexMode.Dictate => new OfflineCallScreen(mode, "Dictate", DictateLine, true),
        CortexMode.Desktop => new OfflineCallScreen(mode, "Desktop mode", CommandsLine, true),
        CortexMode.Meeting => new OfflineCallScreen(mode, "Record meeting", MeetingLine, false),

        // Talk, which is the commands surface; every other mode falls through to the same.
        _ => new OfflineCallScreen(CortexMode.Talk, "On-Device assistant for OEMs", CommandsLine, true),
    };
}
