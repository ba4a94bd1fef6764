using System.Globalization;

namespace Cortex.Core.Features.Uploads;

/// <summary>Names and shapes images before they are uploaded.</summary>
public static class UploadImageNormalizer
{
    /// <summary>
    /// The name a photo taken in the app is uploaded under, from when it was taken in local time:
    /// "photo-2026-12-14-093015.jpg", or with a suffix when one is given.
    /// </summary>
    public static string GeneratedPhotoFilename(DateTimeOffset takenAt, string? suffix) =>
        "photo-" + takenAt.ToString("yyyy-MM-dd-HHmmss", CultureInfo.InvariantCulture)
        + (string.IsNullOrEmpty(suffix) ? "" : "-" + suffix) + ".jpg";
}
