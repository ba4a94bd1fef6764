namespace Cortex.Core.Features.Notetake;

/// <summary>The meeting-notes sessions kept by the assistant's server.</summary>
public interface INotetakeService
{
    /// <summary>The sessions, newest first; a query narrows them by title or summary.</summary>
    Task<IReadOnlyList<NotetakeSessionSummary>> FetchSessionsAsync(string query = "", CancellationToken ct = default);

    /// <summary>One session in full.</summary>
    Task<NotetakeSessionDetail> FetchSessionAsync(string id, CancellationToken ct = default);

    Task DeleteSessionAsync(string id, CancellationToken ct = default);

    Task RenameSessionAsync(string id, string title, CancellationToken ct = default);

    /// <summary>Gives a speaker number in the session a name.</summary>
    Task RenameSpeakerAsync(string id, int speakerIndex, string name, CancellationToken ct = default);

    /// <summary>Marks an action item done, or open again.</summary>
    Task SetActionItemAsync(string id, string itemId, bool done, CancellationToken ct = default);
}
