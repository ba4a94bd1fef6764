using System.Runtime.InteropServices;

namespace Cortex.Windows.Shell;

/// <summary>
/// Sees the messages sent to a window before it does (a window subclass). The handler gets the
/// message, wParam and lParam, and returns the answer for a message it took, or null to let the
/// window handle it as usual.
/// </summary>
public sealed class WindowMessages : IDisposable
{
    private static nuint nextId = 0xC0;

    private readonly nint window;
    private readonly nuint id;
    private readonly SubclassProc procedure;
    private bool removed;

    public WindowMessages(nint window, Func<uint, nint, nint, nint?> handler)
    {
        this.window = window;
        id = nextId++;
        procedure = (hwnd, message, wParam, lParam, _, _) =>
            handler(message, wParam, lParam) ?? DefSubclassProc(hwnd, message, wParam, lParam);
        SetWindowSubclass(window, procedure, id, 0);
    }

    /// <summary>Stops seeing the window's messages.</summary>
    public void Dispose()
    {
        if (removed) return;
        removed = true;
        RemoveWindowSubclass(window, procedure, id);
    }

    private delegate nint SubclassProc(nint hwnd, uint message, nint wParam, nint lParam, nuint id, nuint data);

    [DllImport("comctl32.dll")]
    private static extern bool SetWindowSubclass(nint hwnd, SubclassProc procedure, nuint id, nuint data);

    [DllImport("comctl32.dll")]
    private static extern bool RemoveWindowSubclass(nint hwnd, SubclassProc procedure, nuint id);

    [DllImport("comctl32.dll")]
    private static extern nint DefSubclassProc(nint hwnd, uint message, nint wParam, nint lParam);
}
