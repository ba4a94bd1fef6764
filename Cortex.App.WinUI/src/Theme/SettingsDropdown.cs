using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Controls;

namespace Cortex.App.Theme;

/// <summary>
/// A settings choice: a drop-down list whose pick by the person is raised as <see cref="Picked"/>. Each option shows
/// as its text, which the options give as their label.
/// </summary>
public sealed class SettingsDropdown : UserControl
{
    public static readonly DependencyProperty ItemsSourceProperty = DependencyProperty.Register(
        nameof(ItemsSource), typeof(object), typeof(SettingsDropdown),
        new PropertyMetadata(null, (d, e) => ((SettingsDropdown)d).Show(() => ((SettingsDropdown)d).list.ItemsSource = e.NewValue)));

    public static readonly DependencyProperty SelectedItemProperty = DependencyProperty.Register(
        nameof(SelectedItem), typeof(object), typeof(SettingsDropdown),
        new PropertyMetadata(null, (d, e) => ((SettingsDropdown)d).Show(() => ((SettingsDropdown)d).list.SelectedItem = e.NewValue)));

    /// <summary>The height of a footnote beside a row's trailing control: the drop-down's own, so the rows line up.</summary>
    public static double TrailingFootnote => 32;

    private readonly ComboBox list = new() { MinWidth = 200, MinHeight = TrailingFootnote };
    private bool showing;

    public SettingsDropdown()
    {
        Content = list;
        list.SelectionChanged += (_, _) =>
        {
            // Only the person's pick is raised; the bound selection being shown is not.
            if (showing || list.SelectedItem is not { } item) return;
            SelectedItem = item;
            Picked?.Invoke(this, item);
        };
    }

    /// <summary>The item the person picked.</summary>
    public event EventHandler<object>? Picked;

    public object? ItemsSource { get => GetValue(ItemsSourceProperty); set => SetValue(ItemsSourceProperty, value); }

    public object? SelectedItem { get => GetValue(SelectedItemProperty); set => SetValue(SelectedItemProperty, value); }

    private void Show(Action change)
    {
        showing = true;
        try { change(); } finally { showing = false; }
    }
}
