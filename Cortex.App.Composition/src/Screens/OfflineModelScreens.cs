namespace Cortex.App.Screens;

using Cortex.App.Settings;
using Cortex.Core.Desktop.Offline;
using Cortex.Core.Screens;

/// <summary>
/// Desktop's offline-model card, pinned on <see cref="OfflineModelRow"/> itself to each
/// state its real ones show.
/// </summary>
public static class OfflineModelScreens
{
    public const string Kind = "offline-model";

    /// <summary>The model's full size, as the downloading shot shows it.</summary>
    private const long Bytes = 1_100_000_000L;

    /// <summary>The row a shot pinned, to hand back when the shot ends.</summary>
    private static OfflineModelRow? shown;

    public static string? Show(string state, OfflineModelRow row)
    {
        (LocalModelStatus Status, bool Supported)? shot = state switch
        {
            "not-downloaded" => (new LocalModelStatus(LocalModelPhase.Missing, 0, 0, null, default), true),
            "downloading" => (new LocalModelStatus(LocalModelPhase.Downloading, 462_000_000, Bytes, null, default), true),
            "verifying" => (new LocalModelStatus(LocalModelPhase.Verifying, 0, 0, null, default), true),
            "ready" => (new LocalModelStatus(LocalModelPhase.Present, 0, 0, null, default), true),
            "failed" => (new LocalModelStatus(LocalModelPhase.Corrupt, 0, 0, "Can't download without an internet connection. Connect and try again.", LocalModelFailure.DownloadFailed), true),
            // Unsupported keeps the not-downloaded status and takes the capability away.
            "unsupported" => (new LocalModelStatus(LocalModelPhase.Missing, 0, 0, null, default), false),
            _ => null,
        };
        if (shot is not { } pinned)
            return $"unknown offline model state '{state}' (not-downloaded, downloading, verifying, ready, failed, unsupported)";

        // Only the last row pinned is remembered, and Hide releases that one.
        row.ShowFixed(pinned.Status, pinned.Supported);
        shown = row;
        return null;
    }

    /// <summary>Hands the row back to its real status.</summary>
    public static void Hide()
    {
        // Does nothing when no shot is up.
        shown?.ShowFixed(null);
        shown = null;
    }
}
