using Cortex.App.Shared;
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Controls;

namespace Cortex.App.Pages.Search;

/// <summary>The Search page: the query over the app's settings and the one setting it names, which a press (or
/// Enter in the query) opens through the shell.</summary>
public sealed class SearchView : UserControl
{
    private readonly TextBox query = new() { PlaceholderText = "Search settings", MinWidth = 320 };
    private readonly TextBlock match = new() { TextWrapping = TextWrapping.Wrap };
    private readonly HyperlinkButton result = new() { Visibility = Visibility.Collapsed };
    private readonly Action<NavTarget> open;

    public SearchView(GlobalSearchViewModel viewModel, Action<NavTarget> open)
    {
        ViewModel = viewModel;
        this.open = open;
        query.Text = viewModel.Query;
        query.TextChanged += (_, _) => ViewModel.Query = query.Text;
        query.KeyDown += (_, e) =>
        {
            if (e.Key == global::Windows.System.VirtualKey.Enter)
            {
                e.Handled = OpenTop();
            }
        };
        result.Click += (_, _) => OpenTop();
        var body = new StackPanel { Spacing = 12, Padding = new Thickness(24) };
        body.Children.Add(new TextBlock { Text = "Search", FontSize = 28 });
        body.Children.Add(query);
        body.Children.Add(match);
        body.Children.Add(result);
        Content = body;

        LoadedReflect.Attach(this, viewModel, Reflect);
    }

    public GlobalSearchViewModel ViewModel { get; }

    private void Reflect()
    {
        if (query.Text != ViewModel.Query)
        {
            query.Text = ViewModel.Query;
        }
        var top = ViewModel.TopSetting(ViewModel.Query);
        match.Text = top is null && ViewModel.Query.Trim().Length > 0 ? "No one setting matches." : "";
        result.Content = top is null ? null : "Setting: " + (top.Id ?? top.Kind);
        result.Visibility = top is null ? Visibility.Collapsed : Visibility.Visible;
    }

    /// <summary>Opens the setting the query names; false when it names none.</summary>
    private bool OpenTop()
    {
        if (ViewModel.TopSetting(ViewModel.Query) is not { } top)
        {
            return false;
        }
        open(top);
        return true;
    }
}
