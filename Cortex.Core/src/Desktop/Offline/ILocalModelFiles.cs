namespace Cortex.Core.Desktop.Offline;

/// <summary>Where the offline model's files live: the disk, and the network they come from.</summary>
public interface ILocalModelFiles
{
    /// <summary>Whether the model's files are on disk.</summary>
    bool IsPresent(LocalModel model);

    /// <summary>Downloads the model, reporting bytes done; throws when the download fails.</summary>
    Task DownloadAsync(LocalModel model, IProgress<long> done, CancellationToken ct);

    /// <summary>Checks the downloaded files; false when they are damaged.</summary>
    Task<bool> VerifyAsync(LocalModel model, CancellationToken ct);

    /// <summary>Deletes the model's files.</summary>
    void Remove(LocalModel model);
}
