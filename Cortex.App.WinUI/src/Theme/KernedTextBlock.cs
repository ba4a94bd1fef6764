using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Controls;

namespace Cortex.App.Theme;

/// <summary>A line of text set with extra letter spacing, as the small upper-case tags are.</summary>
public sealed class KernedTextBlock : UserControl
{
    public static readonly DependencyProperty TextProperty = DependencyProperty.Register(
        nameof(Text), typeof(string), typeof(KernedTextBlock), new PropertyMetadata("", (d, e) => ((KernedTextBlock)d)._text.Text = (string?)e.NewValue ?? ""));

    /// <summary>The spacing between letters, in thousandths of an em.</summary>
    public static readonly DependencyProperty KerningProperty = DependencyProperty.Register(
        nameof(Kerning), typeof(double), typeof(KernedTextBlock), new PropertyMetadata(80d, (d, e) => ((KernedTextBlock)d)._text.CharacterSpacing = (int)Math.Round((double)e.NewValue)));

    readonly TextBlock _text = new() { CharacterSpacing = 80, TextTrimming = TextTrimming.CharacterEllipsis };

    public KernedTextBlock() => Content = _text;

    public string Text
    {
        get => (string)GetValue(TextProperty);
        set => SetValue(TextProperty, value);
    }

    public double Kerning
    {
        get => (double)GetValue(KerningProperty);
        set => SetValue(KerningProperty, value);
    }
}
