using System.ComponentModel;
using System.Diagnostics;

namespace Cortex.Windows.Shell;

/// <summary>Opens an address with whatever Windows has for it: the default browser for a web page, Settings for ms-settings:.</summary>
public static class BrowserLauncher
{
    /// <summary>Opens <paramref name="address"/>; false when Windows could not.</summary>
    public static bool Open(Uri address) => Start(new ProcessStartInfo(address.AbsoluteUri) { UseShellExecute = true });

    /// <summary>
    /// Opens a web page in a window of its own, with no tabs or address bar (Edge's app mode);
    /// falls back to <see cref="Open"/> when Edge isn't there.
    /// </summary>
    public static bool OpenAsApp(Uri address)
    {
        var edge = new[] { Environment.SpecialFolder.ProgramFilesX86, Environment.SpecialFolder.ProgramFiles }
            .Select(folder => Path.Combine(Environment.GetFolderPath(folder), "Microsoft", "Edge", "Application", "msedge.exe"))
            .FirstOrDefault(File.Exists);
        if (edge is null || address.Scheme is not ("http" or "https"))
            return Open(address);
        var start = new ProcessStartInfo(edge) { UseShellExecute = false };
        start.ArgumentList.Add("--app=" + address.AbsoluteUri);
        return Start(start) || Open(address);
    }

    private static bool Start(ProcessStartInfo start)
    {
        try
        {
            Process.Start(start)?.Dispose();
            return true;
        }
        catch (Exception e) when (e is Win32Exception or InvalidOperationException or FileNotFoundException)
        {
            return false;
        }
    }
}
