using System.Runtime.InteropServices;
using System.Text;
using static Cortex.Windows.Native.User32;

namespace Cortex.Windows.Hands;

/// <summary>
/// Windows' top-level windows as they are stacked on screen: which one is in front and which are
/// drawn (visible, not minimised, not cloaked), top first, with their frames in screen pixels.
/// </summary>
public static class WindowStack
{
    /// <summary>Where a window sits on screen, in physical pixels.</summary>
    public readonly record struct Frame(int X, int Y, int Width, int Height);

    /// <summary>The window in front, its process, and whether it is the shell (desktop or taskbar).</summary>
    public readonly record struct Front(long Hwnd, int Pid, bool Shell);

    /// <summary>One drawn window.</summary>
    public readonly record struct Entry(long Hwnd, int Pid, Frame Frame, bool Topmost, bool Shell);

    /// <summary>The window classes that are the shell rather than an app.</summary>
    public static readonly IReadOnlySet<string> ShellClasses = new HashSet<string>(StringComparer.Ordinal)
    {
        "Progman", "WorkerW", "Shell_TrayWnd", "Shell_SecondaryTrayWnd",
    };

    public static Front Foreground()
    {
        var window = GetForegroundWindow();
        if (window == 0)
            return new Front(0, 0, false);
        GetWindowThreadProcessId(window, out var pid);
        return new Front(window, (int)pid, IsShell(window));
    }

    /// <summary>
    /// The drawn windows top first: the first <paramref name="max"/> of them, and every drawn
    /// window of process <paramref name="pid"/> wherever it is in the stack.
    /// </summary>
    public static IReadOnlyList<Entry> Drawn(int pid, int max)
    {
        var drawn = new List<Entry>();
        var others = 0;
        EnumWindows((window, _) =>
        {
            if (!IsWindowVisible(window) || IsIconic(window) || Cloaked(window) || !GetWindowRect(window, out var rect))
                return true;
            GetWindowThreadProcessId(window, out var owner);
            var mine = (int)owner == pid;
            if (!mine && others >= max)
                return true;
            if (!mine)
                others++;
            var topmost = (GetWindowLongPtr(window, ExStyle) & TopmostStyle) != 0;
            drawn.Add(new Entry(window, (int)owner, new Frame(rect.Left, rect.Top, rect.Right - rect.Left, rect.Bottom - rect.Top),
                topmost, IsShell(window)));
            return true;
        }, 0);
        return drawn;
    }

    /// <summary>Whether a window class names the shell.</summary>
    public static bool IsShellClass(string windowClass) => ShellClasses.Contains(windowClass);

    private static bool IsShell(nint window)
    {
        var name = new StringBuilder(64);
        return GetClassName(window, name, name.Capacity) > 0 && IsShellClass(name.ToString());
    }

    private static bool Cloaked(nint window)
        => DwmGetWindowAttribute(window, DwmCloaked, out var cloaked, sizeof(int)) == 0 && cloaked != 0;

    private const int ExStyle = -20;
    private const long TopmostStyle = 0x00000008;
    private const int DwmCloaked = 14;

    private delegate bool EnumWindowsProc(nint window, nint parameter);




    [DllImport("user32.dll")]
    private static extern bool EnumWindows(EnumWindowsProc proc, nint parameter);




    [DllImport("user32.dll", EntryPoint = "GetWindowLongPtrW")]
    private static extern long GetWindowLongPtr(nint window, int index);

    [DllImport("user32.dll", CharSet = CharSet.Unicode)]
    private static extern int GetClassName(nint window, StringBuilder name, int max);

    [DllImport("dwmapi.dll")]
    private static extern int DwmGetWindowAttribute(nint window, int attribute, out int value, int size);
}
