namespace Cortex.App.Settings;

/// <summary>
/// The tray menu's own entry for working offline.
/// </summary>
public sealed record WorkOfflineMenuItem(string Title, bool IsVisible, bool IsChecked)
{
    /// <summary>
    /// Computed each time it is asked for.
    /// </summary>
    public static WorkOfflineMenuItem For(IDesktopControlSettings settings) =>
        new(Title: "Work offline", IsVisible: true, IsChecked: settings.WorkOffline);

    /// <summary>
    /// Turns working offline on or off, turning desktop control on first when
    /// working offline is being turned on and desktop control is off.
    /// </summary>
    public static void Toggle(IDesktopControlSettings settings)
    {
        // Computed from the current value, so two toggles bring it back.
        var next = !settings.WorkOffline;
        // Desktop control goes on before working offline does, so offline is never on while
        // control is still off.
        if (next && !settings.DesktopControlEnabled) settings.DesktopControlEnabled = true;
        settings.WorkOffline = next;
    }
}
