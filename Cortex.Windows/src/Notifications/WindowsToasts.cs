using System.Security;
using Cortex.Core.Notifications;
using Cortex.Windows.Shell;
using Microsoft.Win32;
using Windows.Data.Xml.Dom;
using Windows.UI.Notifications;

namespace Cortex.Windows.Notifications;

/// <summary>
/// Windows toasts for an unpackaged desktop app. <see cref="Register"/> gives the app's identity a
/// name and icon (and, for Cortex's own identity, the Start menu shortcut that carries it); after
/// that, each notification goes out as a toast whose click opens its cortex: link, which Windows
/// hands back to the app as an activation.
/// </summary>
public sealed class WindowsToasts(ToastIdentity identity, Func<NotificationLink, Uri> linkFor, Action<string> log) : INotificationPresenter
{
    /// <summary>The name Windows shows above the toasts.</summary>
    public const string DisplayName = "Cortex";

    private ToastNotifier? notifier;

    /// <summary>True once <see cref="Register"/> has succeeded.</summary>
    public bool IsRegistered => notifier is not null;

    /// <summary>Whether Windows lets the toasts through; <see cref="ToastAvailability.Unknown"/> before registering.</summary>
    public ToastAvailability Availability
    {
        get
        {
            if (notifier is null) return ToastAvailability.Unknown;
            try
            {
                return notifier.Setting == NotificationSetting.Enabled ? ToastAvailability.Allowed : ToastAvailability.Disabled;
            }
            catch (Exception e)
            {
                log($"[toasts] setting unknown: {e.GetType().Name}");
                return ToastAvailability.Unknown;
            }
        }
    }

    /// <summary>
    /// Registers the identity for <paramref name="executable"/> with the icon at
    /// <paramref name="icon"/> (null for none). A failure is logged and leaves toasts off.
    /// </summary>
    public void Register(string executable, string? icon)
    {
        try
        {
            using (var key = Registry.CurrentUser.CreateSubKey($@"Software\Classes\AppUserModelId\{identity.AppUserModelId}"))
            {
                key.SetValue("DisplayName", DisplayName);
                if (icon is not null) key.SetValue("IconUri", icon);
                else key.DeleteValue("IconUri", throwOnMissingValue: false);
            }
            if (identity.WritesStartMenuShortcut)
            {
                var shortcut = Path.Combine(ShellLink.StartMenuPrograms, DisplayName + ".lnk");
                if (!string.Equals(ShellLink.Target(shortcut), executable, StringComparison.OrdinalIgnoreCase))
                    ShellLink.Write(shortcut, executable, null, DisplayName, identity.AppUserModelId);
            }
            notifier = ToastNotificationManager.CreateToastNotifier(identity.AppUserModelId);
            log($"[toasts] registered as {identity.AppUserModelId}");
        }
        catch (Exception e) when (e is UnauthorizedAccessException or SecurityException or IOException
                                      or System.Runtime.InteropServices.COMException or ArgumentException)
        {
            notifier = null;
            log($"[toasts] not registered: {e.GetType().Name}: {e.Message}");
        }
    }

    /// <summary>Shows the toast; false when toasts are not registered, are off, or Windows refused it.</summary>
    public bool Show(DesktopNotification notification)
    {
        if (notifier is null || Availability != ToastAvailability.Allowed) return false;
        try
        {
            notifier.Show(new ToastNotification(Content(notification)));
            return true;
        }
        catch (Exception e)
        {
            log($"[toasts] show failed: {e.GetType().Name}");
            return false;
        }
    }

    private XmlDocument Content(DesktopNotification notification)
    {
        var xml = new XmlDocument();
        var launch = notification.Link is { } link
            ? $" activationType=\"protocol\" launch=\"{SecurityElement.Escape(linkFor(link).AbsoluteUri)}\""
            : "";
        xml.LoadXml($"<toast{launch}><visual><binding template=\"ToastGeneric\">"
                    + $"<text>{SecurityElement.Escape(notification.Title)}</text>"
                    + $"<text>{SecurityElement.Escape(notification.Body)}</text>"
                    + "</binding></visual></toast>");
        return xml;
    }
}
