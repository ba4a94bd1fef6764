using System.ComponentModel;
using Cortex.App.Pages.Personalize.Tree;
using Cortex.App.Pages.Studio;
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Controls;

namespace Cortex.App.Pages.Personalize;

/// <summary>
/// The Personalize page: the index of sections, filtered by its query, and the section the hub has
/// open over it with the way back. A leaf opens as the launch's tree shows it, on the Studio's settings page (the You
/// leaf with the pages beside it); the index lists, by title, the leaves the hub has a page for.
/// </summary>
public sealed class PersonalizeView : UserControl
{
    private readonly TextBox query = new() { PlaceholderText = "Find a setting", MinWidth = 240 };
    private readonly ListView sections = new() { IsItemClickEnabled = true, SelectionMode = ListViewSelectionMode.None };
    private readonly StackPanel index = new() { Spacing = 12 };
    private readonly StackPanel open = new() { Spacing = 12 };
    private readonly TextBlock openTitle = new() { FontSize = 22 };
    private readonly ContentControl page = new()
    {
        HorizontalContentAlignment = HorizontalAlignment.Stretch,
        VerticalContentAlignment = VerticalAlignment.Stretch,
        IsTabStop = false,
    };

    private readonly PersonalizeTreeViewModel tree;
    private readonly StudioSettingsPage leafPage;
    // The hub key of each title the index lists.
    private readonly Dictionary<string, string> keys = [];

    public PersonalizeView(PersonalizeHubViewModel hub, PersonalizeTreeViewModel tree)
    {
        Hub = hub;
        this.tree = tree;
        leafPage = new StudioSettingsPage(tree);
        query.Text = hub.Index.Query;
        query.TextChanged += (_, _) => Hub.Index.Query = query.Text;
        sections.ItemClick += (_, e) =>
        {
            if (e.ClickedItem is string title && keys.TryGetValue(title, out var key))
            {
                Hub.Open(key);
            }
        };
        index.Children.Add(new TextBlock { Text = "Personalize", FontSize = 28 });
        index.Children.Add(query);
        index.Children.Add(sections);

        var back = new Button { Content = "Back" };
        back.Click += (_, _) => Hub.Back();
        open.Children.Add(back);
        open.Children.Add(openTitle);
        open.Children.Add(leafPage);
        open.Children.Add(page);

        Content = new ScrollViewer
        {
            Content = new Grid { Padding = new Thickness(24), Children = { index, open } },
        };

        Loaded += (_, _) =>
        {
            Detach();
            Hub.PropertyChanged += OnChanged;
            Hub.Index.PropertyChanged += OnChanged;
            Reflect();
        };
        Unloaded += (_, _) =>
        {
            if (!IsLoaded)
            {
                Detach();
            }
        };
        Reflect();
    }

    public PersonalizeHubViewModel Hub { get; }

    private void Detach()
    {
        Hub.PropertyChanged -= OnChanged;
        Hub.Index.PropertyChanged -= OnChanged;
    }

    private void OnChanged(object? sender, PropertyChangedEventArgs e)
    {
        if (!DispatcherQueue.HasThreadAccess)
        {
            DispatcherQueue.TryEnqueue(Reflect);
            return;
        }
        Reflect();
    }

    private void Reflect()
    {
        if (query.Text != Hub.Index.Query)
        {
            query.Text = Hub.Index.Query;
        }
        var wanted = Hub.Index.Query.Trim();
        keys.Clear();
        foreach (var leaf in Enum.GetValues<PersonalizeLeaf>().Where(tree.Gates.Shows).Where(tree.HasPage))
        {
            keys[PersonalizeTree.Title(leaf)] = PersonalizeTree.LeafKey(leaf);
        }
        sections.ItemsSource = keys.Keys
            .Where(title => wanted.Length == 0 || title.Contains(wanted, StringComparison.CurrentCultureIgnoreCase))
            .ToList();
        var current = Hub.Current;
        index.Visibility = current is null ? Visibility.Visible : Visibility.Collapsed;
        open.Visibility = current is null ? Visibility.Collapsed : Visibility.Visible;
        openTitle.Text = Hub.OpenKey is { } openKey ? PersonalizeTree.Title(openKey) : "";
        // A leaf, or a screen the tree opened from one, shows on the Studio's settings page; any other screen alone.
        leafPage.Visibility = tree.IsActive ? Visibility.Visible : Visibility.Collapsed;
        var screen = tree.IsActive ? null : current;
        if (!ReferenceEquals(page.Tag, screen))
        {
            page.Tag = screen;
            page.Content = PersonalizeScreens.For(screen, false);
        }
    }
}
