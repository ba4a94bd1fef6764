namespace Cortex.Core.Notifications;

/// <summary>
/// The app identity (AppUserModelID) toasts are sent as: an installer's own, or, for a copy the
/// installer did not put there, Cortex's shared one, which needs Cortex's own Start menu shortcut.
/// </summary>
public sealed record ToastIdentity(string AppUserModelId, bool WritesStartMenuShortcut)
{
    /// <summary>Cortex's own identity, for a copy with no installation.</summary>
    public static readonly ToastIdentity Standalone = new("Cortex.Desktop", true);

    /// <summary>The installation's identity when it is installed and names one; otherwise <see cref="Standalone"/>.</summary>
    public static ToastIdentity Resolve(bool installed, string? appUserModelId) =>
        installed && !string.IsNullOrWhiteSpace(appUserModelId) ? new ToastIdentity(appUserModelId, false) : Standalone;
}
