using System.ComponentModel;
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Controls;

namespace Cortex.App.Pages.Search;

/// <summary>The Search page: the query over the app's settings and the one setting it names.</summary>
public sealed class SearchView : UserControl
{
    private readonly TextBox query = new() { PlaceholderText = "Search settings", MinWidth = 320 };
    private readonly TextBlock match = new() { TextWrapping = TextWrapping.Wrap };

    public SearchView(GlobalSearchViewModel viewModel)
    {
        ViewModel = viewModel;
        query.Text = viewModel.Query;
        query.TextChanged += (_, _) => ViewModel.Query = query.Text;
        var body = new StackPanel { Spacing = 12, Padding = new Thickness(24) };
        body.Children.Add(new TextBlock { Text = "Search", FontSize = 28 });
        body.Children.Add(query);
        body.Children.Add(match);
        Content = body;

        Loaded += (_, _) =>
        {
            ViewModel.PropertyChanged -= OnChanged;
            ViewModel.PropertyChanged += OnChanged;
            Reflect();
        };
        Unloaded += (_, _) =>
        {
            if (!IsLoaded)
            {
                ViewModel.PropertyChanged -= OnChanged;
            }
        };
        Reflect();
    }

    public GlobalSearchViewModel ViewModel { get; }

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
        if (query.Text != ViewModel.Query)
        {
            query.Text = ViewModel.Query;
        }
        var top = ViewModel.TopSetting(ViewModel.Query);
        match.Text = top is null
            ? ViewModel.Query.Trim().Length == 0 ? "" : "No one setting matches."
            : "Setting: " + (top.Id ?? top.Kind);
    }
}
