using System.Runtime.InteropServices;
using Velopack.Locators;

namespace Cortex.Windows.Shell;

/// <summary>
/// The "Cortex checks" Start menu shortcut, which runs Cortex's self-check (--self-check). The
/// installer writes it on install and update and removes it on uninstall; an installed copy puts
/// it back at start when it has gone.
/// </summary>
public static class ChecksShortcut
{
    /// <summary>The argument the shortcut runs Cortex with.</summary>
    public const string Argument = "--self-check";

    /// <summary>Where the shortcut lives.</summary>
    public static string Path => System.IO.Path.Combine(ShellLink.StartMenuPrograms, "Cortex checks.lnk");

    /// <summary>Writes the shortcut to this executable; false when it couldn't.</summary>
    public static bool Write()
    {
        if (Environment.ProcessPath is not { } executable) return false;
        try
        {
            ShellLink.Write(Path, executable, Argument, "Check that Cortex can hear, speak and reach its service");
            return true;
        }
        catch (Exception e) when (e is COMException or IOException or UnauthorizedAccessException)
        {
            return false;
        }
    }

    /// <summary>Removes the shortcut, if it is there.</summary>
    public static void Delete()
    {
        try
        {
            File.Delete(Path);
        }
        catch (Exception e) when (e is IOException or UnauthorizedAccessException)
        {
        }
    }

    /// <summary>For a copy the installer put there, writes the shortcut when it is missing or points elsewhere.</summary>
    public static void EnsureForInstalledApp()
    {
        if (!VelopackLocator.IsCurrentSet || VelopackLocator.Current.CurrentlyInstalledVersion is null) return;
        try
        {
            if (!string.Equals(ShellLink.Target(Path), Environment.ProcessPath, StringComparison.OrdinalIgnoreCase))
                Write();
        }
        catch (Exception e) when (e is COMException or IOException or UnauthorizedAccessException)
        {
        }
    }
}
