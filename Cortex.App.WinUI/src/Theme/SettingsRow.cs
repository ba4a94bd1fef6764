/*
 * Builds one settings line in code as a two-column grid. The star column stacks the title, with an
 * info button beside it, above an optional subtitle, and the auto column holds the trailing
 * control. Each dependency property is registered through Register with a callback that pushes the
 * new value straight into its child element. Subtitle and info stay collapsed until they get
 * non-empty text. ContentProperty sends XAML child content to Trailing.
 */
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Controls;
using Microsoft.UI.Xaml.Markup;

namespace Cortex.App.Theme;

/// <summary>One settings line: a title, an optional subtitle and info button, and the control it sets on the right.</summary>
[ContentProperty(Name = nameof(Trailing))]
public sealed class SettingsRow : UserControl
{
    /// <summary>
    /// A null or non-string value shows as an empty title.
    /// </summary>
    public static readonly DependencyProperty TitleProperty = Register(nameof(Title), (row, value) => row.title.Text = value as string ?? "");
    public static readonly DependencyProperty SubtitleProperty = Register(nameof(Subtitle), (row, value) => row.ShowSubtitle(value as string));
    public static readonly DependencyProperty InfoProperty = Register(nameof(Info), (row, value) => row.ShowInfo(value as string));
    public static readonly DependencyProperty TrailingProperty = Register(nameof(Trailing), (row, value) => row.trailing.Content = value);

    private readonly TextBlock title = new() { TextWrapping = TextWrapping.Wrap };
    /// <summary>
    /// Starts collapsed, so a row with no subtitle leaves no blank gap under the title.
    /// </summary>
    private readonly TextBlock subtitle = new() { TextWrapping = TextWrapping.Wrap, Opacity = 0.7, Visibility = Visibility.Collapsed };
    private readonly InfoButton info = new() { Visibility = Visibility.Collapsed, Margin = new Thickness(6, 0, 0, 0) };
    private readonly ContentPresenter trailing = new() { VerticalAlignment = VerticalAlignment.Center };

    public SettingsRow()
    {
        var heading = new StackPanel { Orientation = Orientation.Horizontal, Children = { title, info } };
        var text = new StackPanel { VerticalAlignment = VerticalAlignment.Center, Children = { heading, subtitle } };
        var grid = new Grid { ColumnSpacing = 12, Padding = new Thickness(0, 8, 0, 8) };
        // The star column takes whatever width the trailing control leaves, so the text wraps
        // rather than pushing it. For example, a 400-wide row with an 80-wide control and 12
        // spacing leaves 308 for the text.
        grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });
        grid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
        Grid.SetColumn(trailing, 1);
        grid.Children.Add(text);
        grid.Children.Add(trailing);
        Content = grid;
    }

    public string? Title { get => (string?)GetValue(TitleProperty); set => SetValue(TitleProperty, value); }

    public string? Subtitle { get => (string?)GetValue(SubtitleProperty); set => SetValue(SubtitleProperty, value); }

    public string? Info { get => (string?)GetValue(InfoProperty); set => SetValue(InfoProperty, value); }

    public object? Trailing { get => GetValue(TrailingProperty); set => SetValue(TrailingProperty, value); }

    /// <summary>
    /// Non-string values arrive here as null through the as-cast and collapse the subtitle.
    /// </summary>
    private void ShowSubtitle(string? text)
    {
        subtitle.Text = text ?? "";
        subtitle.Visibility = string.IsNullOrEmpty(text) ? Visibility.Collapsed : Visibility.Visible;
    }

    /// <summary>
    /// The button is shown only for non-empty text. Null and empty both hide it.
    /// </summary>
    private void ShowInfo(string? text)
    {
        info.Text = text;
        info.Visibility = string.IsNullOrEmpty(text) ? Visibility.Collapsed : Visibility.Visible;
    }

    /// <summary>
    /// Every property is typed object with a null default. The callback therefore runs only once a
    /// value is set, and until then the visuals keep their field-initializer state.
    /// </summary>
    private static DependencyProperty Register(string name, Action<SettingsRow, object?> changed) =>
        DependencyProperty.Register(name, typeof(object), typeof(SettingsRow),
            new PropertyMetadata(null, (d, e) => changed((SettingsRow)d, e.NewValue)));
}
