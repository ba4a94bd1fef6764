namespace Cortex.Core.Desktop.Offline.LocalSpeech;

/// <summary>
/// Where the speech server download stands. The row reads a failed download as "failed" and the
/// status line as "blocked" with its problem, and an update's download as downloading, so those
/// pairs share a value.
/// </summary>
public enum SpeechServerDownloadStep
{
    /// <summary>Nothing underway: installed and current, or not offered yet.</summary>
    Idle,
    /// <summary>No server here, and the download was put off; the row offers it.</summary>
    NotInstalled,
    /// <summary>Speech on this PC isn't enabled for the account.</summary>
    NotEnabled,
    /// <summary>Asking the cloud for the bundle.</summary>
    Preparing,
    /// <summary>Fetching the bundle's bytes.</summary>
    Downloading,
    /// <summary>Same as <see cref="Downloading"/>: the bytes of a newer server.</summary>
    Updating = Downloading,
    /// <summary>Checking the download against its checksum.</summary>
    Verifying,
    /// <summary>Unpacking the archive beside the server's folder.</summary>
    Unpacking,
    /// <summary>Moving the unpacked server into place while no server runs.</summary>
    Installing,
    /// <summary>Stopping the running server, moving the new one into place and starting it.</summary>
    Switching,
    /// <summary>Held: on a metered connection, or Work offline turned off.</summary>
    Stopped,
    /// <summary>A newer server can be downloaded.</summary>
    UpdateAvailable,
    /// <summary>It couldn't go on; the state's problem says why.</summary>
    Blocked,
    /// <summary>Same as <see cref="Blocked"/>.</summary>
    Failed = Blocked,
}
