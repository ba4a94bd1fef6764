namespace Cortex.App.Island;

/// <summary>
/// How the live sweep grid contrasts with what the desktop actually holds.
/// Takes the background under the rest orb.
/// </summary>
public static class DockedOrbBackgrounds
{
    /// <summary>Luminance that calls the background light.</summary>
    public const double LightFrom = 0.6;

    /// <summary>Luminance that calls it dark. Only clearly dark frames - never midtones.</summary>
    public const double DarkTo = 0.42;

    /// <summary>The next band for one luminance reading. Unchanged inside the dead band.</summary>
    public static DockedOrbBackground Next(this DockedOrbBackground current, double luminance) =>
        luminance >= LightFrom ? DockedOrbBackground.Light
        : luminance <= DarkTo ? DockedOrbBackground.Dark
        : current;

    /// <summary>Mean luminance of a packed-RGBA pixel array; null when it holds none.</summary>
    public static double? Luminance(ReadOnlySpan<byte> rgba) => Mean(rgba, red: 0, blue: 2);

    /// <summary>The same over packed-BGRA - a capturer's native order.</summary>
    public static double? LuminanceBgra(ReadOnlySpan<byte> bgra) => Mean(bgra, red: 2, blue: 0);

    private static double? Mean(ReadOnlySpan<byte> pixels, int red, int blue)
    {
        // A trailing run of fewer than four bytes is not a whole pixel, so it is ignored.
        int count = pixels.Length / 4;
        if (count == 0)
        {
            // No whole pixel gives no reading at all, rather than a reading of black.
            return null;
        }
        double sum = 0;
        for (int i = 0; i < count; i++)
        {
            int offset = i * 4;
            // These are the Rec. 709 luma weights, which sum to 1. The alpha byte at offset 3 is
            // never read.
            sum += 0.2126 * pixels[offset + red] + 0.7152 * pixels[offset + 1] + 0.0722 * pixels[offset + blue];
        }
        // Dividing by 255 scales the mean to 0..1 against LightFrom and DarkTo. A uniform grey of
        // 128 gives about 0.502, inside the dead band, so the band stays as it was.
        return sum / count / 255.0;
    }
}
