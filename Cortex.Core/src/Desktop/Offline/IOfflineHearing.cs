namespace Cortex.Core.Desktop.Offline;

/// <summary>What an offline commands session listens to: the words of one utterance at a time.</summary>
public interface IOfflineHearing : IAsyncDisposable
{
    /// <summary>The words of the next utterance; null once nothing more can be heard.</summary>
    Task<string?> NextAsync(CancellationToken ct);
}
