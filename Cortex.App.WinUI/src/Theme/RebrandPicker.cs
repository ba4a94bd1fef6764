/*
 * Presents a selection control built in code: a transparent button laid over a border, with a
 * non-interactive label and chevron on top. Changes to the items, selected item or display path
 * only refresh the label text. Switching IsField rebuilds the whole layout from the same reused
 * label, border and button. Clicking opens a fresh menu of every item. Choosing one raises Picked
 * but does not set SelectedItem, so the owner must write the new selection back for the label to
 * change.
 */
using System.Collections;
using System.Globalization;
using System.Reflection;
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Controls;
using Microsoft.UI.Xaml.Controls.Primitives;
using Microsoft.UI.Xaml.Input;
using Microsoft.UI.Xaml.Media;
using Microsoft.UI.Xaml.Shapes;

namespace Cortex.App.Theme;

/// <summary>
/// The rebrand's dropdown: a chip showing the selected item's label with a
/// chevron, opening a menu of the items with the selected one checked; as a
/// field it sits on an elevated, bordered surface with the chevron at the
/// trailing edge.
/// </summary>
public sealed class RebrandPicker : UserControl
{
    public static readonly DependencyProperty ItemsSourceProperty =
        DependencyProperty.Register(
            nameof(ItemsSource),
            typeof(IEnumerable),
            typeof(RebrandPicker),
            new PropertyMetadata(null, static (d, _) => ((RebrandPicker)d).Reflect()));

    public static readonly DependencyProperty SelectedItemProperty =
        DependencyProperty.Register(
            nameof(SelectedItem),
            typeof(object),
            typeof(RebrandPicker),
            new PropertyMetadata(null, static (d, _) => ((RebrandPicker)d).Reflect()));

    public static readonly DependencyProperty DisplayMemberPathProperty =
        DependencyProperty.Register(
            nameof(DisplayMemberPath),
            typeof(string),
            typeof(RebrandPicker),
            new PropertyMetadata("Title", static (d, _) => ((RebrandPicker)d).Reflect()));

    public static readonly DependencyProperty IsFieldProperty =
        DependencyProperty.Register(
            nameof(IsField),
            typeof(bool),
            typeof(RebrandPicker),
            new PropertyMetadata(false, static (d, _) => ((RebrandPicker)d).Build()));

    private readonly TextBlock value = new()
    {
        VerticalAlignment = VerticalAlignment.Center,
        TextWrapping = TextWrapping.NoWrap,
    };
    private readonly Border shell = new()
    {
        CornerRadius = Res.Get<CornerRadius>("RadiusSm"),
        BorderThickness = new Thickness(1),
    };
    private readonly Button face = new()
    {
        HorizontalAlignment = HorizontalAlignment.Stretch,
        VerticalAlignment = VerticalAlignment.Stretch,
    };
    /// <summary>
    /// Panels created by the last Build. Their children are cleared before the next build, since a
    /// XAML element can have only one parent and the label, border and button are placed again.
    /// </summary>
    private readonly List<Panel> built = [];

    public RebrandPicker()
    {
        VerticalAlignment = VerticalAlignment.Center;
        WpfRounding.SetHeight(value, true);
        value.FontFamily = Res.Get<FontFamily>("SagaTextFont");
        value.Foreground = Res.Brush("TextPrimaryBrush");

        face.Style = Res.Style("PlainFaceButton");
        face.Click += (_, _) => Open();
        face.PointerEntered += (_, _) => Hover(true);
        face.PointerExited += (_, _) => Hover(false);

        // A disabled picker is drawn at half opacity.
        IsEnabledChanged += (_, _) => Opacity = IsEnabled ? 1 : 0.5;
        // Builds the chip layout at once, since IsField defaults to false and its callback does
        // not fire for the default value.
        Build();
    }

    public IEnumerable ItemsSource
    {
        get => (IEnumerable)GetValue(ItemsSourceProperty);
        set => SetValue(ItemsSourceProperty, value);
    }

    public object SelectedItem
    {
        get => GetValue(SelectedItemProperty);
        set => SetValue(SelectedItemProperty, value);
    }

    public string DisplayMemberPath
    {
        get => (string)GetValue(DisplayMemberPathProperty);
        set => SetValue(DisplayMemberPathProperty, value);
    }

    public bool IsField
    {
        get => (bool)GetValue(IsFieldProperty);
        set => SetValue(IsFieldProperty, value);
    }

    public event EventHandler<object>? Picked;

    private void Build()
    {
        foreach (Panel stale in built)
        {
            stale.Children.Clear();
        }
        built.Clear();

        TextBlock chevron = Res.Text("IconText", "\uE70D", Res.Brush("TextSecondaryBrush"));
        chevron.FontSize = 10;
        chevron.Margin = new Thickness(8, 0, 0, 0);
        value.Foreground = Res.Brush("TextPrimaryBrush");
        value.Margin = new Thickness(0);
        shell.CornerRadius = Res.Get<CornerRadius>("RadiusSm");

        if (IsField)
        {
            // A field: an elevated, bordered surface with the label filling
            // the first column and the chevron at the trailing edge.
            MinWidth = 0;
            MinHeight = 36;
            value.FontSize = 15;
            shell.Background = Res.Brush("SurfaceElevatedBrush");
            shell.BorderBrush = Res.Brush("BorderBrush");
            Grid.SetColumn(chevron, 1);

            Grid text = new()
            {
                Margin = new Thickness(12, 8, 12, 8),
                IsHitTestVisible = false,
                ColumnDefinitions =
                {
                    new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) },
                    new ColumnDefinition { Width = GridLength.Auto },
                },
            };
            text.Children.Add(value);
            text.Children.Add(chevron);

            // Later children draw on top. The button covers the border to catch clicks, and the
            // label grid, made hit-test invisible, lets pointer input fall through to the button.
            Grid root = new()
            {
                Children = { shell, face, text },
            };
            built.Add(text);
            built.Add(root);
            Content = root;
        }
        else
        {
            // A chip is at least 160 wide, has no surface or border until hovered, and has its
            // label pushed to the right edge.
            MinWidth = 160;
            MinHeight = 0;
            value.FontSize = 14;
            shell.Background = new SolidColorBrush(Microsoft.UI.Colors.Transparent);
            shell.BorderBrush = new SolidColorBrush(Microsoft.UI.Colors.Transparent);

            StackPanel text = new()
            {
                Orientation = Orientation.Horizontal,
                HorizontalAlignment = HorizontalAlignment.Right,
                Margin = new Thickness(10, 6, 10, 6),
                IsHitTestVisible = false,
                Children = { value, chevron },
            };
            Grid root = new()
            {
                Children = { shell, face, text },
            };
            built.Add(text);
            built.Add(root);
            Content = root;
        }
    }

    private void Hover(bool over)
    {
        if (IsField)
        {
            // Fields signal hover with an accent border; chips fill in the elevated surface behind
            // the label.
            shell.BorderBrush = Res.Brush(over ? "Accent55Brush" : "BorderBrush");
        }
        else
        {
            shell.Background = over
                ? Res.Brush("SurfaceElevatedBrush")
                : new SolidColorBrush(Microsoft.UI.Colors.Transparent);
        }
    }

    private string Label(object? item)
    {
        if (item is null)
        {
            return string.Empty;
        }

        // Reads the public property named by DisplayMemberPath from the item's runtime type. If no
        // such property exists or it holds null, ToString is used instead; a present value is
        // formatted in the current culture. For example, an item with Title "Dark" shows "Dark",
        // while an item without Title shows its ToString.
        object? text = item.GetType().GetProperty(DisplayMemberPath)?.GetValue(item);
        return (text is null ? item.ToString() : Convert.ToString(text, CultureInfo.CurrentCulture)) ?? string.Empty;
    }

    private void Reflect()
    {
        value.Text = Label(SelectedItem);
    }

    private void Open()
    {
        if (ItemsSource is null)
        {
            return;
        }

        // A new menu is built on every open, so it always lists the items as they are now; opening
        // with no items does nothing.
        MenuFlyout menu = new()
        {
            Placement = FlyoutPlacementMode.BottomEdgeAlignedRight,
        };
        foreach (object item in ItemsSource)
        {
            ToggleMenuFlyoutItem row = new()
            {
                Text = Label(item),
                IsChecked = Equals(item, SelectedItem),
            };
            object picked = item;
            row.Click += (_, _) =>
            {
                // Null entries are listed with an empty label but never raise Picked.
                if (picked is not null)
                {
                    Picked?.Invoke(this, picked);
                }
            };
            menu.Items.Add(row);
        }
        menu.ShowAt(face);
    }
}
