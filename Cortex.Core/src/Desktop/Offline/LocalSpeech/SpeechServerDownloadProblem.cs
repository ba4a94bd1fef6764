namespace Cortex.Core.Desktop.Offline.LocalSpeech;

/// <summary>Why the speech server download couldn't go on.</summary>
public enum SpeechServerDownloadProblem
{
    /// <summary>The bytes stopped coming before the end.</summary>
    Interrupted,
    /// <summary>No connection.</summary>
    Offline,
    /// <summary>Speech on this PC isn't enabled for the account.</summary>
    Config,
    /// <summary>There is no bundle for this PC.</summary>
    NoBundle,
    /// <summary>The cloud or the bundle's host can't serve it now.</summary>
    Unavailable,
    /// <summary>The cloud's answer or the bundle didn't make sense.</summary>
    Invalid,
    /// <summary>The download didn't match its checksum.</summary>
    Checksum,
    /// <summary>Not enough room on the drive.</summary>
    DiskSpace,
    /// <summary>It downloaded but couldn't be put in place.</summary>
    Install,
}
