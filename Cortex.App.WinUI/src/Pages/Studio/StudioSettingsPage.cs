using Cortex.App.Pages.Personalize;
using Cortex.App.Pages.Personalize.Leaves;
using Cortex.App.Pages.Personalize.Tree;
using Cortex.App.Shared;
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Controls;

namespace Cortex.App.Pages.Studio;

/// <summary>The Studio card's own settings surface. It shows the page the settings tree has chosen,
/// dressing the Studio leaves with their related pages, and hosts nothing else.</summary>
public sealed class StudioSettingsPage : ContentControl
{
    private readonly PersonalizeTreeViewModel tree;
    private PersonalizeLeafPageViewModel? shown;

    public StudioSettingsPage(PersonalizeTreeViewModel tree)
    {
        this.tree = tree;
        IsTabStop = false;
        HorizontalContentAlignment = HorizontalAlignment.Stretch;
        VerticalContentAlignment = VerticalAlignment.Stretch;

        Loaded += (_, _) =>
        {
            // Removing first keeps a repeated Loaded from subscribing twice and running Show twice
            // per change.
            tree.PropertyChanged -= OnTreeChanged;
            tree.PropertyChanged += OnTreeChanged;
            tree.Shown();
            Show();
        };
        Unloaded += (_, _) =>
        {
            // Unloaded can arrive after the control is already loaded again, as when it is moved;
            // the subscription and content must then stay.
            if (IsLoaded)
            {
                return;
            }

            tree.PropertyChanged -= OnTreeChanged;
            Content = null;
            // Clearing this makes the next Loaded build the page anew rather than match the old
            // reference.
            shown = null;
        };
    }

    private void OnTreeChanged(object? sender, System.ComponentModel.PropertyChangedEventArgs e)
    {
        if (e.PropertyName is nameof(PersonalizeTreeViewModel.Page) or nameof(PersonalizeTreeViewModel.IsActive))
        {
            Show();
        }
    }

    private void Show()
    {
        // While the tree is inactive, the last page stays on screen.
        if (!tree.IsActive)
        {
            return;
        }

        var page = tree.Page;
        if (ReferenceEquals(page, shown))
        {
            return;
        }

        shown = page;
        Content = page is { HostsScreen: false, Leaf: { } leaf }
            ? new LeafPageView(page, Dress(leaf))
            : PersonalizeScreens.For(page!.Main, true);
    }

    /// <summary>
    /// The sound leaf lists the sound mode page only while the gates show it; the modes list its sibling, the MCP connections;
    /// the You leaf (the profile) lists the Account leaf's About panel below it.
    /// </summary>
    private StudioLeaf Dress(PersonalizeLeaf leaf) => leaf switch
    {
        PersonalizeLeaf.You =>
            new StudioLeaf(Shell.Studio.StudioPage.Account, [], [tree.PageFor(PersonalizeLeaf.Account)]),
        PersonalizeLeaf.Modes =>
            new StudioLeaf(Shell.Studio.StudioPage.ModesAndKeys, [], [tree.PageFor(PersonalizeLeaf.McpConnections)]),
        PersonalizeLeaf.Visual =>
            new StudioLeaf(Shell.Studio.StudioPage.Account, [tree.PageFor(PersonalizeLeaf.WindowMaterial)], []),
        PersonalizeLeaf.Sound =>
            new StudioLeaf(
                Shell.Studio.StudioPage.Voice, [],
                tree.Gates.Shows(PersonalizeLeaf.SoundMode) ? [tree.PageFor(PersonalizeLeaf.SoundMode)] : []),
        _ => new StudioLeaf(Shell.Studio.StudioPages.From(leaf), [], []),
    };
}
