/*
 * Shows dictation settings through a view model built over the shell's current desktop control
 * settings and keeps that view model pointed at whichever settings object the shell holds.
 * Subscriptions to the shell, the rail and the settings Changed event are made on Loaded and
 * dropped on Unloaded. Each settings change refreshes the view model on the UI thread.
 */
using System.ComponentModel;
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Automation;
using Microsoft.UI.Xaml.Controls;
using Microsoft.UI.Xaml.Input;
using Cortex.App.Settings;
using Cortex.App.Shared;
using Cortex.App.ViewModels;

namespace Cortex.App.Shell;

/// <summary>Dictation settings: the speech server shortcut, transcript cleanup and the dictation keys.</summary>
public sealed partial class DictationSettingsPage : UserControl
{
    private readonly ShellViewModel shell;
    private readonly bool railInset;
    private IDesktopControlSettings? settings;
    private IDesktopControlSettings? heard;
    /// <summary>
    /// Set once the shell and rail handlers are added, so a page loaded again does not subscribe
    /// twice.
    /// </summary>
    private bool listening;

    /// <summary>Dictation settings page instance.</summary>
    /// <param name="shell">Shell.</param>
    /// <param name="railInset">Rail inset.</param>
    public DictationSettingsPage(ShellViewModel shell, bool railInset = true)
    {
        this.shell = shell;
        this.railInset = railInset;
        settings = shell.DesktopControlSettings;
        ViewModel = new DictationSettingsViewModel(settings, shell.Analytics);
        InitializeComponent();
        TapKeyCapture.Attach(this, () => ViewModel.Keys);
        Loaded += (_, _) =>
        {
            if (!listening)
            {
                shell.PropertyChanged += OnShellChanged;
                if (railInset) ShellRail.Current.PropertyChanged += OnRailChanged;
                listening = true;
            }
            ReflectRail();
            // Attach runs before Hear so the Changed handler goes on the same settings object the
            // view model was just built over.
            Attach();
            Hear(settings);
            ViewModel.Refresh();
        };
        Unloaded += (_, _) =>
        {
            if (listening)
            {
                shell.PropertyChanged -= OnShellChanged;
                // Removing a handler that was never added, as when railInset is false, leaves the
                // event unchanged.
                ShellRail.Current.PropertyChanged -= OnRailChanged;
            }
            listening = false;
            // Dropping the Changed handler stops an unloaded page from refreshing.
            Hear(null);
        };
    }

    /// <summary>Dictation view model.</summary>
    public DictationSettingsViewModel ViewModel { get; private set; }

    private void Attach()
    {
        // If the shell still holds the same settings object, the current view model stays;
        // otherwise a new one is built and Bindings.Update re-reads the compiled bindings against
        // it.
        if (ReferenceEquals(settings, shell.DesktopControlSettings)) return;
        settings = shell.DesktopControlSettings;
        ViewModel = new DictationSettingsViewModel(settings, shell.Analytics);
        Bindings.Update();
    }

    // Re-read the moment any field is saved, so the cleanup section and the Personalize settings dropdown track each other.
    private void Hear(IDesktopControlSettings? next)
    {
        // The old handler comes off before the new one goes on, so at most one settings object is
        // heard at a time.
        if (ReferenceEquals(heard, next)) return;
        if (heard is not null) heard.Changed -= OnSettingsChanged;
        heard = next;
        if (next is not null) next.Changed += OnSettingsChanged;
    }

    private void OnShellChanged(object? sender, PropertyChangedEventArgs e)
    {
        if (e.PropertyName != nameof(ShellViewModel.DesktopControlSettings)) return;
        Attach();
        Hear(settings);
    }

    private void OnRailChanged(object? sender, PropertyChangedEventArgs e) => ReflectRail();

    // The content grid is not a rail scroll host, so it must move itself. The dialog window has no rail at all.
    private void ReflectRail() => Root.Margin = railInset
        ? ShellRail.Current.Padding
        : new Microsoft.UI.Xaml.Thickness(0);

    private void OnSettingsChanged()
    {
        // Changed may fire off the UI thread, so the refresh is queued to the dispatcher unless
        // this thread already has access.
        if (DispatcherQueue.HasThreadAccess) ViewModel.Refresh();
        else DispatcherQueue.TryEnqueue(() => ViewModel.Refresh());
    }

    private void OnCleanupPicked(object? sender, object picked)
    {
        // Anything picked that is not a CleanupOption is ignored.
        if (picked is CleanupOption option) ViewModel.CleanupSelected = option;
    }

    private void OnSpeechServerClick(object sender, RoutedEventArgs e)
        => shell.Open(new NavTarget("personalize", "offline"));
}
