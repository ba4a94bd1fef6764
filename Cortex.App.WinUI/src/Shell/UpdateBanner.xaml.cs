/*
 * Shows or hides the control from its view model's IsShown. Whenever ViewModel is replaced, the
 * control resubscribes to the new view model's changes and makes it the data context.
 */
using System.ComponentModel;
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Controls;

namespace Cortex.App.Shell;

/// <summary>The banner offering a restart into a downloaded update; shown while its view model says so.</summary>
public sealed partial class UpdateBanner : UserControl
{
    private UpdateBannerViewModel? viewModel;

    public UpdateBanner()
    {
        InitializeComponent();
    }

    public UpdateBannerViewModel? ViewModel
    {
        get => viewModel;
        set
        {
            // Unhooks the old view model first, so a replaced one no longer drives this banner.
            if (viewModel is not null) viewModel.PropertyChanged -= OnChanged;
            viewModel = value;
            if (value is not null) value.PropertyChanged += OnChanged;
            DataContext = value;
            // A null view model leaves the banner collapsed.
            Reflect();
        }
    }

    private void OnChanged(object? sender, PropertyChangedEventArgs e) => Reflect();

    private void Reflect() =>
        Visibility = viewModel?.IsShown == true ? Visibility.Visible : Visibility.Collapsed;
}
