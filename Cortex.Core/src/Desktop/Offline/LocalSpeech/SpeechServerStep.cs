namespace Cortex.Core.Desktop.Offline.LocalSpeech;

/// <summary>Where setting up or running the speech server stands, or how it last ended.</summary>
public enum SpeechServerStep
{
    /// <summary>Copying the license and models into the server's folder.</summary>
    CopyingFiles,
    /// <summary>Checking that the copies match what was picked.</summary>
    VerifyingCopy,
    /// <summary>Writing the file that tells the server where its license and models are.</summary>
    WritingWiring,
    /// <summary>Deleting the copied models.</summary>
    RemovingModels,
    /// <summary>The copy was stopped before it finished.</summary>
    UserStopped,
    /// <summary>The copy didn't fit on the drive.</summary>
    DestinationFull,
    /// <summary>The copy failed; the progress line says why.</summary>
    CopyFailed,
    /// <summary>The server runs and answers.</summary>
    ServerUp,
    /// <summary>Something else answers on the server's port.</summary>
    PortInUse,
    /// <summary>The server's launcher failed.</summary>
    ServerCrashed,
    /// <summary>The server started but never answered.</summary>
    HealthCheckFailed,
    /// <summary>Nothing was started or set up: the license is missing or expired; the progress line says which.</summary>
    NotLicensed,
}
