using System.Globalization;

namespace Cortex.Core.Desktop.Offline.PhotoBooth;

/// <summary>Every sentence the vision support download says.</summary>
public static class VisionSupportText
{
    public const string Waiting = "Waiting to download…";
    public const string Ready = "On this PC";
    public const string Connect = "Connect to the internet to download it.";
    public const string Unreachable = "Couldn't reach the download. Check your connection and try again.";
    public const string Stopped = "The download stopped before it finished.";
    public const string RuntimeFailed = "The runtime vision support needs couldn't be installed.";

    /// <summary>The sentence for a reading; online decides what a missing download says.</summary>
    public static string Line(PhotoBoothDownloadState state, bool online) => state.Phase switch
    {
        PhotoBoothDownloadPhase.Missing => online ? OneTime(state.Total) : Connect,
        PhotoBoothDownloadPhase.Waiting => Waiting,
        PhotoBoothDownloadPhase.Working => state.Runtime
            ? "Getting the runtime ready · " + Progress(state)
            : "Downloading · " + Progress(state),
        PhotoBoothDownloadPhase.Ready => Ready,
        _ => DidntDownload(state),
    };

    /// <summary>
    /// Percent, bytes and, when known, time left: "40% (400 MB of 1.0 GB) · 2 min left". A
    /// reading with no total reads as 0%.
    /// </summary>
    public static string Progress(PhotoBoothDownloadState state)
    {
        var percent = (int)Math.Floor((state.Fraction ?? 0) * 100);
        var line = $"{percent}% ({Size(state.Done)} of {Size(state.Total)})";
        return state.Left is { } left ? line + " · " + Left(left) : line;
    }

    /// <summary>Why the last attempt failed.</summary>
    public static string DidntDownload(PhotoBoothDownloadState state) => state.Problem switch
    {
        PhotoBoothDownloadProblem.Unreachable => Unreachable,
        PhotoBoothDownloadProblem.DiskFull => $"Not enough disk space: vision support needs {Size(state.Remaining)} free.",
        PhotoBoothDownloadProblem.Runtime => RuntimeFailed,
        _ => Stopped,
    };

    /// <summary>The download's size before it starts.</summary>
    public static string OneTime(long bytes) => $"Vision support is a one-time {Size(bytes)} download.";

    /// <summary>The question asked before the download is removed.</summary>
    public static string RemoveAsk(long bytes)
        => $"Remove vision support? This frees {Size(bytes)}, and it can be downloaded again.";

    /// <summary>A size in decimal units: "800 MB", "2.4 GB".</summary>
    public static string Size(long bytes)
        => bytes >= 1_000_000_000
            ? (bytes / 1e9).ToString("0.0", CultureInfo.InvariantCulture) + " GB"
            : Math.Round(bytes / 1e6).ToString("0", CultureInfo.InvariantCulture) + " MB";

    /// <summary>Time left, to the minute once it is over one: "2 min left", "40 s left".</summary>
    private static string Left(TimeSpan left)
        => left.TotalSeconds >= 60
            ? $"{(int)Math.Ceiling(left.TotalMinutes)} min left"
            : $"{(int)Math.Ceiling(left.TotalSeconds)} s left";
}
