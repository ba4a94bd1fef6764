using Cortex.App.ViewModels;
using Cortex.Core.Sessions.Translate;
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Controls;
using Microsoft.UI.Xaml.Controls.Primitives;

namespace Cortex.App.Call;

/// <summary>The translate pill's language picker: the recent pairs to switch to, and stopping.</summary>
public sealed partial class TranslatePickerPanel : UserControl
{
    public static readonly DependencyProperty PickerProperty = DependencyProperty.Register(
        nameof(Picker), typeof(TranslatePickerViewModel), typeof(TranslatePickerPanel),
        new PropertyMetadata(null, (d, e) => ((TranslatePickerPanel)d).Frame.DataContext = e.NewValue));

    public TranslatePickerPanel()
    {
        InitializeComponent();
        Pairs.ItemClick += (_, e) =>
        {
            if (e.ClickedItem is TranslateLanguagePair pair)
            {
                Picker?.Choose(pair);
            }
        };
    }

    public TranslatePickerViewModel? Picker
    {
        get => (TranslatePickerViewModel?)GetValue(PickerProperty);
        set => SetValue(PickerProperty, value);
    }

    /// <summary>The panel's height without its list: what it needs before any pair shows.</summary>
    public double Rest => Math.Max(0, ActualHeight - Pairs.ActualHeight);

    /// <summary>Fits the panel into <paramref name="room"/> of height; the list scrolls within what is left.</summary>
    public void Fit(double room) => Pairs.MaxHeight = Math.Max(0, room - Rest - Margin.Top - Margin.Bottom);

    /// <summary>Keeps <paramref name="popup"/> open exactly while the picker is, for as long as <paramref name="view"/> is loaded.</summary>
    public static void Host(FrameworkElement view, Popup popup, TranslatePickerViewModel picker)
    {
        if (popup.Child is TranslatePickerPanel panel)
        {
            panel.Picker = picker;
        }

        popup.IsLightDismissEnabled = true;
        void OnPicker(object? sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            if (e.PropertyName is nameof(TranslatePickerViewModel.IsOpen) or "" or null)
            {
                popup.IsOpen = picker.IsOpen && view.IsLoaded;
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
}
