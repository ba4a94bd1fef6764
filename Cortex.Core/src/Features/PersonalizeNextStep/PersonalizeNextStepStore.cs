using Cortex.Core.Features.Connectors;
using Cortex.Core.Features.Mcp;
using Cortex.Core.Features.Profile;

namespace Cortex.Core.Features.PersonalizeNextStep;

/// <summary>
/// Decides Personalize's next setup step from the profile, the connected apps and the MCP
/// catalog: a name first, then a connected app, then tools. A skipped step isn't suggested again
/// while the store lives. Changed fires whenever a source changes or a step is skipped.
/// </summary>
public sealed class PersonalizeNextStepStore
{
    private readonly ProfileStore profile;
    private readonly ConnectorStore connectors;
    private readonly McpCatalogStore catalog;
    private readonly Func<ToolSuggestion.ImportLocal?> localImports;
    private readonly Action<string> log;
    private readonly HashSet<PersonalizeStep> skipped = [];
    private readonly HashSet<PersonalizeStep> shown = [];

    /// <param name="localImports">The MCP servers on this computer that could be imported, or null when none are.</param>
    public PersonalizeNextStepStore(ProfileStore profile, ConnectorStore connectors, McpCatalogStore catalog,
        Func<ToolSuggestion.ImportLocal?> localImports, Action<string>? log = null)
    {
        this.profile = profile;
        this.connectors = connectors;
        this.catalog = catalog;
        this.localImports = localImports;
        this.log = log ?? (_ => { });
        profile.Changed += Raise;
        connectors.Changed += Raise;
        catalog.Changed += Raise;
    }

    public event Action? Changed;

    public PersonalizeSetup Setup => new(Decide());

    /// <summary>The first app not yet connected.</summary>
    public ConnectorSuggestion? SuggestedConnector =>
        connectors.Rows.FirstOrDefault(row => !row.IsConnected) is { } row
            ? new ConnectorSuggestion(row.Id, row.Name, row.Example ?? "")
            : null;

    /// <summary>Local servers to import first; else the first catalog server not yet connected; else null.</summary>
    public ToolSuggestion? SuggestedTool =>
        localImports() is { Count: > 0 } local
            ? local
            : catalog.Servers.FirstOrDefault(server => !server.IsConnected) is { } server
                ? new ToolSuggestion.Catalog(server, server.Example)
                : null;

    /// <summary>Loads every source again.</summary>
    public Task RefreshAsync() => Task.WhenAll(profile.LoadAsync(), connectors.RefreshAsync(), catalog.LoadAsync());

    public void Skip(PersonalizeStep step)
    {
        skipped.Add(step);
        log($"[personalize] next step skipped step={Name(step)}");
        Raise();
    }

    /// <summary>Notes the first time each step is on screen.</summary>
    public void Shown(PersonalizeStep step)
    {
        if (shown.Add(step))
            log($"[personalize] next step shown step={Name(step)}");
    }

    public void Tapped(PersonalizeStep step) => log($"[personalize] next step tapped step={Name(step)}");

    /// <summary>Opens the suggested app's sign-in; false when there is none or it couldn't open.</summary>
    public async Task<bool> ConnectSuggestedAsync() =>
        SuggestedConnector is { } suggestion && await connectors.ConnectAsync(suggestion.Id).ConfigureAwait(false);

    private PersonalizeNextStepState Decide()
    {
        if ((profile.Profile is null && profile.LastError is not null) || connectors.LoadFailed || catalog.LoadFailed)
            return new(PersonalizeNextStepKind.Undetermined);
        if (profile.Profile is null || !connectors.IsLoaded || !catalog.IsLoaded)
            return new(PersonalizeNextStepKind.Checking);
        foreach (var step in new[] { PersonalizeStep.Name, PersonalizeStep.Connect, PersonalizeStep.Tools })
        {
            if (!skipped.Contains(step) && Needs(step))
                return new(PersonalizeNextStepKind.Step, step);
        }
        return new(PersonalizeNextStepKind.None);
    }

    private bool Needs(PersonalizeStep step) => step switch
    {
        PersonalizeStep.Name => profile.DisplayName is null,
        PersonalizeStep.Connect => !connectors.Rows.Any(row => row.IsConnected),
        _ => !catalog.Servers.Any(server => server.IsConnected),
    };

    private static string Name(PersonalizeStep step) => step.ToString().ToLowerInvariant();

    private void Raise() => Changed?.Invoke();
}
