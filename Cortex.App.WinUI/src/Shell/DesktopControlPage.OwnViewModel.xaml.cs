/*
 * Builds the page's UI and creates its settings view model, which forwards changes as page
 * StateChanged events.
 */
using System;
using Cortex.App.Settings;
using Microsoft.UI.Xaml.Controls;

namespace Cortex.App.Shell;

public sealed partial class DesktopControlPage : UserControl
{
    public DesktopControlPage()
    {
        this.InitializeComponent();
        // The callback raises StateChanged with this page as sender; when no handler is attached,
        // nothing fires.
        this.ViewModel = new DesktopControlSettingsViewModel(
            () => this.StateChanged?.Invoke(this, EventArgs.Empty));
    }

    public DesktopControlSettingsViewModel? ViewModel { get; }
}
