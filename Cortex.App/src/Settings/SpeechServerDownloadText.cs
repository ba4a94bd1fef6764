using System.Globalization;
using Cortex.Core.Desktop.Offline.LocalSpeech;

namespace Cortex.App.Settings;

// Every sentence the speech-server control says, and the choice of which one to
// say. Kept apart so the control answers questions rather than carrying the tests:
// folding the States values into a sentence is a rule worth holding down, and the
// Page needs it nowhere else.
public static class SpeechServerDownloadText
{
    public const string ProgressName = "Speech server download";

    /// <summary>
    /// Button labels. Line and QuietLine only give the sentence, and the control picks among these
    /// itself.
    /// </summary>
    public const string Download = "Download";
    public const string TryAgain = "Try again";
    public const string Update = "Update";
    public const string Cancel = "Cancel";

    /// <summary>
    /// These two carry no percent, since their steps report none.
    /// </summary>
    public const string Preparing = "Getting the speech server…";
    public const string Installing = "Installing the speech server…";

    public const string NotHere = "The speech server isn't on this PC yet. It downloads when Work offline is on.";
    public const string SignIn = "Sign in to download the speech server.";
    public const string Offline = "Connect once to download the speech server.";
    public const string NotEnabled = "Speech on this PC isn't enabled for your account.";
    public const string NoBundle = "There's no speech server to download for this PC yet.";
    public const string Unavailable = "The speech server can't be downloaded right now. Try again later.";
    public const string Invalid = "Something went wrong getting the speech server.";
    public const string Checksum = "The download didn't match its checksum, so it was deleted.";
    public const string Interrupted = "The download stopped before it finished.";
    public const string Install = "The speech server downloaded but couldn't be installed.";
    // "…", held: the line ends in the ellipsis rather than going on to say which
    // speech server, and adding the version would push it past one line.
    public const string Quiet = "Getting speech ready on this PC";

    /// <summary>
    /// The row label and its fallback. Server returns NoServer when either the source or the
    /// version is null.
    /// </summary>
    public const string ServerLabel = "Server";
    public const string DownloadAgain = "Download again";
    public const string NoServer = "None on this PC";

    // The row label `SpeechServerDownloadControl` puts next to the button.
    public static string Server(string from, string version, string downloaded)
        => from is null || version is null ? NoServer : from switch
        {
            "carried" => version + ", carried with this build",
            "developer" => version + ", from CORTEX_SPEECH_SERVER",
            _ => version == downloaded ? version + ", downloaded" : version + ", installed",
        };

    /// <summary>
    /// Done is floored and total is rounded, so the bar never claims the whole file before it has
    /// arrived. For example, 12,999,999 of 12,600,000-rounded-up reads "12 of 13 MB", not "13 of
    /// 13".
    /// </summary>
    public static string Downloading(int percent, long done, long total)
        => $"Downloading the speech server · {percent}% ({Megabytes(done, Math.Floor)} of {Megabytes(total, Math.Round)} MB)";

    public static string Verifying(int percent) => $"Checking the download · {percent}%";

    public static string Unpacking(int percent) => $"Unpacking the speech server · {percent}%";

    /// <summary>
    /// Metered and Stopped both get the state's Total, so the size shown is the whole archive, not
    /// what is left.
    /// </summary>
    public static string Metered(long size)
        => "You're on a metered connection. The speech server is a " + Size(size) + " download.";

    public static string Stopped(long size)
        => "Download stopped. The speech server is a " + Size(size) + " download.";

    public static string UpdateReady(long size)
        => "A newer speech server is ready to download (" + Size(size) + ").";

    /// <summary>
    /// The needed space goes through Size, so it uses the same decimal units as the download size.
    /// For example, 2,400,000,000 reads "2.4 GB".
    /// </summary>
    public static string DiskFull(long needed, string drive)
        => $"Not enough disk space: the speech server needs {Size(needed)} free on {drive}.";

    /// <summary>
    /// Picks the one sentence the control shows for a state. A missing Percent reads as 0%. A
    /// Blocked problem not listed reads as Interrupted. Any step not listed falls back to NotHere
    /// when signed in, or SignIn when not. The drive is only read for DiskSpace.
    /// </summary>
    public static string Line(SpeechServerDownloadState state, bool signedIn, string drive)
        => state.Step switch
        {
            SpeechServerDownloadStep.Preparing => Preparing,
            SpeechServerDownloadStep.Downloading =>
                Downloading(state.Percent ?? 0, state.Done, state.Total),
            SpeechServerDownloadStep.Verifying => Verifying(state.Percent ?? 0),
            SpeechServerDownloadStep.Unpacking => Unpacking(state.Percent ?? 0),
            SpeechServerDownloadStep.Installing => Installing,
            SpeechServerDownloadStep.Stopped =>
                state.Metered ? Metered(state.Total) : Stopped(state.Total),
            SpeechServerDownloadStep.UpdateAvailable => UpdateReady(state.Total),
            // Not enabled is the blocked facet on Speech offline; Speech server can't
            // be downloaded or installed without it, so its block reads the same.
            SpeechServerDownloadStep.NotEnabled => NotEnabled,
            SpeechServerDownloadStep.Blocked => state.Problem switch
            {
                SpeechServerDownloadProblem.Offline => Offline,
                SpeechServerDownloadProblem.Config => NotEnabled,
                SpeechServerDownloadProblem.NoBundle => NoBundle,
                SpeechServerDownloadProblem.Unavailable => Unavailable,
                SpeechServerDownloadProblem.Invalid => Invalid,
                SpeechServerDownloadProblem.Checksum => Checksum,
                SpeechServerDownloadProblem.DiskSpace => DiskFull(state.Needed, drive),
                SpeechServerDownloadProblem.Install => Install,
                _ => Interrupted,
            },
            _ => signedIn ? NotHere : SignIn,
        };

    // The line saying speech is being kept up to date after updating Cortex, while
    // the bar beside it holds still; null when there is nothing to say.
    public static string? QuietLine(SpeechServerDownloadState? state)
        => state switch
        {
            { Step: SpeechServerDownloadStep.Downloading, Percent: { } percent }
                => $"{Quiet} · {percent}%",
            { Runs: true } => "Getting speech ready on this PC…",
            _ => null,
        };

    // The archive's size in download terms, e.g. "13 MB" (not a disk problem).
    public static string Size(long bytes)
        => bytes >= 1_000_000_000
            ? (bytes / 1e9).ToString("0.0", CultureInfo.InvariantCulture) + " GB"
            : Megabytes(bytes, Math.Round) + " MB";

    // Megabytes in decimal, the same base the archive's size is declared in.
    private static string Megabytes(long bytes, Func<double, double> round)
        => round(bytes / 1e6).ToString("0", CultureInfo.InvariantCulture);
}
