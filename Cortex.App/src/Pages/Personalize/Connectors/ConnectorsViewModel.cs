using Cortex.Core.Features.Connectors;

namespace Cortex.App.Pages.Personalize.Connectors;

/// <summary>The connected apps page: the person's apps and their connections.</summary>
public sealed class ConnectorsViewModel(ConnectorStore store, Action<Action>? marshal = null) : PersonalizeViewModel(marshal)
{
    public IReadOnlyList<ConnectorRow> Rows => store.Rows;

    /// <summary>Opens the sign-in of the named app (any case), unless it is already connected.</summary>
    public void AskToConnect(string name)
    {
        if (store.Rows.FirstOrDefault(row => string.Equals(row.Name, name, StringComparison.OrdinalIgnoreCase)) is
            { IsConnected: false } row)
        {
            Run(() => store.ConnectAsync(row.Id));
        }
    }

    /// <summary>The page opened: it follows the store and fetches the person's apps.</summary>
    protected override void Subscribe()
    {
        store.Changed += OnStoreChanged;
        Run(store.RefreshAsync);
    }

    protected override void Unsubscribe() => store.Changed -= OnStoreChanged;

    public override void Refresh() => Raise(nameof(Rows));
}
