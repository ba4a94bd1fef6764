/*
 * A foldable section built in code: a full-width toggle header above a ContentPresenter holding
 * the body. Body and Header are dependency properties whose change callbacks copy the new value
 * into the presenter and the toggle. IsExpanded's callback runs Apply, which brings the toggle's
 * check state and the body's visibility into line. Clicking the header sets IsExpanded, so a click
 * and a code setter take the same path. As the content property, Body receives child content
 * written in XAML.
 */
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Controls;
using Microsoft.UI.Xaml.Controls.Primitives;
using Microsoft.UI.Xaml.Markup;

namespace Cortex.App.Pages.Personalize.Mcp;

/// <summary>A section with a header that folds its body away: a toggle header over the body, shown while expanded.</summary>
[ContentProperty(Name = nameof(Body))]
public sealed class WpfExpander : UserControl
{
    public static readonly DependencyProperty BodyProperty = DependencyProperty.Register(
        nameof(Body), typeof(UIElement), typeof(WpfExpander),
        new PropertyMetadata(null, (d, e) => ((WpfExpander)d).body.Content = e.NewValue));

    public static readonly DependencyProperty HeaderProperty = DependencyProperty.Register(
        nameof(Header), typeof(object), typeof(WpfExpander),
        new PropertyMetadata(null, (d, e) => ((WpfExpander)d).header.Content = e.NewValue));

    /// <summary>
    /// The default is false. Apply runs only when the value changes, so setting false on a fresh
    /// control does nothing.
    /// </summary>
    public static readonly DependencyProperty IsExpandedProperty = DependencyProperty.Register(
        nameof(IsExpanded), typeof(bool), typeof(WpfExpander),
        new PropertyMetadata(false, (d, e) => ((WpfExpander)d).Apply()));

    private readonly ToggleButton header = new()
    {
        HorizontalAlignment = HorizontalAlignment.Stretch,
        HorizontalContentAlignment = HorizontalAlignment.Left,
    };

    /// <summary>
    /// The body starts collapsed to match IsExpanded's default of false, since no callback runs for
    /// the default.
    /// </summary>
    private readonly ContentPresenter body = new() { Visibility = Visibility.Collapsed };

    public WpfExpander()
    {
        // A null IsChecked counts as collapsed. Apply then writes the same check state back, so
        // the header and the body stay in step.
        header.Click += (_, _) => IsExpanded = header.IsChecked == true;
        var panel = new StackPanel { Spacing = 8 };
        panel.Children.Add(header);
        panel.Children.Add(body);
        Content = panel;
    }

    public UIElement? Body
    {
        get => (UIElement?)GetValue(BodyProperty);
        set => SetValue(BodyProperty, value);
    }

    public object? Header
    {
        get => GetValue(HeaderProperty);
        set => SetValue(HeaderProperty, value);
    }

    public bool IsExpanded
    {
        get => (bool)GetValue(IsExpandedProperty);
        set => SetValue(IsExpandedProperty, value);
    }

    private void Apply()
    {
        header.IsChecked = IsExpanded;
        body.Visibility = IsExpanded ? Visibility.Visible : Visibility.Collapsed;
    }
}
