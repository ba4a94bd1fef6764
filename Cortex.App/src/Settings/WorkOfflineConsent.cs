using System;

namespace Cortex.App.Settings;

/// <summary>
/// Turning working offline on also turns desktop control on when it is off.
/// Turning working offline back off leaves desktop control as it is.
/// </summary>
public static class WorkOfflineConsent
{
    public static void Switching(IDesktopControlSettings settings, bool workOffline, Action<string> log)
    {
        // Only switching on matters. Switching off, or control already on, changes nothing and
        // logs nothing.
        if (!workOffline || settings.DesktopControlEnabled) return;

        settings.DesktopControlEnabled = true;
        log("[offline] desktop_control on why=work_offline");
    }
}
