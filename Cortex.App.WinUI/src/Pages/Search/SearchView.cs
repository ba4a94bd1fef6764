/*
 * Builds the Search page in code: a query box kept in step with the view model's Query, a "Nothing
 * matches." line, and a panel rebuilt from the view model's Sections. Typing writes Query, and
 * Reflect, handed to LoadedReflect.Attach with the view model, copies Query back and redraws every
 * section and row. Presses go out through the open callback: a row opens its item's target, and
 * Enter opens the setting TopSetting picks for the query.
 */
using Cortex.App.Shared;
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Controls;

namespace Cortex.App.Pages.Search;

/// <summary>The Search page: the query over the app's settings, past calls and conversations, its results in their
/// sections, each opened by a press through the shell; Enter in the query opens the one setting it names.</summary>
public sealed class SearchView : UserControl
{
    private readonly TextBox query = new() { PlaceholderText = "Search settings, calls and conversations", MinWidth = 320 };
    private readonly TextBlock match = new() { TextWrapping = TextWrapping.Wrap };
    private readonly StackPanel sections = new() { Spacing = 8 };
    private readonly Action<NavTarget> open;

    public SearchView(GlobalSearchViewModel viewModel, Action<NavTarget> open)
    {
        ViewModel = viewModel;
        this.open = open;
        query.Text = viewModel.Query;
        // Reflect writes the text back only when it differs, so this push and that write do not
        // chase each other.
        query.TextChanged += (_, _) => ViewModel.Query = query.Text;
        query.KeyDown += (_, e) =>
        {
            if (e.Key == global::Windows.System.VirtualKey.Enter)
            {
                // Enter counts as handled only when a setting was opened; with no match the key is
                // left to the box.
                e.Handled = OpenTop();
            }
        };
        var body = new StackPanel { Spacing = 12, Padding = new Thickness(24) };
        body.Children.Add(new TextBlock { Text = "Search", FontSize = 28 });
        body.Children.Add(query);
        body.Children.Add(match);
        body.Children.Add(sections);
        Content = body;

        LoadedReflect.Attach(this, viewModel, Reflect);
    }

    public GlobalSearchViewModel ViewModel { get; }

    private void Reflect()
    {
        // Guarded so a redraw does not reset the box's text, and its caret, when the two already
        // agree.
        if (query.Text != ViewModel.Query)
        {
            query.Text = ViewModel.Query;
        }
        var found = ViewModel.Sections;
        // The message needs a query with something besides spaces: "  " trims to length 0, so an
        // empty result shows no message.
        match.Text = found.Count == 0 && ViewModel.Query.Trim().Length > 0 ? "Nothing matches." : "";
        // Every Reflect rebuilds the panel from scratch; old rows and their click handlers are
        // dropped.
        sections.Children.Clear();
        foreach (var section in found)
        {
            sections.Children.Add(new TextBlock { Text = section.Title, FontSize = 18, Margin = new Thickness(0, 8, 0, 0) });
            foreach (var item in section.Items)
            {
                var row = new HyperlinkButton { Content = GlobalSearchViewModel.Label(item) };
                row.Click += (_, _) =>
                {
                    // Items that have no target do nothing when pressed.
                    if (GlobalSearchViewModel.TargetOf(item) is { } target) open(target);
                };
                sections.Children.Add(row);
            }
        }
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
