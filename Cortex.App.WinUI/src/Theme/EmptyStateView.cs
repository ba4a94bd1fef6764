/*
 * A column of title, message and one action button that a page shows when it has nothing to list.
 * The button stays collapsed until a non-empty PrimaryTitle is set, and PrimaryCommand is wired
 * straight onto it.
 */
using System.Windows.Input;
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Controls;

namespace Cortex.App.Theme;

/// <summary>A page's empty state: a title, a message and the one action that fills the page.</summary>
public sealed class EmptyStateView : UserControl
{
    private readonly TextBlock title = new() { FontSize = 20, FontWeight = Microsoft.UI.Text.FontWeights.SemiBold, TextWrapping = TextWrapping.WrapWholeWords };
    private readonly TextBlock message = new() { TextWrapping = TextWrapping.WrapWholeWords };
    /// <summary>
    /// Collapsed until PrimaryTitle is given a non-empty value.
    /// </summary>
    private readonly Button primary = new() { Visibility = Visibility.Collapsed };

    public EmptyStateView()
    {
        var column = new StackPanel { Spacing = 8 };
        column.Children.Add(title);
        column.Children.Add(message);
        column.Children.Add(primary);
        Content = column;
    }

    public string Title
    {
        get => title.Text;
        set => title.Text = value;
    }

    public string Message
    {
        get => message.Text;
        set => message.Text = value;
    }

    public string PrimaryTitle
    {
        // Returns empty when the content is null or is not a string.
        get => primary.Content as string ?? string.Empty;
        set
        {
            primary.Content = value;
            // Setting null or empty hides the button again.
            primary.Visibility = string.IsNullOrEmpty(value) ? Visibility.Collapsed : Visibility.Visible;
        }
    }

    public ICommand? PrimaryCommand
    {
        get => primary.Command;
        set => primary.Command = value;
    }
}
