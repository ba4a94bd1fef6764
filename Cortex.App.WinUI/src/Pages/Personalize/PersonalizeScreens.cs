using Cortex.App.ViewModels;
using Microsoft.UI.Xaml;

namespace Cortex.App.Pages.Personalize;

/// <summary>A Personalize screen that is a page of the shell's own, over the shell: "desktop-control" or "dictation".</summary>
public sealed record ShellScreen(string Key, ShellViewModel Shell);

/// <summary>The Personalize views' tie to their view models.</summary>
public static partial class PersonalizeScreens
{
    /// <summary>The view model follows its store while the view is on screen, and lets go when it leaves.</summary>
    public static void HoldWhileShown(FrameworkElement view, PersonalizeViewModel viewModel)
    {
        view.Loaded += (_, _) => viewModel.Start();
        view.Unloaded += (_, _) => viewModel.Dispose();
        if (view.IsLoaded) viewModel.Start();
    }

    /// <summary>The view of a Personalize screen's view model, or null for one that has no view here.</summary>
    public static FrameworkElement? For(object? screen, bool inTree) => screen switch
    {
        Modes.ModesViewModel modes => new Modes.ModesView(modes, inTree),
        Settings.OfflineSettingsViewModel offline => new Settings.OfflineSettingsView(offline, inTree),
        AboutYou.AboutYouViewModel about => new AboutYou.AboutYouView(about, inTree),
        AboutYou.RolesViewModel roles => new AboutYou.RolesView(roles),
        Notifications.SmsViewModel sms => new Notifications.SmsView(sms),
        Connectors.ConnectorsViewModel connectors => new Connectors.ConnectorsView(connectors),
        Privacy.PrivacyViewModel privacy => new Privacy.PrivacyView(privacy),
        Mcp.McpConnectionsViewModel mcp => new Mcp.McpConnectionsView(mcp),
        About.AboutViewModel panel => new About.AboutView(panel),
        ShellScreen { Key: "dictation" } dictation => new Shell.DictationSettingsPage(dictation.Shell, railInset: false),
        ShellScreen desktop => new Shell.DesktopControlPage(desktop.Shell, railInset: false, inTree: inTree),
        _ => null,
    };
}
