using System.Globalization;

namespace Cortex.Core.Desktop.Offline.PhotoBooth;

/// <summary>
/// What the booth's warm-up card shows: how far along it is (0..1), the step under way, the
/// failure if one is shown, and the time left when it can be told.
/// </summary>
public sealed record PhotoBoothWarmup(double Fraction, string Status, string? Error, string? Remaining)
{
    /// <summary>The card before anything is known.</summary>
    public static readonly PhotoBoothWarmup Starting = new(0, "Starting the camera…", null, null);

    /// <summary>
    /// The card for a warm-up <paramref name="ms"/> in, against the last warm-up's
    /// <paramref name="times"/>. Each step's time is ms from the start once done, or null; each
    /// error is a sentence or the end of one about its step (lower case first), or null.
    /// </summary>
    public static PhotoBoothWarmup Of(
        long ms,
        PhotoBoothWarmupTimes times,
        long? cameraMs,
        long? prefillMs,
        long? lookMs,
        long? voiceMs,
        long? readyMs,
        string? cameraError,
        string? modelError,
        string? downloadError,
        string? lookError,
        string? voiceError,
        PhotoBoothDownloadState? download)
    {
        if (readyMs is not null)
            return new(1, "Ready", null, null);
        // The first failure shown is the earliest step's.
        var error = Say("The camera", cameraError)
            ?? Say("Vision support", downloadError)
            ?? Say("The model", modelError)
            ?? Say("Face finding", lookError)
            ?? Say("The voice", voiceError);
        // A download under way is the whole story until it ends.
        if (download is { Runs: true })
            return new(download.Fraction ?? 0, "Downloading vision support… " + VisionSupportText.Progress(download), error, null);
        var status = cameraMs is null ? "Starting the camera…"
            : prefillMs is null ? "Loading the model…"
            : lookMs is null ? "Warming up face finding…"
            : voiceMs is null ? "Warming up the voice…"
            : "Almost ready…";
        // Progress is the time spent against the last warm-up's, and never below the share of
        // the steps done; it stays short of full until ready.
        var expected = Math.Max(1, times.ReadyMs);
        var done = new[] { cameraMs, prefillMs, lookMs, voiceMs }.Count(step => step is not null) / 5.0;
        var fraction = Math.Min(0.95, Math.Max(done, ms / (double)expected));
        var left = expected - ms;
        var remaining = error is null && left >= 1000
            ? "About " + Math.Ceiling(left / 1000.0).ToString(CultureInfo.InvariantCulture) + " s left"
            : null;
        return new(fraction, status, error, remaining);
    }

    /// <summary>An error about a step as a sentence: the end of one gets the step's name before it.</summary>
    private static string? Say(string step, string? error) => error switch
    {
        null => null,
        { Length: > 0 } when char.IsLower(error[0]) => step + " " + error,
        _ => error,
    };
}
