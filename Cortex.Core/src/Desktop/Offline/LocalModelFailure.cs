namespace Cortex.Core.Desktop.Offline;

/// <summary>Why the local model is not usable, when it failed.</summary>
public enum LocalModelFailure
{
    None,
    /// <summary>The download did not finish.</summary>
    DownloadFailed,
    /// <summary>The downloaded file did not pass its check.</summary>
    Corrupt,
}
