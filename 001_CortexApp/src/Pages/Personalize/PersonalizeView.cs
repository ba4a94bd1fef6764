using System.ComponentModel;
using Cortex.App.Pages.Personalize.Leaves;
using Cortex.App.Pages.Personalize.Tree;
using Cortex.App.Shell.Studio;
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Controls;

namespace Cortex.App.Pages.Personalize;

/// <summary>
/// The Personalize page: the index of sections, filtered by its query, and the section the hub has
/// open over it with the way back. A leaf opens as the tree shows it (the You leaf with the pages beside it); the
/// index lists the leaves the hub has a page for.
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

    public PersonalizeView(PersonalizeHubViewModel hub)
    {
        Hub = hub;
        tree = new PersonalizeTreeViewModel(hub, new PersonalizeTreeGates(DesktopControl: true, Developer: BuildFlags.DebugMenuEnabled));
        query.Text = hub.Index.Query;
        query.TextChanged += (_, _) => Hub.Index.Query = query.Text;
        sections.ItemClick += (_, e) =>
        {
            if (e.ClickedItem is string key)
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
        sections.ItemsSource = Enum.GetValues<PersonalizeLeaf>()
            .Where(tree.Gates.Shows)
            .Select(PersonalizeTree.LeafKey)
            .Where(key => Hub.PageFor(key) is not null)
            .Where(key => wanted.Length == 0 || key.Contains(wanted, StringComparison.CurrentCultureIgnoreCase))
            .ToList();
        var current = Hub.Current;
        index.Visibility = current is null ? Visibility.Visible : Visibility.Collapsed;
        open.Visibility = current is null ? Visibility.Collapsed : Visibility.Visible;
        openTitle.Text = Hub.OpenKey ?? "";
        var leafPage = tree.IsActive && tree.Page is { HostsScreen: false, Leaf: not null } shown ? shown : null;
        if (!ReferenceEquals(page.Tag, leafPage ?? current))
        {
            page.Tag = leafPage ?? current;
            page.Content = leafPage is { Leaf: { } leaf }
                ? new LeafPageView(leafPage, new StudioLeaf(StudioPages.From(leaf), [], []))
                : PersonalizeScreens.For(current, false);
        }
    }
}
