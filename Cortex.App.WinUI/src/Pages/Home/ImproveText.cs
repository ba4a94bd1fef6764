/*
 * Builds an Improve card as a button holding a two-column grid: the glyph sits in the auto column,
 * and the title and subtitle are stacked in the star column. Every DataContextChanged repaints all
 * four parts from the ImproveCard in DataContext. A null or non-ImproveCard context blanks the
 * text and collapses the close button. The close button's click is passed on as DismissClick.
 */
using Cortex.App.Shared;
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Automation;
using Microsoft.UI.Xaml.Controls;

namespace Cortex.App.Pages.Home;

/// An Improve card: its glyph beside the title and the line under it; a click runs the card, and a dismissible
/// card's close pill raises <see cref="DismissClick"/>.
public sealed class ImproveText : Button
{
    private readonly TextBlock glyph = new() { FontFamily = new Microsoft.UI.Xaml.Media.FontFamily("Segoe Fluent Icons"), FontSize = 16, VerticalAlignment = VerticalAlignment.Top };
    private readonly TextBlock title = new() { FontWeight = Microsoft.UI.Text.FontWeights.SemiBold, TextWrapping = TextWrapping.WrapWholeWords };
    private readonly TextBlock subtitle = new() { FontSize = 12, Opacity = 0.7, TextWrapping = TextWrapping.WrapWholeWords };
    private readonly Button close = new() { Content = Glyphs.Close, Padding = new Thickness(0), Width = 20, Height = 20, HorizontalAlignment = HorizontalAlignment.Right, VerticalAlignment = VerticalAlignment.Top };

    public ImproveText()
    {
        HorizontalAlignment = HorizontalAlignment.Stretch;
        HorizontalContentAlignment = HorizontalAlignment.Stretch;
        AutomationProperties.SetName(close, "Dismiss");
        // The sender is this card, not the close button, so a handler can reach the card's
        // DataContext.
        close.Click += (_, e) => DismissClick?.Invoke(this, e);
        var text = new StackPanel { Spacing = 2, Children = { title, subtitle } };
        Grid.SetColumn(text, 1);
        // The close button has no column of its own; its top and right alignment pin it over the
        // top right corner of the title.
        Grid.SetColumn(close, 1);
        var grid = new Grid { ColumnSpacing = 12, Children = { glyph, text, close } };
        grid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
        grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });
        Content = grid;
        DataContextChanged += (_, _) =>
        {
            var card = DataContext as ImproveCard;
            glyph.Text = card?.Glyph ?? string.Empty;
            title.Text = card?.Title ?? string.Empty;
            title.Margin = HomeView.TitleInset(card?.Dismissible ?? false);
            subtitle.Text = card?.Subtitle ?? string.Empty;
            close.Visibility = card is { Dismissible: true } ? Visibility.Visible : Visibility.Collapsed;
        };
    }

    /// The close pill was clicked: the card is to be dismissed.
    public event RoutedEventHandler? DismissClick;
}
