using System.ComponentModel;
using Cortex.App.Shared;

namespace Cortex.App.Pages.Personalize.Tree;

/// <summary>
/// Personalize as a tree of leaves over the hub: the page the hub has open, read as a leaf, and
/// whether the tree is showing one.
/// </summary>
public sealed class PersonalizeTreeViewModel : ObservableObject
{
    private readonly PersonalizeHubViewModel hub;
    private PersonalizeTreePage page = new(null);

    public PersonalizeTreeViewModel(PersonalizeHubViewModel hub, PersonalizeTreeGates gates)
    {
        this.hub = hub;
        Gates = gates;
        hub.PropertyChanged += OnHubChanged;
        Follow();
    }

    public PersonalizeTreeGates Gates { get; }

    /// <summary>The page showing now; the last one stays while the tree is inactive.</summary>
    public PersonalizeTreePage Page { get => page; private set => Set(ref page, value); }

    /// <summary>The leaf chosen in the tree, null while none is.</summary>
    public PersonalizeLeaf? Selection => IsActive ? page.Leaf : null;

    /// <summary>Whether the hub has a leaf of the tree open.</summary>
    public bool IsActive => PersonalizeTree.LeafFor(hub.OpenKey) is { } leaf && Gates.Shows(leaf);

    private void OnHubChanged(object? sender, PropertyChangedEventArgs e)
    {
        if (e.PropertyName == nameof(PersonalizeHubViewModel.OpenKey)) Follow();
    }

    private void Follow()
    {
        if (IsActive) Page = new PersonalizeTreePage(PersonalizeTree.LeafFor(hub.OpenKey));
        Raise(nameof(Selection));
        Raise(nameof(IsActive));
    }
}
