namespace Cortex.Core.Features.Notetake;

/// <summary>
/// The user's recent meeting-notes sessions, read through the notes service. Changed fires after
/// every load or change, on whatever thread finished it. A failed load leaves the list as it was and throws.
/// </summary>
public sealed class NotetakeHistoryStore
{
    private readonly INotetakeService service;

    public NotetakeHistoryStore(INotetakeService service) => this.service = service;

    public event Action? Changed;

    public IReadOnlyList<NotetakeSessionSummary> Recent { get; private set; } = [];

    /// <summary>Every session the last full listing gave.</summary>
    public IReadOnlyList<NotetakeSessionSummary> Sessions { get; private set; } = [];

    public async Task LoadRecentAsync()
    {
        Recent = await service.FetchSessionsAsync().ConfigureAwait(false);
        Changed?.Invoke();
    }

    /// <summary>Lists every session, narrowed by the query when one is given.</summary>
    public async Task LoadSessionsAsync(string query = "")
    {
        Sessions = await service.FetchSessionsAsync(query).ConfigureAwait(false);
        Changed?.Invoke();
    }

    /// <summary>Renames the session on the server and in the lists; false, with the lists as they were, when the server refused.</summary>
    public async Task<bool> RenameAsync(string id, string title)
    {
        try
        {
            await service.RenameSessionAsync(id, title).ConfigureAwait(false);
        }
        catch (Exception error) when (error is not OperationCanceledException)
        {
            return false;
        }
        Update(id, session => session with { Title = title });
        return true;
    }

    /// <summary>Deletes the session on the server, then from the lists. A refused delete throws and leaves the lists.</summary>
    public async Task DeleteAsync(string id)
    {
        await service.DeleteSessionAsync(id).ConfigureAwait(false);
        Recent = Recent.Where(session => session.Id != id).ToList();
        Sessions = Sessions.Where(session => session.Id != id).ToList();
        Changed?.Invoke();
    }

    /// <summary>Brings the listed session in line with a fresher read of it.</summary>
    public void Reflect(string id, NotetakeSessionDetail detail) => Update(id, session => session with
    {
        Title = detail.Title,
        Status = detail.Status,
        StartedAt = detail.StartedAt,
        EndedAt = detail.EndedAt,
        RollingSummary = detail.RollingSummary,
        FinalSummary = detail.FinalSummary,
    });

    private void Update(string id, Func<NotetakeSessionSummary, NotetakeSessionSummary> change)
    {
        if (!Recent.Any(session => session.Id == id) && !Sessions.Any(session => session.Id == id))
            return;
        Recent = Recent.Select(session => session.Id == id ? change(session) : session).ToList();
        Sessions = Sessions.Select(session => session.Id == id ? change(session) : session).ToList();
        Changed?.Invoke();
    }
}
