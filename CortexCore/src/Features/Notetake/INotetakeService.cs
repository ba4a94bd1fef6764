namespace Cortex.Core.Features.Notetake;

/// <summary>The meeting-notes sessions kept by the assistant's server.</summary>
public interface INotetakeService
{
    /// <summary>The sessions, newest first; a query narrows them by title or summary.</summary>
    Task<IReadOnlyList<NotetakeSessionSummary>> FetchSessionsAsync(string query = "", CancellationToken ct = default);
}
