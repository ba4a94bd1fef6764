using System.ComponentModel;
using System.Globalization;
using Cortex.App.Pages.Personalize.NextStep;
using Cortex.App.Shared;
using Cortex.App.Shell;
using Cortex.Core.Features.Connectors;
using Cortex.Core.Features.Mcp;
using Cortex.Core.Features.PersonalizeNextStep;
using Cortex.Core.Features.Profile;

namespace Cortex.App.Pages.Personalize.Tree;

/// <summary>
/// Personalize as a tree of leaves over the hub: the page the hub has open, read as a leaf (or as a screen the tree
/// opened from a leaf), and whether the tree is showing one.
/// </summary>
public sealed class PersonalizeTreeViewModel : ObservableObject
{
    /// <summary>The hub key of the places screen the You leaf opens.</summary>
    public const string PlacesKey = "places";

    private readonly PersonalizeHubViewModel hub;
    private PersonalizeLeafPageViewModel page;
    private PersonalizeTreeAccountRow? account;
    private string? screenKey;

    public PersonalizeTreeViewModel(PersonalizeHubViewModel hub, PersonalizeTreeGates gates)
    {
        this.hub = hub;
        Gates = gates;
        page = new PersonalizeLeafPageViewModel(this, null, null);
        OpenScreenCommand = new RelayCommand<string>(key =>
        {
            if (key is not null) OpenScreen(key);
        });
        hub.PropertyChanged += OnHubChanged;
        Follow();
    }

    public PersonalizeTreeGates Gates { get; }

    /// <summary>The page showing now; the last one stays while the tree is inactive.</summary>
    public PersonalizeLeafPageViewModel Page { get => page; private set => Set(ref page, value); }

    /// <summary>The leaf chosen in the tree, null while none is.</summary>
    public PersonalizeLeaf? Selection => IsActive ? page.Leaf : null;

    /// <summary>Whether the hub has a leaf of the tree open, or a screen the tree opened from one.</summary>
    public bool IsActive =>
        (PersonalizeTree.LeafFor(hub.OpenKey) is { } leaf && Gates.Shows(leaf))
        || (screenKey is not null && hub.OpenKey == screenKey);

    /// <summary>The signed-in account the You leaf leads with; null while none is known.</summary>
    public PersonalizeTreeAccountRow? Account { get => account; set => Set(ref account, value); }

    /// <summary>Whether the You leaf offers the places screen: the hub has one.</summary>
    public bool ShowsPlaces => hub.PageFor(PlacesKey) is not null;

    /// <summary>What is left to set up, which the leaf it belongs to shows at its head; null while this run has none.</summary>
    public PersonalizeNextStepViewModel? NextStep { get; set; }

    /// <summary>
    /// The You leaf's account and next step from the profile and the person's apps: the account follows each change of
    /// the profile on the UI thread, and the next step reads its sources each time the tree comes on screen.
    /// </summary>
    public void FollowProfile(ProfileStore profile, ConnectorStore connectors, McpCatalogStore catalog,
        PersonalizeNextStepActions actions, Func<string?> email, Action<Action> ui, Action<string>? log = null)
    {
        NextStep = new PersonalizeNextStepViewModel(
            new PersonalizeNextStepStore(profile, connectors, catalog, () => null, log), catalog, actions);
        void Reflect() => Account = profile.Profile is { } known ? AccountFor(known, profile.DisplayName, email()) : null;
        profile.Changed += () => ui(Reflect);
        Reflect();
    }

    /// <summary>The account row of a profile: its name, email and initials, and how many of its three details are in.</summary>
    private static PersonalizeTreeAccountRow AccountFor(UserProfile profile, string? name, string? email)
    {
        bool[] details = [name is not null, !string.IsNullOrWhiteSpace(profile.Phone), !string.IsNullOrWhiteSpace(profile.PersonaRoles)];
        var filled = details.Count(detail => detail);
        return new PersonalizeTreeAccountRow(name ?? "", email ?? "", AccountMenu.Initials(name ?? email ?? ""), null,
            (double)filled / details.Length,
            string.Format(CultureInfo.CurrentCulture, PersonalizeText.TreeDetailsFilled, filled, details.Length));
    }

    /// <summary>Opens one of the hub's screens (by its key) from the leaf showing now.</summary>
    public RelayCommand<string> OpenScreenCommand { get; }

    /// <summary>Whether the hub gives a leaf a page.</summary>
    public bool HasPage(PersonalizeLeaf leaf) => hub.HasPage(new NavTarget("personalize", PersonalizeTree.LeafKey(leaf)));

    /// <summary>The page a leaf shows, with the hub's view models for it.</summary>
    public PersonalizeLeafPageViewModel PageFor(PersonalizeLeaf leaf)
    {
        var (second, third) = PersonalizeTree.Beside(leaf);
        return new PersonalizeLeafPageViewModel(
            this,
            leaf,
            hub.PageFor(PersonalizeTree.LeafKey(leaf)),
            second is null ? null : hub.PageFor(second),
            third is null ? null : hub.PageFor(third));
    }

    /// <summary>The tree came on screen: the page follows what the hub has open now.</summary>
    public void Shown()
    {
        NextStep?.Refresh();
        Follow();
    }

    private void OpenScreen(string key)
    {
        var from = page.Leaf;
        if (!hub.Open(key)) return;
        screenKey = key;
        Page = new PersonalizeLeafPageViewModel(this, from, hub.Current, hostsScreen: true);
        Raise(nameof(Selection));
        Raise(nameof(IsActive));
    }

    private void OnHubChanged(object? sender, PropertyChangedEventArgs e)
    {
        if (e.PropertyName == nameof(PersonalizeHubViewModel.OpenKey)) Follow();
    }

    private void Follow()
    {
        if (hub.OpenKey != screenKey) screenKey = null;
        if (screenKey is null && PersonalizeTree.LeafFor(hub.OpenKey) is { } leaf && Gates.Shows(leaf)
            && (page.Leaf != leaf || page.HostsScreen))
            Page = PageFor(leaf);
        Raise(nameof(Selection));
        Raise(nameof(IsActive));
    }
}
