/*
 * Writes, reads and conditionally empties the Windows clipboard's Unicode text through user32 and
 * kernel32 calls. It passes no window as the owner, so any thread can call it. Every method opens
 * the clipboard first and closes it in a finally block, because only one process can hold it open
 * at a time. A clipboard that another app is holding becomes false or null, not an exception.
 * TryRead returns the sequence number alongside the text, so TryClear can later empty the
 * clipboard only if nothing was copied in between.
 */
using System.Runtime.InteropServices;

namespace Cortex.Windows.Shell;

/// <summary>The Windows clipboard, written as Unicode text from any thread.</summary>
public static class SystemClipboard
{
    /// <summary>
    /// CF_UNICODETEXT, the standard clipboard format for UTF-16 text ending in a null character.
    /// </summary>
    private const uint UnicodeText = 13;
    /// <summary>
    /// GMEM_MOVEABLE: clipboard data must be a movable global block, which is locked to get a
    /// pointer into it.
    /// </summary>
    private const uint Moveable = 0x0002;

    /// <summary>Puts <paramref name="text"/> on the clipboard; false when another app holds it or memory ran out.</summary>
    public static bool TrySet(string text)
    {
        // Up to five tries, 20 ms apart, so a clipboard held briefly by another app costs at most
        // about 100 ms before giving up.
        for (var attempt = 0; attempt < 5; attempt++)
        {
            if (OpenClipboard(IntPtr.Zero))
                try
                {
                    EmptyClipboard();
                    // UTF-16 takes two bytes per char plus two for the terminating null: "abc"
                    // needs (3 + 1) * 2 = 8 bytes.
                    var bytes = (text.Length + 1) * 2;
                    var memory = GlobalAlloc(Moveable, (UIntPtr)bytes);
                    if (memory == IntPtr.Zero) return false;
                    var target = GlobalLock(memory);
                    // Copies the text and its terminating null, as chars, into the locked block.
                    Marshal.Copy((text + '\0').ToCharArray(), 0, target, text.Length + 1);
                    GlobalUnlock(memory);
                    // Once the handover succeeds the system owns the block, so it must not be
                    // freed here; only a refused handover leaves it ours to free.
                    if (SetClipboardData(UnicodeText, memory) != IntPtr.Zero) return true;
                    GlobalFree(memory);
                    return false;
                }
                finally
                {
                    CloseClipboard();
                }
            // Reached only when OpenClipboard failed; the pause gives the holder time to let go.
            Thread.Sleep(20);
        }
        return false;
    }

    /// <summary>The clipboard's text ("" when it holds none) and its sequence number; null when another app holds it.</summary>
    public static (string Text, long Sequence)? TryRead()
    {
        if (!OpenClipboard(IntPtr.Zero)) return null;
        try
        {
            // Read while the clipboard is open, so the number matches the text read below.
            var sequence = GetClipboardSequenceNumber();
            var memory = GetClipboardData(UnicodeText);
            // A clipboard with no Unicode text, such as one holding only an image, reads as empty
            // text with its sequence number.
            if (memory == IntPtr.Zero) return ("", sequence);
            var source = GlobalLock(memory);
            try
            {
                return (Marshal.PtrToStringUni(source) ?? "", sequence);
            }
            finally
            {
                GlobalUnlock(memory);
            }
        }
        finally
        {
            CloseClipboard();
        }
    }

    /// <summary>Empties the clipboard while it is still at <paramref name="sequence"/>; false once it changed or another
    /// app holds it.</summary>
    public static bool TryClear(long sequence)
    {
        if (!OpenClipboard(IntPtr.Zero)) return false;
        try
        {
            // Both checks happen under the same open, so nothing can be copied between comparing
            // and emptying; && skips emptying when the number has moved on.
            return GetClipboardSequenceNumber() == sequence && EmptyClipboard();
        }
        finally
        {
            CloseClipboard();
        }
    }

    [DllImport("user32.dll", SetLastError = true)]
    private static extern bool OpenClipboard(IntPtr owner);

    [DllImport("user32.dll")]
    private static extern uint GetClipboardSequenceNumber();

    [DllImport("user32.dll")]
    private static extern IntPtr GetClipboardData(uint format);

    [DllImport("user32.dll")]
    private static extern bool CloseClipboard();

    [DllImport("user32.dll")]
    private static extern bool EmptyClipboard();

    [DllImport("user32.dll")]
    private static extern IntPtr SetClipboardData(uint format, IntPtr memory);

    [DllImport("kernel32.dll")]
    private static extern IntPtr GlobalAlloc(uint flags, UIntPtr bytes);

    [DllImport("kernel32.dll")]
    private static extern IntPtr GlobalLock(IntPtr memory);

    [DllImport("kernel32.dll")]
    private static extern bool GlobalUnlock(IntPtr memory);

    [DllImport("kernel32.dll")]
    private static extern IntPtr GlobalFree(IntPtr memory);
}
