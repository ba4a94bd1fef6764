using System;
using System.Globalization;
using Cortex.Core.Desktop.Offline.PhotoBooth;
using Cortex.Windows.PhotoBooth;

namespace Cortex.App.PhotoBooth;

/// <summary>The words of the booth card: its headings, its notice, and the screen reader's reading of
/// every photo name and camera card.</summary>
public static class PhotoBoothText
{
    /// <summary>The booth card's heading.</summary>
    public const string Title = "Photo booth";

    /// <summary>What a screen reader calls the live picture.</summary>
    public const string PreviewName = "Your camera's live picture";

    /// <summary>What the wall says until the first photo.</summary>
    public const string Empty = "Nobody's on the wall yet. Say \"take my photo\" to be the first.";

    /// <summary>The one permanent line under the wall; the photos stay on this machine.</summary>
    public const string Notice = "Photos stay on this PC · Say \"delete that\" to remove yours";

    /// <summary>The card's line while a caption is being written.</summary>
    public const string Captioning = "Writing a caption...";

    /// <summary>The mic line while the photos show.</summary>
    public const string MicOff = "Mic off while you look at photos";

    /// <summary>The caption footer's retry button.</summary>
    public const string Retry = "Retry";

    /// <summary>The wall's hint line.</summary>
    public const string WallHint = "Earlier visitors · Say \"back to camera\"";

    /// <summary>The wall's own camera button.</summary>
    public const string BackToCamera = "Back to camera";

    /// <summary>The camera surface's own "see earlier visitors" button.</summary>
    public const string SeeWall = "See earlier visitors";

    /// <summary>The camera cover's line while the camera starts again.</summary>
    public const string CameraRecovering = "One moment, the camera is starting again.";

    /// <summary>The wall's heading, with how many photos it holds.</summary>
    public static string WallTitle(int count)
        => count switch { 0 => "The wall", 1 => "The wall · 1 photo", _ => "The wall · " + count + " photos" };

    /// <summary>The trailing tile: the photos past those shown.</summary>
    public static string More(int count) => count + " more in the folder";

    /// <summary>One photo's time, which the Automation name carries behind the thumbnail.</summary>
    public static string Taken(DateTimeOffset when) =>
        when.LocalDateTime.Date == DateTime.Today
            ? when.LocalDateTime.ToString("t", CultureInfo.CurrentCulture)
            : when.LocalDateTime.ToString("MMM d", CultureInfo.CurrentCulture) + ", " + when.LocalDateTime.ToString("t", CultureInfo.CurrentCulture);

    /// <summary>A photo's whole name as a screen reader speaks it: the time it was taken, and the caption
    /// when there is one.</summary>
    public static string PhotoName(PhotoBoothPhoto photo)
        => photo.Caption is null ? "Photo, " + Taken(photo.Taken) : "Photo, " + Taken(photo.Taken) + ": " + photo.Caption;

    /// <summary>The camera card's line for one state.</summary>
    public static string State(PhotoBoothCameraState state) => state switch
    {
        PhotoBoothCameraState.Live => "Camera on",
        PhotoBoothCameraState.ShutterClosed => "Camera on, shutter closed",
        PhotoBoothCameraState.Starting => "Turning the camera on",
        _ => "Camera off",
    };

    /// <summary>The camera surface's cover line for one state, or null when the live picture shows.</summary>
    public static string? Cover(PhotoBoothCameraState state) => state switch
    {
        PhotoBoothCameraState.ShutterClosed => "Your camera's privacy shutter is closed. Open it to see yourself here.",
        PhotoBoothCameraState.NoCamera => "No camera is connected to this PC.",
        PhotoBoothCameraState.AccessDenied => "Camera access is off. Turn it on for desktop apps in Windows Settings, under Privacy & security, Camera.",
        PhotoBoothCameraState.InUse => "Another app is using the camera. Close it, then try the photo booth again.",
        PhotoBoothCameraState.Unavailable => "The camera didn't turn on. Try the photo booth again.",
        _ => null,
    };
}
