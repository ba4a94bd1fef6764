using Microsoft.Windows.AppNotifications;
using Microsoft.Windows.AppNotifications.Builder;

namespace Cortex.App.Shared;

/// A short notice in a Windows toast, and links opened in the default browser.
public static class AppToast
{
    public static void Show(string title, string? body)
    {
        var builder = new AppNotificationBuilder().AddText(title);
        if (!string.IsNullOrEmpty(body)) builder.AddText(body);
        AppNotificationManager.Default.Show(builder.BuildNotification());
    }

    public static void Open(string url) => _ = global::Windows.System.Launcher.LaunchUriAsync(new Uri(url));
}
