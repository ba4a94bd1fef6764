/*
 * A titled group of settings rows with an optional caption beneath. ContentProperty makes child
 * elements written inside it in XAML go into Children, which is the inner body's collection. The
 * header and caption are dependency properties whose change callbacks update their text blocks.
 */
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Controls;
using Microsoft.UI.Xaml.Markup;

namespace Cortex.App.Theme;

/// <summary>A titled group of settings rows, with a caption under them.</summary>
[ContentProperty(Name = nameof(Children))]
public sealed class SettingsPanel : UserControl
{
    public static readonly DependencyProperty HeaderProperty = DependencyProperty.Register(
        nameof(Header), typeof(string), typeof(SettingsPanel),
        new PropertyMetadata(null, (d, e) => ((SettingsPanel)d).header.Text = e.NewValue as string ?? ""));

    public static readonly DependencyProperty CaptionProperty = DependencyProperty.Register(
        nameof(Caption), typeof(string), typeof(SettingsPanel),
        new PropertyMetadata(null, (d, e) => ((SettingsPanel)d).ShowCaption(e.NewValue as string)));

    private readonly TextBlock header = new() { FontWeight = Microsoft.UI.Text.FontWeights.SemiBold, Margin = new Thickness(0, 0, 0, 4) };
    private readonly StackPanel body = new() { Spacing = 4 };
    private readonly TextBlock caption = new() { TextWrapping = TextWrapping.Wrap, Opacity = 0.7, Visibility = Visibility.Collapsed };

    /// <summary>
    /// Order is fixed: header, then the rows, then the caption.
    /// </summary>
    public SettingsPanel() => Content = new StackPanel { Children = { header, body, caption } };

    public string? Header { get => (string?)GetValue(HeaderProperty); set => SetValue(HeaderProperty, value); }

    /// <summary>The line under the rows; none while empty.</summary>
    public string? Caption { get => (string?)GetValue(CaptionProperty); set => SetValue(CaptionProperty, value); }

    /// <summary>The rows, in order.</summary>
    public UIElementCollection Children => body.Children;

    private void ShowCaption(string? text)
    {
        caption.Text = text ?? "";
        // Null and empty both collapse the caption, so it takes no space under the rows.
        caption.Visibility = string.IsNullOrEmpty(text) ? Visibility.Collapsed : Visibility.Visible;
    }
}
