namespace Cortex.Windows.Capture;

/// <summary>One captured picture: top-down 32-bit BGRA pixels, <see cref="Width"/> × <see cref="Height"/>.</summary>
public sealed record CaptureImage(byte[] Bgra, int Width, int Height)
{
    /// <summary>The size that fits within the bounds keeping the shape, never enlarged.</summary>
    public (int Width, int Height) FitWithin(int maxWidth, int maxHeight)
    {
        if (Width <= 0 || Height <= 0)
            return (0, 0);
        var scale = Math.Min(1d, Math.Min((double)maxWidth / Width, (double)maxHeight / Height));
        return (Math.Max(1, (int)Math.Round(Width * scale)), Math.Max(1, (int)Math.Round(Height * scale)));
    }
}
