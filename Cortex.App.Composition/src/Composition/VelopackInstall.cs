using Cortex.Core.Notifications;
using Velopack.Locators;

namespace Cortex.App.Composition;

/// <summary>
/// The activation identity this process should send toasts as, worked out from the current
/// Velopack installation where there is one.
/// </summary>
public static class VelopackInstall
{
    /// <summary>
    /// Where an unpackaged desktop app's toast identity comes from.
    /// </summary>
    /// <remarks>
    /// With no current Velopack installation the toast goes out as Cortex's own shared
    /// identity; otherwise the identity is resolved from the installation's version and its
    /// <see cref="IVelopackLocator.AppUserModelId"/>.
    /// </remarks>
    /// <param name="log">Called with one line saying which identity is in use when a Velopack installation is current.</param>
    public static ToastIdentity ResolveToastIdentity(Action<string> log)
    {
        // With no current locator this returns before logging, so log is only called for a set
        // locator.
        if (!VelopackLocator.IsCurrentSet)
            return ToastIdentity.Standalone;

        var locator = VelopackLocator.Current;
        // A locator can be set while no version is installed. Resolve gets that as false, and the
        // log below reports it as not a Velopack install.
        var identity = ToastIdentity.Resolve(locator.CurrentlyInstalledVersion is not null, locator.AppUserModelId);
        log(identity.WritesStartMenuShortcut
            ? "[toasts] not a Velopack install; sending as " + identity.AppUserModelId
              + " with Cortex's own Start menu shortcut"
            : $"[toasts] Velopack install {locator.CurrentlyInstalledVersion}; sending as its "
              + identity.AppUserModelId);
        return identity;
    }
}
