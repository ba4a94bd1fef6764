/*
 * Wraps shell, DWM, user32 and GDI calls as static methods that hand back managed values, with
 * null or a fixed default whenever Windows refuses. Each method builds its own native struct and
 * fills its Size field from Marshal.SizeOf before the call, because these APIs read that field to
 * learn how much they may write. No state is shared between the methods, and each can be called on
 * its own. Sample acquires a screen DC, a memory DC and a bitmap, and releases all three in its
 * finally block. WaitForComposition may be called just before Sample, so that a window change is
 * composed before the pixels are read.
 */
using System.Diagnostics;
using System.Runtime.InteropServices;
using Cortex.Windows.Native;

namespace Cortex.App.Island;

/// <summary>The docked orb's own Win32 and DWM calls: the taskbar, its window's rectangle, the DWM's clock,
/// leaving the window out of captures, and reading the screen's pixels.</summary>
public static class DockedOrbNative
{
    /// <summary>Where the taskbar stands, how thick it is in physical pixels, and whether it hides itself.</summary>
    public readonly record struct Taskbar(TaskbarEdge Edge, double ThicknessPx, bool AutoHide);

    /// <summary>
    /// GetState and GetTaskbarPos are the shell's app-bar messages for SHAppBarMessage, and
    /// AutoHideState is the bit tested in the state it returns. The last two values are the display
    /// affinities passed to SetWindowDisplayAffinity.
    /// </summary>
    const uint GetState = 0x00000004;
    const uint GetTaskbarPos = 0x00000005;
    const uint AutoHideState = 0x0000001;
    const uint ExcludeFromCaptureAffinity = 0x00000011;
    const uint NoAffinity = 0x00000000;

    /// <summary>The primary taskbar as the shell reports it; bottom, unread thickness and not hiding when it does not.</summary>
    public static Taskbar ReadTaskbar()
    {
        // The shell fills Edge and Rect in this struct. Only Size has to be set beforehand.
        var data = new AppBarData { Size = (uint)Marshal.SizeOf<AppBarData>() };
        // A zero return means the shell gave no position, so the fallback is a bottom taskbar with
        // thickness 0 that does not hide.
        if (SHAppBarMessage(GetTaskbarPos, ref data) == 0)
            return new Taskbar(TaskbarEdge.Bottom, 0, false);
        // Edge follows the shell's order: left, top, right, bottom. Any value outside 0 to 2 is
        // read as bottom.
        var edge = data.Edge switch
        {
            0 => TaskbarEdge.Left,
            1 => TaskbarEdge.Top,
            2 => TaskbarEdge.Right,
            _ => TaskbarEdge.Bottom,
        };
        // Thickness is measured across the docked edge. For example, a bottom taskbar with Top
        // 1032 and Bottom 1080 gives 48, and a left one with Left 0 and Right 62 gives 62.
        double thickness = edge is TaskbarEdge.Left or TaskbarEdge.Right
            ? data.Rect.Right - data.Rect.Left
            : data.Rect.Bottom - data.Rect.Top;
        // A fresh struct is used for the state query. Its return value is a bitmask rather than a
        // success flag, which is why it is masked against AutoHideState.
        var state = new AppBarData { Size = (uint)Marshal.SizeOf<AppBarData>() };
        bool autoHide = (SHAppBarMessage(GetState, ref state) & AutoHideState) != 0;
        return new Taskbar(edge, thickness, autoHide);
    }

    /// <summary>The window's rectangle in physical pixels, or null when it cannot be read.</summary>
    public static IslandRect? WindowRect(nint hwnd) =>
        hwnd != 0 && User32.GetWindowRect(hwnd, out var rect)
            ? new IslandRect(rect.Left, rect.Top, rect.Right - rect.Left, rect.Bottom - rect.Top)
            : null;

    /// <summary>The DWM's composition clock now, or null when it does not answer.</summary>
    public static DockedOrbDwmSample? Timing()
    {
        // Passing hwnd 0 to DwmGetCompositionTimingInfo asks for the timing of the whole desktop
        // composition, not of one window.
        var info = new DwmTimingInfo { Size = (uint)Marshal.SizeOf<DwmTimingInfo>() };
        // Any non-zero HRESULT counts as failure.
        if (DwmGetCompositionTimingInfo(0, ref info) != 0)
            return null;
        // The refresh rate is a ratio, for example 60000/1001 ≈ 59.94 Hz. A zero denominator
        // yields 0 rather than dividing by zero.
        double hz = info.RateRefresh.Denominator == 0 ? 0 : (double)info.RateRefresh.Numerator / info.RateRefresh.Denominator;
        // QpcRefreshPeriod is in performance-counter ticks, and Stopwatch.Frequency converts it to
        // seconds. For example, 166667 ticks at 10,000,000 per second gives about 0.0167 s.
        return new DockedOrbDwmSample(hz, (long)info.QpcVBlank, (double)info.QpcRefreshPeriod / Stopwatch.Frequency,
            info.Refresh, info.Frame, info.FramesDropped);
    }

    /// <summary>Leaves the window out of screen captures (true) or lets it be captured again; false when
    /// Windows refused.</summary>
    public static bool ExcludeFromCapture(nint hwnd, bool exclude) =>
        SetWindowDisplayAffinity(hwnd, exclude ? ExcludeFromCaptureAffinity : NoAffinity);

    /// <summary>Waits for the DWM to compose, so a change to a window shows in what is read after.</summary>
    public static void WaitForComposition() => DwmFlush();

    /// <summary>The screen's pixels in a rectangle of physical pixels, as top-down BGRA; null when they cannot be read.</summary>
    public static byte[]? Sample(int left, int top, int width, int height)
    {
        // A zero or negative size returns null before any GDI object is created.
        if (width <= 0 || height <= 0)
            return null;
        // GetDC(0) returns the DC of the whole screen. It is always released in the finally block.
        nint screen = GetDC(0);
        if (screen == 0)
            return null;
        // Both objects are created before the try block, so the finally block frees each one only
        // when its handle is non-zero.
        nint memory = CreateCompatibleDC(screen);
        nint bitmap = CreateCompatibleBitmap(screen, width, height);
        try
        {
            if (memory == 0 || bitmap == 0)
                return null;
            // The previous object is kept so that it can be selected back in.
            nint old = SelectObject(memory, bitmap);
            // CaptureBlt makes the copy include layered windows that sit over the area.
            bool copied = BitBlt(memory, 0, 0, width, height, screen, left, top, SourceCopy | CaptureBlt);
            // The bitmap is deselected before GetDIBits, which requires that the bitmap not be
            // selected into a DC.
            SelectObject(memory, old);
            if (!copied)
                return null;
            // A negative height asks for rows from top to bottom. At 32 bits per pixel every row
            // is width × 4 bytes, so no row padding is needed.
            var header = new BitmapInfoHeader
            {
                Size = (uint)Marshal.SizeOf<BitmapInfoHeader>(),
                Width = width,
                Height = -height, // top-down
                Planes = 1,
                BitCount = 32,
            };
            // For example, a 10 × 4 area needs 10 × 4 × 4 = 160 bytes.
            var pixels = new byte[width * height * 4];
            // GetDIBits returns the number of scan lines it copied. Anything short of the full
            // height is treated as failure.
            return GetDIBits(memory, bitmap, 0, (uint)height, pixels, ref header, 0) == height ? pixels : null;
        }
        finally
        {
            // Objects are freed in reverse order: the bitmap, then the memory DC, then the screen
            // DC.
            if (bitmap != 0)
                DeleteObject(bitmap);
            if (memory != 0)
                DeleteDC(memory);
            ReleaseDC(0, screen);
        }
    }

    /// <summary>
    /// These are the raster-operation codes for a plain copy and for including layered windows;
    /// BitBlt combines them.
    /// </summary>
    const uint SourceCopy = 0x00CC0020;
    const uint CaptureBlt = 0x40000000;

    /// <summary>
    /// The field order and the pointer-sized fields must match the shell's app-bar struct on both
    /// 32-bit and 64-bit.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    struct AppBarData
    {
        public uint Size;
        public nint Window;
        public uint CallbackMessage;
        public uint Edge;
        public User32.Rect Rect;
        public nint Param;
    }

    /// <summary>
    /// This is the numerator/denominator pair DWM uses for rates such as RateRefresh.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    struct Ratio
    {
        public uint Numerator;
        public uint Denominator;
    }

    /// <summary>
    /// The layout is byte-packed and must follow the native timing struct field for field. Only a
    /// few of its fields are read, but the rest keep the offsets correct.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    struct DwmTimingInfo
    {
        public uint Size;
        public Ratio RateRefresh;
        public ulong QpcRefreshPeriod;
        public Ratio RateCompose;
        public ulong QpcVBlank;
        public ulong Refresh;
        public uint DxRefresh;
        public ulong QpcCompose;
        public ulong Frame;
        public uint DxPresent;
        public ulong RefreshFrame;
        public ulong FrameSubmitted;
        public uint DxPresentSubmitted;
        public ulong FrameConfirmed;
        public uint DxPresentConfirmed;
        public ulong RefreshConfirmed;
        public uint DxRefreshConfirmed;
        public ulong FramesLate;
        public uint FramesOutstanding;
        public ulong FrameDisplayed;
        public ulong QpcFrameDisplayed;
        public ulong RefreshFrameDisplayed;
        public ulong FrameComplete;
        public ulong QpcFrameComplete;
        public ulong FramePending;
        public ulong QpcFramePending;
        public ulong FramesDisplayed;
        public ulong FramesComplete;
        public ulong FramesPending;
        public ulong FramesAvailable;
        public ulong FramesDropped;
        public ulong FramesMissed;
        public ulong RefreshNextDisplayed;
        public ulong RefreshNextPresented;
        public ulong RefreshesDisplayed;
        public ulong RefreshesPresented;
        public ulong RefreshStarted;
        public ulong PixelsReceived;
        public ulong PixelsDrawn;
        public ulong BuffersEmpty;
    }

    /// <summary>
    /// Only Size, Width, Height, Planes and BitCount are set. Compression stays 0, which asks for
    /// uncompressed RGB data.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    struct BitmapInfoHeader
    {
        public uint Size;
        public int Width;
        public int Height;
        public ushort Planes;
        public ushort BitCount;
        public uint Compression;
        public uint SizeImage;
        public int XPelsPerMeter;
        public int YPelsPerMeter;
        public uint ClrUsed;
        public uint ClrImportant;
    }

    /// <summary>
    /// Of these, only SHAppBarMessage, DwmGetCompositionTimingInfo and GetDIBits are called with a
    /// struct by reference that the callee fills in.
    /// </summary>
    [DllImport("shell32.dll")] static extern nuint SHAppBarMessage(uint message, ref AppBarData data);
    [DllImport("dwmapi.dll")] static extern int DwmGetCompositionTimingInfo(nint hwnd, ref DwmTimingInfo info);
    [DllImport("dwmapi.dll")] static extern int DwmFlush();
    [DllImport("user32.dll")] static extern bool SetWindowDisplayAffinity(nint hwnd, uint affinity);
    [DllImport("user32.dll")] static extern nint GetDC(nint hwnd);
    [DllImport("user32.dll")] static extern int ReleaseDC(nint hwnd, nint dc);
    [DllImport("gdi32.dll")] static extern nint CreateCompatibleDC(nint dc);
    [DllImport("gdi32.dll")] static extern nint CreateCompatibleBitmap(nint dc, int width, int height);
    [DllImport("gdi32.dll")] static extern nint SelectObject(nint dc, nint gdiObject);
    [DllImport("gdi32.dll")] static extern bool BitBlt(nint dc, int x, int y, int width, int height, nint source, int sourceX, int sourceY, uint operation);
    [DllImport("gdi32.dll")] static extern int GetDIBits(nint dc, nint bitmap, uint start, uint lines, byte[] bits, ref BitmapInfoHeader info, uint usage);
    [DllImport("gdi32.dll")] static extern bool DeleteObject(nint gdiObject);
    [DllImport("gdi32.dll")] static extern bool DeleteDC(nint dc);
}
