using Microsoft.Win32;
using Windows.Devices.Enumeration;

namespace Cortex.Windows.PhotoBooth;

/// <summary>What can be known about the booth's camera before opening it: whether access is allowed and whether one is connected.</summary>
public static class PhotoBoothCamera
{
    private const string ConsentStore = @"Software\Microsoft\Windows\CurrentVersion\CapabilityAccessManager\ConsentStore\webcam";

    /// <summary>The camera switch for desktop apps, read from the consent store (the whole-camera switch first).</summary>
    public static CameraAccess Access()
    {
        try
        {
            using var webcam = Registry.CurrentUser.OpenSubKey(ConsentStore);
            using var desktop = webcam?.OpenSubKey("NonPackaged");
            return AccessFrom(webcam?.GetValue("Value") as string, desktop?.GetValue("Value") as string);
        }
        catch (Exception error) when (error is System.Security.SecurityException or UnauthorizedAccessException or IOException)
        {
            return CameraAccess.Unknown;
        }
    }

    /// <summary>The rule: either switch set to "Deny" refuses; "Allow" on the desktop-app switch (or the whole one when that is unset) allows.</summary>
    public static CameraAccess AccessFrom(string? whole, string? desktopApps)
    {
        if (string.Equals(whole, "Deny", StringComparison.OrdinalIgnoreCase)
            || string.Equals(desktopApps, "Deny", StringComparison.OrdinalIgnoreCase))
            return CameraAccess.Refused;
        return string.Equals(desktopApps ?? whole, "Allow", StringComparison.OrdinalIgnoreCase)
            ? CameraAccess.Allowed
            : CameraAccess.Unknown;
    }

    /// <summary>Whether Windows lists any video capture device; null when it could not be asked.</summary>
    public static async Task<bool?> PresentAsync()
    {
        try
        {
            var cameras = await DeviceInformation.FindAllAsync(DeviceClass.VideoCapture);
            return cameras.Count > 0;
        }
        catch (Exception error) when (error is not OutOfMemoryException)
        {
            return null;
        }
    }
}
