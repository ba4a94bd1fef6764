namespace Cortex.App.Pages.Personalize.Tree;

/// <summary>A page of the Personalize tree: the leaf it shows, if it is one.</summary>
public sealed record PersonalizeTreePage(PersonalizeLeaf? Leaf);
