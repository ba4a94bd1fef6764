using System.Runtime.InteropServices;
using Cortex.Windows.Native;
using Microsoft.UI.Windowing;
using Microsoft.UI.Xaml;

namespace Cortex.App.Shared;

/// <summary>
/// A WinUI window that floats over the desktop: without a frame when chromeless, out of the taskbar and
/// Alt+Tab, shown without taking the keyboard, cut to a region, and with its window messages offered to
/// <see cref="Message"/> first.
/// </summary>
public sealed class FloatingWindow
{
    const int ExStyle = -20;
    const long ExToolWindow = 0x00000080;
    const long ExNoActivate = 0x08000000;
    const int Hidden = 0;
    const int ShowNoActivate_ = 4;
    const int CombineOr = 2;

    readonly SubclassProc _proc;

    public FloatingWindow(Window window, bool chromeless)
    {
        Hwnd = Microsoft.UI.Win32Interop.GetWindowFromWindowId(window.AppWindow.Id);
        window.AppWindow.IsShownInSwitchers = false;
        if (chromeless && window.AppWindow.Presenter is OverlappedPresenter presenter)
        {
            presenter.SetBorderAndTitleBar(false, false);
            presenter.IsResizable = false;
            presenter.IsMaximizable = false;
            presenter.IsMinimizable = false;
        }
        SetWindowLongPtr(Hwnd, ExStyle, (nint)(GetWindowLongPtr(Hwnd, ExStyle) | ExToolWindow));
        // Kept in a field so the collector never frees the callback Windows holds.
        _proc = OnSubclass;
        SetWindowSubclass(Hwnd, _proc, 1, 0);
    }

    /// <summary>The window's handle.</summary>
    public nint Hwnd { get; }

    /// <summary>Whether the window is shown.</summary>
    public bool IsVisible => User32.IsWindowVisible(Hwnd);

    /// <summary>Whether showing or pressing the window leaves the keyboard where it is.</summary>
    public bool NoActivate => (GetWindowLongPtr(Hwnd, ExStyle) & ExNoActivate) != 0;

    /// <summary>Offered each window message first (message, wParam, lParam); a value it returns answers
    /// the message, null passes it on.</summary>
    public Func<uint, nint, nint, nint?>? Message { get; set; }

    /// <summary>Makes showing and pressing the window leave the keyboard where it is (true), or lets the
    /// window take it again.</summary>
    public void SetNoActivate(bool activationless)
    {
        long style = GetWindowLongPtr(Hwnd, ExStyle);
        style = activationless ? style | ExNoActivate : style & ~ExNoActivate;
        SetWindowLongPtr(Hwnd, ExStyle, (nint)style);
    }

    /// <summary>Shows the window without taking the keyboard.</summary>
    public void ShowNoActivate() => User32.ShowWindow(Hwnd, ShowNoActivate_);

    public void Hide() => User32.ShowWindow(Hwnd, Hidden);

    /// <summary>Cuts the window to <paramref name="shapes"/>, in its physical pixels; nothing outside them
    /// is drawn or takes the mouse.</summary>
    public void SetRegion(IReadOnlyList<RegionShape> shapes)
    {
        nint region = CreateRectRgn(0, 0, 0, 0);
        foreach (var shape in shapes)
        {
            nint piece = shape.Ellipse
                ? CreateEllipticRgn(shape.Left, shape.Top, shape.Right, shape.Bottom)
                : CreateRoundRectRgn(shape.Left, shape.Top, shape.Right + 1, shape.Bottom + 1, 2 * shape.Radius, 2 * shape.Radius);
            CombineRgn(region, region, piece, CombineOr);
            DeleteObject(piece);
        }
        // The window owns the region once it is set, so it is freed only when Windows refused it.
        if (SetWindowRgn(Hwnd, region, true) == 0)
            DeleteObject(region);
    }

    nint OnSubclass(nint hwnd, uint message, nint wParam, nint lParam, nuint id, nuint data) =>
        Message?.Invoke(message, wParam, lParam) is { } answer ? answer : DefSubclassProc(hwnd, message, wParam, lParam);

    delegate nint SubclassProc(nint hwnd, uint message, nint wParam, nint lParam, nuint id, nuint data);

    [DllImport("user32.dll", EntryPoint = "GetWindowLongPtrW")]
    static extern long GetWindowLongPtr(nint hwnd, int index);
    [DllImport("user32.dll", EntryPoint = "SetWindowLongPtrW")]
    static extern nint SetWindowLongPtr(nint hwnd, int index, nint value);
    [DllImport("user32.dll")]
    static extern int SetWindowRgn(nint hwnd, nint region, bool redraw);
    [DllImport("gdi32.dll")]
    static extern nint CreateRectRgn(int left, int top, int right, int bottom);
    [DllImport("gdi32.dll")]
    static extern nint CreateRoundRectRgn(int left, int top, int right, int bottom, int width, int height);
    [DllImport("gdi32.dll")]
    static extern nint CreateEllipticRgn(int left, int top, int right, int bottom);
    [DllImport("gdi32.dll")]
    static extern int CombineRgn(nint destination, nint first, nint second, int mode);
    [DllImport("gdi32.dll")]
    static extern bool DeleteObject(nint gdiObject);
    [DllImport("comctl32.dll")]
    static extern bool SetWindowSubclass(nint hwnd, SubclassProc proc, nuint id, nuint data);
    [DllImport("comctl32.dll")]
    static extern nint DefSubclassProc(nint hwnd, uint message, nint wParam, nint lParam);
}
