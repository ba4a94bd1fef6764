using System.Diagnostics;
using System.Runtime.InteropServices;
using Cortex.Core.Desktop.Offline.LocalSpeech;
using Cortex.Core.Desktop.Offline.PhotoBooth;

namespace Cortex.Windows.PhotoBooth;

/// <summary>
/// The PC's memory as the photo booth weighs it: what is free, what the machine has, and which
/// processes hold the most. Every reading is null or empty when Windows would not give it.
/// </summary>
public static class PhotoBoothMemory
{
    /// <summary>One process's hold on memory, in MB.</summary>
    public sealed record Held(string Name, long PrivateMb, long WorkingSetMb);

    /// <summary>Physical memory free now.</summary>
    public static long? AvailableMb() => Status() is { } status ? (long)(status.AvailablePhysical >> 20) : null;

    /// <summary>Physical memory the PC has.</summary>
    public static long? TotalMb() => Status() is { } status ? (long)(status.TotalPhysical >> 20) : null;

    /// <summary>The private memory of one process; null once it has gone.</summary>
    public static long? PrivateMb(int pid)
    {
        try
        {
            using var process = Process.GetProcessById(pid);
            return process.HasExited ? null : process.PrivateMemorySize64 >> 20;
        }
        catch (Exception error) when (error is ArgumentException or InvalidOperationException)
        {
            return null;
        }
    }

    /// <summary>The processes whose executable lies under the folder.</summary>
    public static IReadOnlyList<Held> Under(string folder)
    {
        var root = Path.GetFullPath(folder).TrimEnd(Path.DirectorySeparatorChar) + Path.DirectorySeparatorChar;
        return Each(process =>
        {
            var path = process.MainModule?.FileName;
            return path is not null && path.StartsWith(root, StringComparison.OrdinalIgnoreCase);
        });
    }

    /// <summary>
    /// The local speech server's processes (those run from its home folder), with their private
    /// and resident memory; empty when none runs.
    /// </summary>
    public static IReadOnlyList<PhotoBoothImpeller> Impellers()
    {
        var home = Path.TrimEndingDirectorySeparator(Path.GetFullPath(SpeechServerHome.For(Environment.GetEnvironmentVariable)))
            + Path.DirectorySeparatorChar;
        var impellers = new List<PhotoBoothImpeller>();
        foreach (var process in Process.GetProcesses())
        {
            using (process)
            {
                try
                {
                    if (process.MainModule?.FileName is { } file && file.StartsWith(home, StringComparison.OrdinalIgnoreCase))
                        impellers.Add(new PhotoBoothImpeller(process.Id, process.ProcessName,
                            process.PrivateMemorySize64 >> 20, process.WorkingSet64 >> 20));
                }
                catch (Exception error) when (error is InvalidOperationException or System.ComponentModel.Win32Exception)
                {
                    // Gone, or not ours to read.
                }
            }
        }
        return impellers;
    }

    /// <summary>The <paramref name="count"/> processes holding the most private memory, largest first.</summary>
    public static IReadOnlyList<Held> Largest(int count)
        => Each(_ => true).OrderByDescending(held => held.PrivateMb).Take(count).ToList();

    /// <summary>The app (not Windows itself, not Cortex) holding the most private memory, and how much.</summary>
    public static (string Name, long PrivateMb)? BiggestApp()
        => Each(_ => true)
            .Where(held => Kind(held.Name) is not ("system" or "cortex"))
            .OrderByDescending(held => held.PrivateMb)
            .Select(held => ((string, long)?)(held.Name, held.PrivateMb))
            .FirstOrDefault();

    /// <summary>What sort of process a name is, for the booth's memory log.</summary>
    public static string Kind(string name) => name.ToLowerInvariant() switch
    {
        "cortex" => "cortex",
        "llama-server" or "llama-server-vulkan" => "model",
        "chrome" or "msedge" or "firefox" or "brave" or "opera" or "msedgewebview2" => "browser",
        "ms-teams" or "teams" or "zoom" or "slack" or "discord" => "meeting",
        "system" or "registry" or "memory compression" or "svchost" or "dwm" or "csrss" or "lsass"
            or "explorer" or "searchhost" or "msmpeng" => "system",
        _ => "app",
    };

    private static List<Held> Each(Func<Process, bool> keep)
    {
        var held = new List<Held>();
        foreach (var process in Process.GetProcesses())
        {
            using (process)
            {
                try
                {
                    if (keep(process))
                        held.Add(new Held(process.ProcessName, process.PrivateMemorySize64 >> 20, process.WorkingSet64 >> 20));
                }
                catch (Exception error) when (error is InvalidOperationException or System.ComponentModel.Win32Exception)
                {
                    // Gone, or not ours to read.
                }
            }
        }
        return held;
    }

    private static MemoryStatusEx? Status()
    {
        var status = new MemoryStatusEx { Length = (uint)Marshal.SizeOf<MemoryStatusEx>() };
        return GlobalMemoryStatusEx(ref status) ? status : null;
    }

    [StructLayout(LayoutKind.Sequential)]
    private struct MemoryStatusEx
    {
        public uint Length;
        public uint MemoryLoad;
        public ulong TotalPhysical;
        public ulong AvailablePhysical;
        public ulong TotalPageFile;
        public ulong AvailablePageFile;
        public ulong TotalVirtual;
        public ulong AvailableVirtual;
        public ulong AvailableExtendedVirtual;
    }

    [DllImport("kernel32.dll", SetLastError = true)]
    private static extern bool GlobalMemoryStatusEx(ref MemoryStatusEx status);
}
