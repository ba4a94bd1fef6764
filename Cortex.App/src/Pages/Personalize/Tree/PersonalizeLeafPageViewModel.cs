namespace Cortex.App.Pages.Personalize.Tree;

/// <summary>
/// A page of the Personalize tree: the leaf it shows, the hub's view model for it (and for the You leaf the
/// preferences and notifications beside it), or, when the tree opened one of the hub's screens from a leaf, that
/// screen alone.
/// </summary>
public sealed class PersonalizeLeafPageViewModel(
    PersonalizeTreeViewModel tree,
    PersonalizeLeaf? leaf,
    object? main,
    object? second = null,
    object? third = null,
    bool hostsScreen = false)
{
    public PersonalizeTreeViewModel Tree { get; } = tree;

    /// <summary>The leaf shown, or the leaf the screen was opened from; null before any is.</summary>
    public PersonalizeLeaf? Leaf { get; } = leaf;

    /// <summary>The leaf's own view model, or the screen's.</summary>
    public object? Main { get; } = main;

    public object? Second { get; } = second;

    public object? Third { get; } = third;

    /// <summary>Whether the page is a screen the tree opened (shown alone) rather than a leaf.</summary>
    public bool HostsScreen { get; } = hostsScreen;
}
