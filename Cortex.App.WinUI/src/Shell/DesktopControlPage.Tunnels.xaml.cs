/*
 * Connects the Desktop Control settings page to its view model and passes its buttons to outside
 * handlers. BindViewModel gives each control a binding built in code, with the page as source and
 * a path through ViewModel, so the controls follow whatever that property holds. Toggles and
 * method radios bind two-way to booleans, while diagnostic lines and the vision button show only
 * for true. Click handlers keep no state and just raise the page's events.
 */
using System.Text.Json;
using Cortex.App.Settings;
using Cortex.Core.Commands;
using Microsoft.UI.Input;
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Controls;
using Microsoft.UI.Xaml.Controls.Primitives;
using Microsoft.UI.Xaml.Data;
using Microsoft.UI.Xaml.Media;
using Microsoft.UI.Xaml.Media.Animation;
using Windows.System;
using Windows.UI.Core;
 
namespace Cortex.App.Shell;
 
/// <summary>
/// Settings &gt; Desktop Control page. Three control methods (OFF, Show me, Ghost),
/// Cortex's own wake / call / hold-keys triggers, and the access + vision diagnostics.
/// </summary>
public sealed partial class DesktopControlPage : UserControl
{
    /// <summary>Invoked when a vision action (Describe) should run.</summary>
    public event Func<Task>? DescribeRequested;
    /// <summary>Invoked when a tunnel-management action (Install / Start / Stop) should run.</summary>
    public event Action<string>? TunnelActionRequested;
    /// <summary>Invoked when the user wants to load their config into the online-session terminal.</summary>
    public event Func<Task>? PullNpcTuneRequested;
    /// <summary>Invoked when the user wants to reload the terminal from the selected preset folder.</summary>
    public event Func<Task>? RebuildFromFilesRequested;

    /// <summary>
    /// Only this class can replace it. Every binding resolves through this property, so while it is
    /// null the paths fail and the fallback values apply.
    /// </summary>
    public DesktopControlSettingsViewModel? ViewModel { get; private set; }

    public DesktopControlPage()
    {
        this.InitializeComponent();
    }

    /// <summary>
    /// Wires the page's toggles, method radios and diagnostic lines to the view model.
    /// Toggles and radios write back; diagnostic lines stay collapsed until the view model provides them.
    /// </summary>
    private void BindViewModel(
        ToggleButton controlAppsToggle,
        ToggleButton autoRunToggle,
        ToggleButton desktopModeKeyToggle,
        ToggleButton callKeyToggle,
        ToggleButton wakeWordToggle,
        TextBlock desktopAccessDetailText,
        TextBlock desktopAccessStatusText,
        TextBlock methodForcedText,
        TextBlock visionLineText,
        Button visionActionButton,
        RadioButton showMeRadio,
        RadioButton ghostRadio,
        RadioButton offRadio,
        ToggleButton desktopControlToggle)
    {
        // These five pass a null fallback, so their bindings get no FallbackValue, unlike the
        // radios and master toggle below.
        BindChecked(controlAppsToggle, nameof(DesktopControlSettingsViewModel.ControlApps), null);
        BindChecked(autoRunToggle, nameof(DesktopControlSettingsViewModel.AutoRun), null);
        BindChecked(desktopModeKeyToggle, nameof(DesktopControlSettingsViewModel.DesktopModeKeyEnabled), null);
        BindChecked(callKeyToggle, nameof(DesktopControlSettingsViewModel.CallKeyEnabled), null);
        BindChecked(wakeWordToggle, nameof(DesktopControlSettingsViewModel.WakeWordEnabled), null);

        // Each element stays collapsed unless its Has flag is exactly true.
        BindVisibility(desktopAccessDetailText, nameof(DesktopControlSettingsViewModel.HasDesktopAccessDetail));
        BindVisibility(desktopAccessStatusText, nameof(DesktopControlSettingsViewModel.HasDesktopAccessStatus));
        BindVisibility(methodForcedText, nameof(DesktopControlSettingsViewModel.HasMethodForced));
        BindVisibility(visionLineText, nameof(DesktopControlSettingsViewModel.HasVisionLine));
        BindVisibility(visionActionButton, nameof(DesktopControlSettingsViewModel.HasVisionAction));

        // These four fall back to false, so with no view model all three method radios and the
        // main toggle show unchecked.
        BindChecked(showMeRadio, nameof(DesktopControlSettingsViewModel.IsHandsShowMe), false);
        BindChecked(ghostRadio, nameof(DesktopControlSettingsViewModel.IsHandsGhost), false);
        BindChecked(offRadio, nameof(DesktopControlSettingsViewModel.IsHandsOff), false);
        BindChecked(desktopControlToggle, nameof(DesktopControlSettingsViewModel.DesktopControlEnabled), false);
    }

    private void BindChecked(ToggleButton target, string property, bool? fallback)
    {
        var binding = new Binding
        {
            Source = this,
            Path = new PropertyPath("ViewModel." + property),
            Mode = BindingMode.TwoWay,
        };
        // The pattern match skips null, so only a concrete bool becomes the FallbackValue: false
        // sets it, while null leaves it unset.
        if (fallback is bool value) binding.FallbackValue = value;
        target.SetBinding(ToggleButton.IsCheckedProperty, binding);
    }

    private void BindVisibility(FrameworkElement target, string property)
    {
        // This binding is one-way, so visibility never writes back. Collapsed applies whenever the
        // path cannot be resolved.
        var binding = new Binding
        {
            Source = this,
            Path = new PropertyPath("ViewModel." + property),
            Mode = BindingMode.OneWay,
            Converter = new BoolToVisibilityConverter(),
            FallbackValue = Visibility.Collapsed,
        };
        target.SetBinding(UIElement.VisibilityProperty, binding);
    }

    private sealed class BoolToVisibilityConverter : IValueConverter
    {
        /// <summary>
        /// Only a boxed true shows the element, while false, null or any other type collapses it.
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, string language)
            => value is true ? Visibility.Visible : Visibility.Collapsed;

        /// <summary>
        /// Visible maps back to true, and anything else maps back to false.
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, string language)
            => value is Visibility visibility && visibility == Visibility.Visible;
    }

    private void Describe_Click(object sender, RoutedEventArgs e)
    {
        // The returned Task is discarded, so the click returns without waiting for Describe to
        // finish. With no subscriber, nothing runs.
        _ = DescribeRequested?.Invoke();
    }

    private void Tunnel_Click(object sender, RoutedEventArgs e)
    {
        // The button's Tag names the action, so a Tag of "Start" raises the event with "Start". A
        // button without a string Tag is ignored.
        if (sender is Button b && b.Tag is string action) TunnelActionRequested?.Invoke(action);
    }

    private void ConnectionAction_Click(object sender, RoutedEventArgs e)
    {
        // This uses the same Tag forwarding as Tunnel_Click, so connection buttons feed the same
        // event.
        if (sender is Button b && b.Tag is string action) TunnelActionRequested?.Invoke(action);
    }

    private async void PullFromNpc_Click(object sender, RoutedEventArgs e)
    {
        // async void lets the click await the subscriber's task. If nobody subscribed, the click
        // does nothing.
        if (PullNpcTuneRequested is not null) await PullNpcTuneRequested();
    }

    private async void RebuildFromFiles_Click(object sender, RoutedEventArgs e)
    {
        // This works like PullFromNpc_Click but raises the rebuild event instead.
        if (RebuildFromFilesRequested is not null) await RebuildFromFilesRequested();
    }
}
