/*
 * Declares the user32 calls, constants and structs the hands use: the foreground win-event hook
 * that ForegroundEvents installs, the GUI thread info and ClientToScreen pair that UiaHands uses
 * to find the caret on screen, the timed WM_GETOBJECT message that wakes a page, and the title
 * reads behind TitleOf.
 */
using System.Runtime.InteropServices;
using System.Text;
using Cortex.Windows.Native;

namespace Cortex.Windows.Hands;

/// <summary>The user32 calls the hands make.</summary>
internal static class HandsNative
{
    /// <summary>
    /// Passed as both the lowest and highest event, so the hook reports foreground changes alone.
    /// </summary>
    public const uint EventSystemForeground = 0x0003;
    public const uint WinEventOutOfContext = 0x0000;
    public const uint WinEventSkipOwnProcess = 0x0002;
    public const uint WmGetObject = 0x003D;
    /// <summary>
    /// Sent as the lParam of WM_GETOBJECT to ask for the client's accessibility root.
    /// </summary>
    public const int ObjIdClient = -4;
    public const uint SmtoAbortIfHung = 0x0002;

    public delegate void WinEventProc(nint hook, uint eventType, nint window, int objectId, int childId, uint thread, uint time);


    [StructLayout(LayoutKind.Sequential)]
    public struct Point
    {
        public int X;
        public int Y;
    }

    [StructLayout(LayoutKind.Sequential)]
    public struct GuiThreadInfo
    {
        /// <summary>
        /// Must hold the struct's own size before GetGUIThreadInfo is called, as CaretBoundsAsync
        /// sets it.
        /// </summary>
        public int Size;
        public uint Flags;
        public nint Active;
        public nint Focus;
        public nint Capture;
        public nint MenuOwner;
        public nint MoveSize;
        public nint Caret;
        /// <summary>
        /// In the client coordinates of the Caret window, so it needs ClientToScreen before it
        /// means a place on screen.
        /// </summary>
        public User32.Rect CaretRect;
    }



    [DllImport("user32.dll", CharSet = CharSet.Unicode)]
    public static extern int GetWindowText(nint window, StringBuilder text, int max);

    [DllImport("user32.dll")]
    public static extern int GetWindowTextLength(nint window);

    [DllImport("user32.dll", SetLastError = true)]
    public static extern bool GetGUIThreadInfo(uint thread, ref GuiThreadInfo info);

    [DllImport("user32.dll")]
    public static extern bool ClientToScreen(nint window, ref Point point);

    [DllImport("user32.dll")]
    public static extern nint SetWinEventHook(uint eventMin, uint eventMax, nint module, WinEventProc proc,
        uint processId, uint threadId, uint flags);

    [DllImport("user32.dll")]
    public static extern bool UnhookWinEvent(nint hook);

    [DllImport("user32.dll", CharSet = CharSet.Unicode)]
    public static extern nint SendMessageTimeout(nint window, uint message, nint wParam, nint lParam,
        uint flags, uint timeoutMs, out nint result);

    /// <summary>A window's title bar text.</summary>
    public static string TitleOf(nint window)
    {
        // The length leaves out the terminating null, so a title like "Notepad" (7) needs a
        // capacity of 8.
        var length = GetWindowTextLength(window);
        if (length <= 0)
            return "";
        var text = new StringBuilder(length + 1);
        GetWindowText(window, text, text.Capacity);
        return text.ToString();
    }
}
