using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Runtime.InteropServices;
using Cortex.Core.Desktop.Runner;
using Cortex.Windows.Capture;
using Cortex.Windows.Hands;

namespace Cortex.Windows.Storage;

/// <summary>
/// The picture of the screen a finished desktop task left behind: the window in front (never one of
/// Cortex's own), kept as a JPEG beside the run it belongs to.
/// </summary>
public static class FinishedScreenshot
{
    /// <summary>The largest picture kept.</summary>
    public const int MaxWidth = 1920;
    public const int MaxHeight = 1080;

    /// <summary>
    /// Pictures the front window for run <paramref name="serial"/> and keeps it in
    /// <paramref name="directory"/>; its path, or null when a newer run is already going, nothing but
    /// Cortex is in front, or the picture could not be taken or kept (each logged).
    /// </summary>
    public static async Task<string?> CaptureAsync(UiaHands hands, TaskRunner runner, string directory, int serial,
        Action<string> log)
    {
        // A run going now is a newer one, and the screen is its, not the finished run's.
        if (runner.IsBusy)
        {
            log($"[screenshot] run {serial}: a newer run is going; none taken");
            return null;
        }
        try
        {
            var capturer = new ForegroundWindowCapturer(hands,
                app => string.Equals(app, UiaHands.OwnApp, StringComparison.OrdinalIgnoreCase), Jpeg);
            if (await capturer.CaptureAsync(MaxWidth, MaxHeight, CancellationToken.None).ConfigureAwait(false) is not { Length: > 0 } jpeg)
            {
                log($"[screenshot] run {serial}: nothing to picture");
                return null;
            }
            Directory.CreateDirectory(directory);
            var path = Path.Combine(directory, $"run-{serial}.jpg");
            await File.WriteAllBytesAsync(path, jpeg).ConfigureAwait(false);
            return path;
        }
        catch (Exception e) when (e is IOException or UnauthorizedAccessException or ExternalException)
        {
            log($"[screenshot] run {serial}: {e.GetType().Name}");
            return null;
        }
    }

    /// <summary>The picture as a JPEG that fits within the bounds, keeping its shape; empty for an empty picture.</summary>
    public static byte[] Jpeg(CaptureImage image, int maxWidth, int maxHeight)
    {
        var (width, height) = image.FitWithin(maxWidth, maxHeight);
        if (width == 0 || height == 0)
            return [];
        var pinned = GCHandle.Alloc(image.Bgra, GCHandleType.Pinned);
        try
        {
            using var full = new Bitmap(image.Width, image.Height, image.Width * 4, PixelFormat.Format32bppRgb,
                pinned.AddrOfPinnedObject());
            using var fitted = new Bitmap(width, height, PixelFormat.Format24bppRgb);
            using (var drawing = Graphics.FromImage(fitted))
            {
                drawing.InterpolationMode = InterpolationMode.HighQualityBicubic;
                drawing.DrawImage(full, 0, 0, width, height);
            }
            using var stream = new MemoryStream();
            fitted.Save(stream, ImageFormat.Jpeg);
            return stream.ToArray();
        }
        finally
        {
            pinned.Free();
        }
    }
}
