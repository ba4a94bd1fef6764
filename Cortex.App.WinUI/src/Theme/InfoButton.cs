/*
 * A button showing an icon that opens a flyout with the Text property's words, wrapped at 320
 * wide.
 */
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Automation;
using Microsoft.UI.Xaml.Controls;

namespace Cortex.App.Theme;

/// <summary>A small "i" button that shows its text in a flyout.</summary>
public sealed class InfoButton : Button
{
    public static readonly DependencyProperty TextProperty = DependencyProperty.Register(
        nameof(Text), typeof(string), typeof(InfoButton),
        new PropertyMetadata(null, (d, e) => ((InfoButton)d).note.Text = e.NewValue as string ?? ""));

    private readonly TextBlock note = new() { TextWrapping = TextWrapping.Wrap, MaxWidth = 320 };

    public InfoButton()
    {
        Content = new FontIcon { Glyph = "\uE946", FontSize = 12 };
        Flyout = new Flyout { Content = note };
        // The content is only an icon, so this gives assistive tools a name to read.
        AutomationProperties.SetName(this, "More info");
    }

    public string? Text
    {
        get => (string?)GetValue(TextProperty);
        set => SetValue(TextProperty, value);
    }
}
