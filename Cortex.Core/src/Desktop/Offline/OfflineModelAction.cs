namespace Cortex.Core.Desktop.Offline;

/// <summary>The one action the offline model's row offers in its state.</summary>
public enum OfflineModelAction
{
    None,
    Download,
    /// <summary>Carry on with a download that was cancelled.</summary>
    Resume,
    /// <summary>Download again after a failed download.</summary>
    Retry,
    /// <summary>Same as <see cref="Retry"/>.</summary>
    RetryDownload = Retry,
    Cancel,
    Remove,
    /// <summary>The model is downloaded but only turns on after a restart.</summary>
    RequiresRestart,
}
