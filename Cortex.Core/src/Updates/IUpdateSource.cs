namespace Cortex.Core.Updates;

/// <summary>Where updates come from: the installer's update feed on the platform.</summary>
public interface IUpdateSource
{
    /// <summary>False when this copy was not installed by the installer, so it can't update itself.</summary>
    bool CanUpdate { get; }

    /// <summary>Looks for a newer version and downloads it; its version, or null when there is none.</summary>
    Task<string?> DownloadNewerAsync(CancellationToken ct);

    /// <summary>Has the downloaded version applied, and the app started again, once this process has exited.</summary>
    void ApplyAndRestart();
}
