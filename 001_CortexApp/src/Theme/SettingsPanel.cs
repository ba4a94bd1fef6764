using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Controls;
using Microsoft.UI.Xaml.Markup;

namespace Cortex.App.Theme;

/// <summary>A titled group of settings rows.</summary>
[ContentProperty(Name = nameof(Body))]
public sealed class SettingsPanel : UserControl
{
    public static readonly DependencyProperty HeaderProperty = DependencyProperty.Register(
        nameof(Header), typeof(string), typeof(SettingsPanel),
        new PropertyMetadata(null, (d, e) => ((SettingsPanel)d).header.Text = e.NewValue as string ?? ""));

    public static readonly DependencyProperty BodyProperty = DependencyProperty.Register(
        nameof(Body), typeof(object), typeof(SettingsPanel),
        new PropertyMetadata(null, (d, e) => ((SettingsPanel)d).body.Content = e.NewValue));

    private readonly TextBlock header = new() { FontWeight = Microsoft.UI.Text.FontWeights.SemiBold, Margin = new Thickness(0, 0, 0, 4) };
    private readonly ContentPresenter body = new();

    public SettingsPanel() => Content = new StackPanel { Children = { header, body } };

    public string? Header { get => (string?)GetValue(HeaderProperty); set => SetValue(HeaderProperty, value); }

    public object? Body { get => GetValue(BodyProperty); set => SetValue(BodyProperty, value); }
}
