using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Controls;

namespace Cortex.App.Pages.Home;

/// An Improve card's text: its glyph beside the title and the line under it.
public sealed class ImproveText : UserControl
{
    private readonly TextBlock glyph = new() { FontFamily = new Microsoft.UI.Xaml.Media.FontFamily("Segoe Fluent Icons"), FontSize = 16, VerticalAlignment = VerticalAlignment.Top };
    private readonly TextBlock title = new() { FontWeight = Microsoft.UI.Text.FontWeights.SemiBold, TextWrapping = TextWrapping.WrapWholeWords };
    private readonly TextBlock subtitle = new() { FontSize = 12, Opacity = 0.7, TextWrapping = TextWrapping.WrapWholeWords };

    public ImproveText()
    {
        var text = new StackPanel { Spacing = 2, Children = { title, subtitle } };
        Grid.SetColumn(text, 1);
        var grid = new Grid { ColumnSpacing = 12, Children = { glyph, text } };
        grid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
        grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });
        Content = grid;
        DataContextChanged += (_, _) =>
        {
            var card = DataContext as ImproveCard;
            glyph.Text = card?.Glyph ?? string.Empty;
            title.Text = card?.Title ?? string.Empty;
            subtitle.Text = card?.Subtitle ?? string.Empty;
        };
    }
}
