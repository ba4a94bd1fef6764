/*
 * P/Invoke declarations for a GDI window capture. Handles from GetDC, CreateCompatibleDC and
 * CreateCompatibleBitmap are native and are freed with ReleaseDC, DeleteDC or DeleteObject.
 * SelectObject returns the previously selected object, which can be selected back.
 */
using System.Runtime.InteropServices;

namespace Cortex.Windows.Capture;

/// <summary>The user32/gdi32 calls a window capture makes.</summary>
internal static class CaptureNative
{
    public const uint PwRenderFullContent = 0x00000002;


    /// <summary>
    /// Sequential layout keeps the fields in the order of the native BITMAPINFOHEADER that
    /// GetDIBits reads through its ref parameter. Size must hold this struct's byte size, and a
    /// negative Height requests top-down rows.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct BitmapInfoHeader
    {
        public int Size;
        public int Width;
        public int Height;
        public short Planes;
        public short BitCount;
        public int Compression;
        public int SizeImage;
        public int XPelsPerMeter;
        public int YPelsPerMeter;
        public int ClrUsed;
        public int ClrImportant;
    }





    [DllImport("user32.dll")]
    public static extern bool PrintWindow(nint window, nint dc, uint flags);

    [DllImport("user32.dll")]
    public static extern nint GetDC(nint window);

    [DllImport("user32.dll")]
    public static extern int ReleaseDC(nint window, nint dc);

    [DllImport("gdi32.dll")]
    public static extern nint CreateCompatibleDC(nint dc);

    [DllImport("gdi32.dll")]
    public static extern nint CreateCompatibleBitmap(nint dc, int width, int height);

    [DllImport("gdi32.dll")]
    public static extern nint SelectObject(nint dc, nint item);

    [DllImport("gdi32.dll")]
    public static extern bool DeleteObject(nint item);

    [DllImport("gdi32.dll")]
    public static extern bool DeleteDC(nint dc);

    [DllImport("gdi32.dll")]
    public static extern int GetDIBits(nint dc, nint bitmap, uint start, uint lines, byte[] bits, ref BitmapInfoHeader info, uint usage);
}
