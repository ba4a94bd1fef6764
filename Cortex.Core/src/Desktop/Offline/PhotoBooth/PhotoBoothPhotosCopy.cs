/*
 * Builds the fixed English text the Privacy page shows for saved photo booth photos: a usage line
 * from a photo count and byte total, and a confirmation body worded for one photo or for many.
 */
using System.Globalization;

namespace Cortex.Core.Desktop.Offline.PhotoBooth;

/// <summary>The Privacy page's words for the photo booth's saved photos.</summary>
public static class PhotoBoothPhotosCopy
{
    /// <summary>"No photos saved." or "12 photos · 3.4 MB".</summary>
    public static string Usage(int sheets, long bytes) => sheets switch
    {
        0 => "No photos saved.",
        1 => "1 photo · " + Size(bytes),
        _ => $"{sheets} photos · " + Size(bytes),
    };

    public static string ConfirmBody(int sheets) => sheets == 1
        ? "The photo saved on this computer is deleted. This can't be undone."
        : $"All {sheets} photos saved on this computer are deleted. This can't be undone.";

    /// <summary>
    /// Picks the largest unit the value reaches, with at most one decimal and an invariant dot
    /// whatever the culture: 3,565,158 bytes reads 3.4 MB, and 1023 stays 1023 B.
    /// </summary>
    private static string Size(long bytes) => bytes switch
    {
        < 1024 => $"{bytes} B",
        < 1024 * 1024 => (bytes / 1024.0).ToString("0.#", CultureInfo.InvariantCulture) + " KB",
        < 1024L * 1024 * 1024 => (bytes / (1024.0 * 1024)).ToString("0.#", CultureInfo.InvariantCulture) + " MB",
        _ => (bytes / (1024.0 * 1024 * 1024)).ToString("0.#", CultureInfo.InvariantCulture) + " GB",
    };
}
