/*
 * Carries out the speech server's machine work through Win32, SetupAPI, the configuration manager
 * and the registry. It runs the launcher script through CmdLauncher, makes and removes symbolic
 * links, makes hard links and strips the download mark from files. Survey combines three
 * independent reads: the processor name from the registry, the present NPUs, and the Ryzen AI
 * folder under Program Files. Each NPU is enumerated from its device setup class, then checked for
 * a started status with no problem code, and its driver version is read from the driver's class
 * key. RunsFrom scans every running process and disposes each one it looks at.
 */
using System.ComponentModel;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Text;
using Cortex.Core.Desktop.Offline.LocalSpeech;
using Microsoft.Win32;

namespace Cortex.Windows.Offline;

/// <summary>The speech server's view of this PC over Win32: runs its launcher script, links and
/// unblocks files, reads the processor, the NPUs and AMD's Ryzen AI Software.</summary>
public sealed class WindowsSpeechServerMachine : ISpeechServerMachine
{
    /// <summary>The device setup class Windows files NPUs under ("Neural processors").</summary>
    private static readonly Guid ComputeAccelerators = new("f01a9d53-3ff6-48d2-9f97-c8a7004be10c");

    /// <summary>
    /// The single command becomes the whole argument list; the task's result is the launcher's exit
    /// code.
    /// </summary>
    public Task<int> RunAsync(string script, string command, Action<string> line, CancellationToken ct) =>
        CmdLauncher.RunAsync(script, [command], line, ct);

    public void Link(string link, string target)
    {
        // The link kind is chosen by what the target is at call time: an existing folder gets a
        // directory link, anything else (a file, or a target not yet present) gets a file link.
        if (Directory.Exists(target))
        {
            Directory.CreateSymbolicLink(link, target);
        }
        else
        {
            File.CreateSymbolicLink(link, target);
        }
    }

    /// <summary>
    /// Either view reporting a link target counts as a link; a plain file or folder gives null for
    /// both.
    /// </summary>
    public bool IsLink(string path) =>
        new FileInfo(path).LinkTarget is not null || new DirectoryInfo(path).LinkTarget is not null;

    public void Unlink(string path)
    {
        // Only the link goes; what it points at stays.
        if (Directory.Exists(path))
        {
            // Deleting without recursion removes only the directory link entry and leaves the
            // folder it points at untouched.
            Directory.Delete(path, recursive: false);
        }
        else
        {
            File.Delete(path);
        }
    }

    /// <summary>Deletes the file's Zone.Identifier stream, the mark a download leaves on it.</summary>
    public void Unblock(string file)
    {
        // A file never downloaded has no such stream: that is not a failure.
        DeleteFileW(file + ":Zone.Identifier");
    }

    /// <summary>Makes <paramref name="link"/> a hard link to <paramref name="target"/>; throws where the
    /// drive can't (another volume, FAT).</summary>
    public static void HardLink(string link, string target)
    {
        // CreateHardLinkW takes the new name first and the existing file second; no security
        // attributes are passed.
        if (!CreateHardLinkW(link, target, IntPtr.Zero))
        {
            // The error code can be read here because the import sets SetLastError.
            throw new Win32Exception(Marshal.GetLastWin32Error(), $"could not hard link {link}");
        }
    }

    /// <summary>The processor, the NPUs and whether Ryzen AI Software is installed: the given version, or
    /// any version when none is given.</summary>
    public SpeechServerMachineFacts Survey(string ryzenAiVersion = "") =>
        new(Cpu(), Npus(), RyzenAiInstalled(ryzenAiVersion));

    public bool RunsFrom(string home)
    {
        foreach (var process in Process.GetProcesses())
        {
            using (process)
            {
                // Stops at the first match; the using block disposes every process handle, matched
                // or not.
                if (CmdLauncher.RunsUnder(process, home))
                {
                    return true;
                }
            }
        }
        return false;
    }

    private static string Cpu()
    {
        // Only processor 0 is read; a missing key or value yields an empty string after the null
        // checks.
        using var key = Registry.LocalMachine.OpenSubKey(@"HARDWARE\DESCRIPTION\System\CentralProcessor\0");
        return (key?.GetValue("ProcessorNameString") as string)?.Trim() ?? "";
    }

    private static bool RyzenAiInstalled(string version)
    {
        // Uses the Program Files folder Windows gives this process; if the RyzenAI folder is
        // absent the answer is false for any version.
        string root = Path.Combine(
            Environment.GetFolderPath(Environment.SpecialFolder.ProgramFiles), "RyzenAI");
        if (!Directory.Exists(root))
        {
            return false;
        }
        // With no version, any subfolder counts as installed; with version v, only a folder named
        // v directly under RyzenAI counts.
        return string.IsNullOrWhiteSpace(version)
            ? Directory.EnumerateDirectories(root).Any()
            : Directory.Exists(Path.Combine(root, version));
    }

    private static IReadOnlyList<NpuDevice> Npus()
    {
        var found = new List<NpuDevice>();
        var guid = ComputeAccelerators;
        // Only devices present now are listed; an invalid handle (-1) means no list was made, so
        // the empty list is returned.
        IntPtr set = SetupDiGetClassDevsW(ref guid, null, IntPtr.Zero, DigcfPresent);
        if (set == new IntPtr(-1))
        {
            return found;
        }
        try
        {
            // cbSize must hold the struct's size before enumeration; the loop ends when the call
            // reports no device at the current index.
            var device = new SpDevinfoData { cbSize = (uint)Marshal.SizeOf<SpDevinfoData>() };
            for (uint index = 0; SetupDiEnumDeviceInfo(set, index, ref device); index++)
            {
                string id = InstanceId(set, ref device);
                string manufacturer = Property(set, ref device, SpdrpMfg) ?? "";
                // The friendly name falls back to the device description, then to an empty string,
                // because Property turns empty values into null.
                string name = Property(set, ref device, SpdrpFriendlyName)
                    ?? Property(set, ref device, SpdrpDeviceDesc) ?? "";
                string? driverKey = Property(set, ref device, SpdrpDriver);
                found.Add(new NpuDevice(id, manufacturer, name, Working(device.DevInst), DriverVersion(driverKey)));
            }
        }
        finally
        {
            // The device list is freed even when a read inside the loop throws.
            SetupDiDestroyDeviceInfoList(set);
        }
        return found;
    }

    private static string InstanceId(IntPtr set, ref SpDevinfoData device)
    {
        var text = new StringBuilder(512);
        // A failed call, including an id longer than the 512-character buffer, gives an empty
        // string.
        return SetupDiGetDeviceInstanceIdW(set, ref device, text, text.Capacity, out _) ? text.ToString() : "";
    }

    private static string? Property(IntPtr set, ref SpDevinfoData device, uint property)
    {
        // 1024 bytes hold 512 UTF-16 characters; a longer value makes the call fail, which returns
        // null.
        var buffer = new byte[1024];
        if (!SetupDiGetDeviceRegistryPropertyW(set, ref device, property, out _, buffer, (uint)buffer.Length, out uint size))
        {
            return null;
        }
        // size counts bytes written, including the terminating NUL characters, which TrimEnd
        // removes.
        string text = Encoding.Unicode.GetString(buffer, 0, (int)size).TrimEnd('\0');
        return text.Length == 0 ? null : text;
    }

    /// <summary>Started and reporting no problem code.</summary>
    private static bool Working(uint devInst) =>
        CM_Get_DevNode_Status(out uint status, out uint problem, devInst, 0) == 0
        && (status & DnStarted) != 0
        && problem == 0;

    private static string? DriverVersion(string? driverKey)
    {
        if (driverKey is null)
        {
            return null;
        }
        // The driver property names a subkey under the Control\Class key, where DriverVersion is
        // read; a missing key or value gives null.
        using var key = Registry.LocalMachine.OpenSubKey(@"SYSTEM\CurrentControlSet\Control\Class\" + driverKey);
        return key?.GetValue("DriverVersion") as string;
    }

    private const uint DigcfPresent = 0x2;
    private const uint SpdrpDeviceDesc = 0x0;
    private const uint SpdrpDriver = 0x9;
    private const uint SpdrpMfg = 0xB;
    private const uint SpdrpFriendlyName = 0xC;
    private const uint DnStarted = 0x8;

    /// <summary>
    /// Sequential layout mirrors SP_DEVINFO_DATA; the pointer-sized Reserved field makes its size
    /// differ by bitness, so cbSize comes from Marshal.SizeOf.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    private struct SpDevinfoData
    {
        public uint cbSize;
        public Guid ClassGuid;
        public uint DevInst;
        public IntPtr Reserved;
    }

    [DllImport("kernel32.dll", SetLastError = true, CharSet = CharSet.Unicode)]
    private static extern bool CreateHardLinkW(string fileName, string existingFileName, IntPtr securityAttributes);

    [DllImport("kernel32.dll", SetLastError = true, CharSet = CharSet.Unicode)]
    private static extern bool DeleteFileW(string fileName);

    [DllImport("setupapi.dll", SetLastError = true, CharSet = CharSet.Unicode)]
    private static extern IntPtr SetupDiGetClassDevsW(ref Guid classGuid, string? enumerator, IntPtr parent, uint flags);

    [DllImport("setupapi.dll", SetLastError = true)]
    private static extern bool SetupDiEnumDeviceInfo(IntPtr set, uint index, ref SpDevinfoData device);

    [DllImport("setupapi.dll", SetLastError = true, CharSet = CharSet.Unicode)]
    private static extern bool SetupDiGetDeviceInstanceIdW(
        IntPtr set, ref SpDevinfoData device, StringBuilder id, int size, out int required);

    [DllImport("setupapi.dll", SetLastError = true, CharSet = CharSet.Unicode)]
    private static extern bool SetupDiGetDeviceRegistryPropertyW(
        IntPtr set, ref SpDevinfoData device, uint property, out uint type, byte[] buffer, uint size, out uint required);

    [DllImport("setupapi.dll", SetLastError = true)]
    private static extern bool SetupDiDestroyDeviceInfoList(IntPtr set);

    /// <summary>
    /// A zero result means success; only then are the status and problem values used.
    /// </summary>
    [DllImport("cfgmgr32.dll")]
    private static extern int CM_Get_DevNode_Status(out uint status, out uint problem, uint devInst, uint flags);
}
