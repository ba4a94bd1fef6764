namespace Cortex.Core.Desktop.Offline.PhotoBooth;

/// <summary>The rules of running the photo booth as an event.</summary>
public static class PhotoBoothEvent
{
    /// <summary>The command-line switch that opens the app in event mode.</summary>
    public const string Switch = "--photo-booth-event";

    /// <summary>The least free disk space, in bytes, at which the booth still keeps photos.</summary>
    public const long PhotosFloorBytes = 500L * 1024 * 1024;

    /// <summary>Whether the command line asks for event mode.</summary>
    public static bool Asked(IReadOnlyList<string> args) =>
        args.Any(arg => string.Equals(arg, Switch, StringComparison.OrdinalIgnoreCase));

    /// <summary>Whether an event can begin here: with the model, or online to fetch it.</summary>
    public static PhotoBoothEventFooting Footing(bool modelDownloaded, bool online) =>
        modelDownloaded ? PhotoBoothEventFooting.Ready
        : online ? PhotoBoothEventFooting.NeedsDownload
        : PhotoBoothEventFooting.CantBeginHere;

    /// <summary>Whether the booth keeps photos with this much disk free; an unknown figure keeps them.</summary>
    public static bool SavesPhotos(long? freeBytes) => freeBytes is not { } free || free >= PhotosFloorBytes;

    /// <summary>Whether the sign-in door shows: only when signed out, and never over an event.</summary>
    public static bool ShowsSignInDoor(bool signedOut, bool eventOn) => signedOut && !eventOn;
}
