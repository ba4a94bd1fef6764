/*
 * Enumerates the attached monitors through user32. Read turns each monitor handle into an
 * IslandDisplay that holds the device name, the full and work rectangles and the scale, plus a
 * primary flag. Rectangles are converted from physical pixels to DIPs using each monitor's
 * effective DPI. Both All and UnderCursor go through Read, and a monitor whose info cannot be read
 * is skipped or passed over.
 */
using System.Runtime.InteropServices;

namespace Cortex.App.Island;

/// <summary>The displays attached to this PC, read from Windows: each with its whole area and the part the
/// taskbar leaves, in DIPs, and its scale; and the one under the mouse.</summary>
public static class IslandScreens
{
    /// <summary>
    /// The nearest-monitor flag makes MonitorFromPoint return a monitor even when the point lies
    /// off every screen.
    /// </summary>
    const uint MonitorDefaultToNearest = 2;
    const uint MonitorInfoPrimary = 1;
    const int EffectiveDpi = 0;

    /// <summary>Every display, in the order Windows lists them.</summary>
    public static IReadOnlyList<IslandDisplay> All()
    {
        var displays = new List<IslandDisplay>();
        // The callback returns true so that enumeration goes on past each monitor.
        EnumDisplayMonitors(0, 0, (monitor, _, _, _) =>
        {
            if (Read(monitor) is { } display) displays.Add(display);
            return true;
        }, 0);
        return displays;
    }

    /// <summary>The display under the mouse, or the nearest one to it.</summary>
    public static IslandDisplay UnderCursor()
    {
        // The result of GetCursorPos is not checked. On failure the point stays at its default of
        // (0, 0).
        GetCursorPos(out var at);
        // If Read fails, the first listed display is used. The method throws only when none can be
        // read at all.
        return Read(MonitorFromPoint(at, MonitorDefaultToNearest))
               ?? All().FirstOrDefault()
               ?? throw new InvalidOperationException("no display is attached");
    }

    static IslandDisplay? Read(nint monitor)
    {
        var info = new MonitorInfoEx { Size = Marshal.SizeOf<MonitorInfoEx>() };
        if (!GetMonitorInfo(monitor, ref info)) return null;
        // Only the horizontal DPI is used. For example, 144 DPI gives a scale of 1.5. A failed
        // call or a DPI of 0 falls back to 1.0.
        var scale = GetDpiForMonitor(monitor, EffectiveDpi, out var dpi, out _) == 0 && dpi > 0 ? dpi / 96.0 : 1.0;
        return new IslandDisplay(info.Device, Dips(info.Monitor, scale), Dips(info.Work, scale), scale,
            (info.Flags & MonitorInfoPrimary) != 0);
    }

    /// <summary>
    /// Every edge and size is divided by the scale. For example, a 2880-pixel-wide monitor at 1.5
    /// becomes 1920 DIPs.
    /// </summary>
    static IslandRect Dips(Rect physical, double scale) => new(
        physical.Left / scale, physical.Top / scale,
        (physical.Right - physical.Left) / scale, (physical.Bottom - physical.Top) / scale);

    delegate bool MonitorEnumProc(nint monitor, nint dc, nint rect, nint data);

    [StructLayout(LayoutKind.Sequential)]
    struct Rect
    {
        public int Left, Top, Right, Bottom;
    }

    [StructLayout(LayoutKind.Sequential)]
    struct Point
    {
        public int X, Y;
    }

    /// <summary>
    /// This must match the wide-character monitor-info struct, including its fixed 32-character
    /// device name, because Size tells Windows which variant to fill.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    struct MonitorInfoEx
    {
        public int Size;
        public Rect Monitor;
        public Rect Work;
        public uint Flags;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
        public string Device;
    }

    [DllImport("user32.dll")] static extern bool EnumDisplayMonitors(nint dc, nint clip, MonitorEnumProc callback, nint data);
    [DllImport("user32.dll", CharSet = CharSet.Unicode, EntryPoint = "GetMonitorInfoW")] static extern bool GetMonitorInfo(nint monitor, ref MonitorInfoEx info);
    [DllImport("user32.dll")] static extern nint MonitorFromPoint(Point point, uint flags);
    [DllImport("user32.dll")] static extern bool GetCursorPos(out Point point);
    [DllImport("shcore.dll")] static extern int GetDpiForMonitor(nint monitor, int type, out uint dpiX, out uint dpiY);
}
