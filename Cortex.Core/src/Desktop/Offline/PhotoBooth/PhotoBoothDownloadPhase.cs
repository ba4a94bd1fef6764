namespace Cortex.Core.Desktop.Offline.PhotoBooth;

/// <summary>Where the photo booth's vision support download stands.</summary>
public enum PhotoBoothDownloadPhase
{
    /// <summary>Not (all) on this PC.</summary>
    Missing,

    /// <summary>Asked for; waiting for its turn or for the network.</summary>
    Waiting,

    /// <summary>Fetching, or installing the runtime it needs.</summary>
    Working,

    /// <summary>Everything is on this PC.</summary>
    Ready,

    /// <summary>The last attempt did not finish; <see cref="PhotoBoothDownloadState.Problem"/> says why.</summary>
    Failed,

    /// <summary>The name the screens give to <see cref="Missing"/>.</summary>
    NotDownloaded = Missing,

    /// <summary>The name the combined download gives to <see cref="Working"/>.</summary>
    Downloading = Working,
}

/// <summary>Why a vision support download failed.</summary>
public enum PhotoBoothDownloadProblem
{
    /// <summary>The download could not be reached, or answered with an error.</summary>
    Unreachable,

    /// <summary>The disk has less free space than the download still needs.</summary>
    DiskFull,

    /// <summary>The runtime the models need could not be installed.</summary>
    Runtime,
}
