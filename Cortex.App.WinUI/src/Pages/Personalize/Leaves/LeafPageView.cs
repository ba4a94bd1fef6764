using Cortex.App.Pages.Personalize.Tree;
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Controls;

namespace Cortex.App.Pages.Personalize.Leaves;

/// <summary>A settings leaf's page in the Studio: the leaf's own view, then its related and listed pages.</summary>
public sealed class LeafPageView : UserControl
{
    public LeafPageView(PersonalizeLeafPageViewModel page, StudioLeaf studio)
    {
        Page = page;
        Studio = studio;
        var column = new StackPanel { Spacing = 16 };
        foreach (var shown in new[] { page }.Concat(studio.Related).Concat(studio.Lists))
        {
            if (View(shown) is { } view) column.Children.Add(view);
        }
        Content = new ScrollViewer { Content = column };
    }

    public PersonalizeLeafPageViewModel Page { get; }

    /// <summary>The rail page this leaf lights.</summary>
    public StudioLeaf Studio { get; }

    private static FrameworkElement? View(PersonalizeLeafPageViewModel page) => page.Leaf switch
    {
        PersonalizeLeaf.You => new YouLeaf(page),
        PersonalizeLeaf.Developer when page.Main is AITools.AIToolsViewModel => new DeveloperLeaf(page),
        _ => PersonalizeScreens.For(page.Main, true),
    };
}
