/*
 * Shows a suggested prompt as a button with the symbol, the prompt (wrapped to at most three
 * lines) and a fixed "set up" label stacked. Show runs on every DataContextChanged with the
 * SuggestionRow, or with null for any other context, which blanks the text and hides the label.
 */
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Automation;
using Microsoft.UI.Xaml.Controls;

namespace Cortex.App.Pages.Home;

/// A suggested prompt as a card: its symbol over the prompt, and the "set up" marker while it needs setting up.
public sealed class SearchHeroCard : Button
{
    private readonly TextBlock symbol = new() { FontFamily = new Microsoft.UI.Xaml.Media.FontFamily("Segoe Fluent Icons"), FontSize = 16 };
    private readonly TextBlock prompt = new() { TextWrapping = TextWrapping.WrapWholeWords, MaxLines = 3 };
    private readonly TextBlock setUp = new() { Text = "set up", FontSize = 11, Opacity = 0.7 };

    public SearchHeroCard()
    {
        HorizontalAlignment = HorizontalAlignment.Stretch;
        HorizontalContentAlignment = HorizontalAlignment.Left;
        VerticalContentAlignment = VerticalAlignment.Top;
        Padding = new Thickness(14, 12, 14, 12);
        Content = new StackPanel { Spacing = 8, Children = { symbol, prompt, setUp } };
        DataContextChanged += (_, _) => Show(DataContext as SuggestionRow);
    }

    private void Show(SuggestionRow? row)
    {
        symbol.Text = row?.Symbol ?? string.Empty;
        prompt.Text = row?.Prompt ?? string.Empty;
        setUp.Visibility = row is { IsSetup: true } ? Visibility.Visible : Visibility.Collapsed;
        // The full prompt names the button for screen readers and is its tooltip, so a prompt cut
        // at three lines can still be read; a null row clears the tooltip.
        AutomationProperties.SetName(this, row?.Prompt ?? string.Empty);
        ToolTipService.SetToolTip(this, row?.Prompt);
    }
}
