using System.Diagnostics;
using Cortex.Core.Desktop.Offline.PhotoBooth;

namespace Cortex.Windows.PhotoBooth;

/// <summary>This process's resource use and the disk space left, for the booth's health line and staff panel.</summary>
public static class PhotoBoothProcess
{
    /// <summary>This process's memory, threads and handles, and the PC's free memory.</summary>
    public static PhotoBoothProcessStats Stats()
    {
        using var self = Process.GetCurrentProcess();
        return new PhotoBoothProcessStats(
            self.PrivateMemorySize64 >> 20,
            self.WorkingSet64 >> 20,
            self.Threads.Count,
            self.HandleCount,
            PhotoBoothMemory.AvailableMb());
    }

    /// <summary>Bytes free on the drive that holds <paramref name="folder"/>; null when it can't be read.</summary>
    public static long? FreeBytes(string folder)
    {
        try
        {
            var root = Path.GetPathRoot(Path.GetFullPath(folder));
            return string.IsNullOrEmpty(root) ? null : new DriveInfo(root).AvailableFreeSpace;
        }
        catch (Exception error) when (error is IOException or UnauthorizedAccessException or ArgumentException)
        {
            return null;
        }
    }
}
