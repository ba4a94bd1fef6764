using System.Runtime.InteropServices;
using Cortex.Core.Desktop.Rung0;

namespace Cortex.Windows.Native;

/// <summary>The user32 window calls that capture, hands, the tour and the shell all make.</summary>
public static class User32
{
    [StructLayout(LayoutKind.Sequential)]
    public struct Rect
    {
        public int Left;
        public int Top;
        public int Right;
        public int Bottom;

        public readonly AtomicRect ToAtomic() => new(Left, Top, Right - Left, Bottom - Top);
    }

    /// <summary>A monitor's whole area and its work area (MONITORINFO).</summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct MonitorInfo
    {
        public int Size;
        public Rect Monitor;
        public Rect Work;
        public uint Flags;
    }

    [DllImport("user32.dll")]
    public static extern bool IsZoomed(nint window);

    [DllImport("user32.dll")]
    public static extern nint MonitorFromWindow(nint window, uint flags);

    [DllImport("user32.dll")]
    public static extern bool GetMonitorInfo(nint monitor, ref MonitorInfo info);

    [DllImport("user32.dll")]
    public static extern bool SetWindowPos(nint window, nint after, int x, int y, int width, int height, uint flags);

    [DllImport("user32.dll")]
    public static extern bool PostMessage(nint window, uint message, nint wParam, nint lParam);

    [DllImport("user32.dll")]
    public static extern nint GetForegroundWindow();

    [DllImport("user32.dll")]
    public static extern uint GetWindowThreadProcessId(nint window, out uint processId);

    [DllImport("user32.dll")]
    public static extern bool GetWindowRect(nint window, out Rect rect);

    [DllImport("user32.dll")]
    public static extern bool IsIconic(nint window);

    [DllImport("user32.dll")]
    public static extern bool IsWindowVisible(nint window);

    [DllImport("user32.dll")]
    public static extern bool ShowWindow(nint window, int command);

    [DllImport("user32.dll")]
    public static extern bool SetForegroundWindow(nint window);

    /// <summary>An <see cref="Input"/> that is a key press (INPUT_KEYBOARD).</summary>
    public const uint KeyboardInput = 1;

    /// <summary>The key goes up (KEYEVENTF_KEYUP).</summary>
    public const uint KeyUp = 0x0002;

    [StructLayout(LayoutKind.Sequential)]
    public struct KeyInput
    {
        public ushort VirtualKey;
        public ushort ScanCode;
        public uint Flags;
        public uint Time;
        public nint ExtraInfo;
    }

    [StructLayout(LayoutKind.Explicit)]
    public struct Input
    {
        [FieldOffset(0)] public uint Type;
        [FieldOffset(8)] public KeyInput Key;
        [FieldOffset(8)] public MouseInput Mouse;
    }

    /// <summary>A mouse act (MOUSEINPUT), the union's largest member, so the struct has the size SendInput checks.</summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct MouseInput
    {
        public int X, Y;
        public uint Data, Flags, Time;
        public nint ExtraInfo;
    }

    /// <summary>An <see cref="Input"/> that is a mouse act (INPUT_MOUSE), and its left button's press and release.</summary>
    public const uint MouseInputType = 0;
    public const uint LeftDown = 0x0002;
    public const uint LeftUp = 0x0004;

    [DllImport("user32.dll", SetLastError = true)]
    public static extern bool SetCursorPos(int x, int y);

    [DllImport("user32.dll", SetLastError = true)]
    public static extern uint SendInput(uint count, Input[] inputs, int size);

    /// <summary>Sends <paramref name="inputs"/> as one run; false when Windows did not take them all
    /// (another desktop, or a window of higher integrity in front).</summary>
    public static bool Send(Input[] inputs) => SendInput((uint)inputs.Length, inputs, Marshal.SizeOf<Input>()) == inputs.Length;

    /// <summary>The process name (no extension) owning a window; empty when it can't be read.</summary>
    public static string AppOf(nint window)
    {
        if (window == 0)
            return "";
        GetWindowThreadProcessId(window, out var id);
        try
        {
            using var process = System.Diagnostics.Process.GetProcessById((int)id);
            return process.ProcessName;
        }
        catch (Exception error) when (error is ArgumentException or InvalidOperationException)
        {
            return "";
        }
    }
}
