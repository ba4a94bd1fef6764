namespace Cortex.Core.Desktop.Offline.PhotoBooth;

/// <summary>The photo booth's vision support download: what is on disk, getting it, and removing it.</summary>
public interface IPhotoBoothDownloads
{
    /// <summary>The latest reading.</summary>
    PhotoBoothDownloadState State { get; }

    /// <summary>Raised with each new reading.</summary>
    event Action<PhotoBoothDownloadState>? Changed;

    /// <summary>Fetches what is missing; true once everything is on disk.</summary>
    Task<bool> GetAsync(CancellationToken stop);

    /// <summary>Stops a running download.</summary>
    void Cancel();

    /// <summary>Deletes the downloaded files; false when it cannot (a download runs).</summary>
    bool Remove();

    /// <summary>Reads the disk again.</summary>
    void Refresh();
}
