using System.Runtime.InteropServices;
using Cortex.Windows.Native;

namespace Cortex.App.Island;

/// <summary>The island's window placement over Win32: where it stands, above everything, and where the
/// cursor is in a display's DIPs.</summary>
public static class IslandNative
{
    static readonly nint Topmost = -1;
    const uint NoSize = 0x0001;
    const uint NoMove = 0x0002;
    const uint NoActivate = 0x0010;
    const uint NoOwnerZOrder = 0x0200;

    /// <summary>Puts the window at <paramref name="dips"/> (a display's DIPs times its scale), above every
    /// other window, without activating it.</summary>
    public static void Place(nint hwnd, IslandRect dips, double scale) =>
        SetWindowPos(hwnd, Topmost,
            (int)Math.Round(dips.X * scale), (int)Math.Round(dips.Y * scale),
            (int)Math.Round(dips.Width * scale), (int)Math.Round(dips.Height * scale),
            NoActivate | NoOwnerZOrder);

    /// <summary>Raises the window to the top of the topmost band, where it stands.</summary>
    public static void RaiseTopmost(nint hwnd) =>
        SetWindowPos(hwnd, Topmost, 0, 0, 0, 0, NoMove | NoSize | NoActivate | NoOwnerZOrder);

    /// <summary>The cursor in DIPs of a display of <paramref name="scale"/>.</summary>
    public static IslandPoint CursorDips(double scale)
    {
        GetCursorPos(out var at);
        return new IslandPoint(at.X / scale, at.Y / scale);
    }

    [StructLayout(LayoutKind.Sequential)]
    internal struct Point
    {
        public int X, Y;
    }

    [DllImport("user32.dll")]
    internal static extern bool SetWindowPos(nint hwnd, nint after, int x, int y, int width, int height, uint flags);

    [DllImport("user32.dll")]
    internal static extern bool GetCursorPos(out Point point);

    [DllImport("user32.dll")]
    internal static extern nint WindowFromPoint(Point point);

    [DllImport("user32.dll")]
    internal static extern nint GetAncestor(nint hwnd, uint flags);

    internal const uint RootOwner = 3;

    /// <summary>The top-level window that owns <paramref name="hwnd"/> (itself when it has no owner).</summary>
    internal static nint RootOf(nint hwnd) => hwnd == 0 ? 0 : GetAncestor(hwnd, RootOwner) is not 0 and var root ? root : hwnd;

    /// <summary>The top-level window under the cursor.</summary>
    internal static nint UnderCursor()
    {
        GetCursorPos(out var at);
        return RootOf(WindowFromPoint(at));
    }
}

/// <summary>Who has the foreground, and handing it to a window.</summary>
public static class TopNative
{
    const int Restore_ = 9;

    /// <summary>The window in front (0 for none).</summary>
    public static nint Foreground() => User32.GetForegroundWindow();

    /// <summary>Whether the window in front is <paramref name="hwnd"/> or one it owns (its menus and popups).</summary>
    public static bool OwnsForeground(nint hwnd) => hwnd != 0 && IslandNative.RootOf(User32.GetForegroundWindow()) == hwnd;

    /// <summary>Whether the window under the cursor is <paramref name="hwnd"/> or one it owns.</summary>
    public static bool OwnsWindowUnderCursor(nint hwnd) => hwnd != 0 && IslandNative.UnderCursor() == hwnd;

    /// <summary>Brings <paramref name="hwnd"/> to the front with the keyboard, restoring it first when minimized.</summary>
    public static void Restore(nint hwnd)
    {
        if (hwnd == 0)
            return;
        if (User32.IsIconic(hwnd))
            User32.ShowWindow(hwnd, Restore_);
        User32.SetForegroundWindow(hwnd);
    }
}

/// <summary>The mouse as a menu sees it: a button held, and whether the cursor is over this app's windows.</summary>
public static class MenuNative
{
    const int LeftButton = 0x01;
    const int RightButton = 0x02;
    const int MiddleButton = 0x04;

    /// <summary>Whether a mouse button is down right now.</summary>
    public static bool ButtonDown() =>
        (GetAsyncKeyState(LeftButton) & 0x8000) != 0 ||
        (GetAsyncKeyState(RightButton) & 0x8000) != 0 ||
        (GetAsyncKeyState(MiddleButton) & 0x8000) != 0;

    /// <summary>Whether the window under the cursor is one of this process's (the menu's own popups among them).</summary>
    public static bool OwnsWindowUnderCursor()
    {
        IslandNative.GetCursorPos(out var at);
        nint under = IslandNative.WindowFromPoint(at);
        if (under == 0)
            return false;
        User32.GetWindowThreadProcessId(under, out uint process);
        return process == (uint)Environment.ProcessId;
    }

    [DllImport("user32.dll")]
    static extern short GetAsyncKeyState(int key);
}

/// <summary>What is in front of the island: the foreground window's rectangle, a window covering the
/// island, and whether an exclusive full-screen app runs.</summary>
public static class IslandFront
{
    const uint Previous = 3;
    const int RunningD3dFullScreen = 3;

    /// <summary>The foreground window's rectangle in physical pixels; null for none, or the desktop and taskbar.</summary>
    public static IslandRect? Foreground()
    {
        nint front = User32.GetForegroundWindow();
        if (front == 0 || front == GetShellWindow() || !User32.GetWindowRect(front, out var rect))
            return null;
        return new IslandRect(rect.Left, rect.Top, rect.Right - rect.Left, rect.Bottom - rect.Top);
    }

    /// <summary>The first visible window above <paramref name="hwnd"/> in the z-order that covers any of it
    /// on the display (<paramref name="physical"/>); 0 when none does. This process's own windows do not count.</summary>
    public static nint CoveredBy(nint hwnd, IslandRect physical)
    {
        if (hwnd == 0 || !User32.GetWindowRect(hwnd, out var own))
            return 0;
        IslandRect mine = new(own.Left, own.Top, own.Right - own.Left, own.Bottom - own.Top);
        for (nint above = GetWindow(hwnd, Previous); above != 0; above = GetWindow(above, Previous))
        {
            if (!User32.IsWindowVisible(above) || User32.IsIconic(above) || !User32.GetWindowRect(above, out var rect))
                continue;
            User32.GetWindowThreadProcessId(above, out uint process);
            if (process == (uint)Environment.ProcessId)
                continue;
            IslandRect theirs = new(rect.Left, rect.Top, rect.Right - rect.Left, rect.Bottom - rect.Top);
            if (DockedOrbRects.Intersects(theirs, mine) && DockedOrbRects.Intersects(theirs, physical))
                return above;
        }
        return 0;
    }

    /// <summary>Whether a Direct3D app holds the screen exclusively, where nothing should be raised above it.</summary>
    public static bool ExclusiveFullScreen() =>
        SHQueryUserNotificationState(out int state) == 0 && state == RunningD3dFullScreen;

    [DllImport("user32.dll")]
    static extern nint GetWindow(nint hwnd, uint command);

    [DllImport("user32.dll")]
    static extern nint GetShellWindow();

    [DllImport("shell32.dll")]
    static extern int SHQueryUserNotificationState(out int state);
}
