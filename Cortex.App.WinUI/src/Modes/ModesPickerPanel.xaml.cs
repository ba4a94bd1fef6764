using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Controls;
using Microsoft.UI.Xaml.Controls.Primitives;

namespace Cortex.App.Modes;

/// <summary>The call's modes picker: each mode with its line and hint; picking one starts it.</summary>
public sealed partial class ModesPickerPanel : UserControl
{
    public static readonly DependencyProperty PickerProperty = DependencyProperty.Register(
        nameof(Picker), typeof(ModesPickerViewModel), typeof(ModesPickerPanel),
        new PropertyMetadata(null, (d, e) => ((ModesPickerPanel)d).Frame.DataContext = e.NewValue));

    public ModesPickerPanel()
    {
        InitializeComponent();
        Rows.ItemClick += (_, e) =>
        {
            if (e.ClickedItem is ModePickerRow row && Picker is { } picker && picker.ChooseCommand.CanExecute(row))
            {
                picker.ChooseCommand.Execute(row);
            }
        };
    }

    public ModesPickerViewModel? Picker
    {
        get => (ModesPickerViewModel?)GetValue(PickerProperty);
        set => SetValue(PickerProperty, value);
    }

    /// <summary>
    /// Keeps <paramref name="popup"/> (holding <paramref name="panel"/>) open exactly while the picker
    /// is, hung beneath the element <paramref name="anchor"/> names each time it opens.
    /// </summary>
    public static void Host(FrameworkElement view, Popup popup, ModesPickerPanel panel, ModesPickerViewModel picker,
        Func<(FrameworkElement Anchor, bool Scrollable)> anchor)
    {
        panel.Picker = picker;
        popup.IsLightDismissEnabled = true;
        void OnPicker(object? sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            if (e.PropertyName is not (nameof(ModesPickerViewModel.IsOpen) or "" or null))
            {
                return;
            }

            if (picker.IsOpen && view.IsLoaded)
            {
                Place(popup, panel, anchor().Anchor);
                popup.IsOpen = true;
            }
            else
            {
                popup.IsOpen = false;
            }
        }

        popup.Closed += (_, _) => picker.IsOpen = false;
        view.Loaded += (_, _) => picker.PropertyChanged += OnPicker;
        view.Unloaded += (_, _) =>
        {
            picker.PropertyChanged -= OnPicker;
            popup.IsOpen = false;
        };
    }

    // Centred under the anchor, against the popup's own parent.
    private static void Place(Popup popup, FrameworkElement panel, FrameworkElement anchor)
    {
        if (popup.Parent is not UIElement host)
        {
            return;
        }

        var corner = anchor.TransformToVisual(host).TransformPoint(new global::Windows.Foundation.Point(0, 0));
        var width = panel.ActualWidth + panel.Margin.Left + panel.Margin.Right;
        popup.HorizontalOffset = Math.Round(corner.X + (anchor.ActualWidth - width) / 2);
        popup.VerticalOffset = Math.Round(corner.Y + anchor.ActualHeight);
    }
}
