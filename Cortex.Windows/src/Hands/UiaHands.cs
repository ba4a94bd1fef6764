using Cortex.Core.Desktop.Hands;
using Cortex.Core.Desktop.ScreenText;
using Cortex.Windows.Native;

namespace Cortex.Windows.Hands;

/// <summary>
/// The desktop hands on Windows: what is in front, where its caret is, and the nudge that makes a
/// browser page build its accessibility tree before text lands in it.
/// </summary>
public sealed class UiaHands : IDisposable, IHandsFront, IHandsKeyboard, IHandsClipboard, IAtomicHands
{
    /// <summary>The process name the hands report for Cortex's own windows.</summary>
    public const string OwnApp = "Cortex";

    /// <summary>The top-level windows on screen.</summary>
    public IAtomicWindows? Windows { get; } = new WindowList();

    /// <summary>Why the hands can't act now, or null when they can (they need an interactive desktop).</summary>
    public string? Unavailable => Environment.UserInteractive ? null : "no-interactive-desktop";

    /// <summary>
    /// Asks the front window for its accessibility root, which is what makes Chromium-based pages
    /// switch their accessibility on; it answers within a second or is left alone.
    /// </summary>
    public void WakeFrontPage()
    {
        var front = User32.GetForegroundWindow();
        if (front != 0)
            HandsNative.SendMessageTimeout(front, HandsNative.WmGetObject, 0, HandsNative.ObjIdClient,
                HandsNative.SmtoAbortIfHung, 1000, out _);
    }

    /// <summary>The text caret's bounds on screen in the front window, or null when it shows none.</summary>
    public Task<PixelRect?> CaretBoundsAsync(CancellationToken ct) => Task.Run(() =>
    {
        var front = User32.GetForegroundWindow();
        if (front == 0)
            return (PixelRect?)null;
        var thread = User32.GetWindowThreadProcessId(front, out _);
        var info = new HandsNative.GuiThreadInfo { Size = System.Runtime.InteropServices.Marshal.SizeOf<HandsNative.GuiThreadInfo>() };
        if (!HandsNative.GetGUIThreadInfo(thread, ref info) || info.Caret == 0)
            return null;
        var corner = new HandsNative.Point { X = info.CaretRect.Left, Y = info.CaretRect.Top };
        HandsNative.ClientToScreen(info.Caret, ref corner);
        return new PixelRect(corner.X, corner.Y,
            info.CaretRect.Right - info.CaretRect.Left, info.CaretRect.Bottom - info.CaretRect.Top);
    }, ct);

    /// <summary>What is on screen for the assistant: the front app and its window title; null when nothing is in front.</summary>
    public Task<string?> ReadScreenContext(CancellationToken ct) => Task.Run(() =>
    {
        var front = User32.GetForegroundWindow();
        if (front == 0)
            return null;
        var app = User32.AppOf(front);
        var title = HandsNative.TitleOf(front);
        return string.IsNullOrEmpty(title) ? app : $"{app}: {title}";
    }, ct);

    /// <summary>The process name of the front window's app; null when nothing is in front.</summary>
    public string? FrontApp()
    {
        var front = User32.GetForegroundWindow();
        return front == 0 ? null : User32.AppOf(front);
    }

    /// <summary>Types <paramref name="text"/> into the focused control as Unicode key presses.</summary>
    public Task<bool> TypeAsync(string text, CancellationToken ct) =>
        Unavailable is not null ? Task.FromResult(false) : Task.Run(() => HandsTyping.Type(text), ct);

    /// <summary>Puts <paramref name="text"/> on the clipboard.</summary>
    public bool CopyText(string text) => Shell.SystemClipboard.TrySet(text);

    public void Dispose()
    {
    }
}
