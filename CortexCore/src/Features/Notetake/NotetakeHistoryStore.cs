namespace Cortex.Core.Features.Notetake;

/// <summary>
/// The user's recent meeting-notes sessions, read through the notes service. Changed fires after
/// every load, on whatever thread finished it. A failed load leaves the list as it was and throws.
/// </summary>
public sealed class NotetakeHistoryStore
{
    private readonly INotetakeService service;

    public NotetakeHistoryStore(INotetakeService service) => this.service = service;

    public event Action? Changed;

    public IReadOnlyList<NotetakeSessionSummary> Recent { get; private set; } = [];

    public async Task LoadRecentAsync()
    {
        Recent = await service.FetchSessionsAsync().ConfigureAwait(false);
        Changed?.Invoke();
    }
}
