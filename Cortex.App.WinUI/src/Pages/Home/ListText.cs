/*
 * Lays out a list row as a button whose grid gives the name the star column, cut with an ellipsis,
 * and the count or date the auto column. Each DataContextChanged copies Name and Trailing from the
 * ListRow in DataContext, or empties both.
 */
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Controls;

namespace Cortex.App.Pages.Home;

/// A list's row: its name, and the count or date beside it; a click opens the list.
public sealed class ListText : Button
{
    private readonly TextBlock name = new() { TextTrimming = TextTrimming.CharacterEllipsis };
    private readonly TextBlock trailing = new() { Opacity = 0.55 };

    public ListText()
    {
        HorizontalAlignment = HorizontalAlignment.Stretch;
        HorizontalContentAlignment = HorizontalAlignment.Stretch;
        Grid.SetColumn(trailing, 1);
        var grid = new Grid { ColumnSpacing = 8, Children = { name, trailing } };
        // The trailing text is sized first and never trimmed, so a long name gives up its space to
        // it.
        grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });
        grid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
        Content = grid;
        DataContextChanged += (_, _) =>
        {
            var row = DataContext as ListRow;
            name.Text = row?.Name ?? string.Empty;
            trailing.Text = row?.Trailing ?? string.Empty;
        };
    }
}
