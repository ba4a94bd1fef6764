using Windows.UI;

namespace Cortex.App.Island;

/// <summary>
/// The docked orb card's material as pixels: what it is made of, a picture of it in BGRA, painted to
/// a card's size, and premultiplied for drawing.
/// </summary>
public static class IslandSurface
{
    /// <summary>The material, its ink and paper colours, and an album cover's file URI when it is one.</summary>
    public sealed record Look(IslandMaterialKind Kind, Color Ink, Color Paper, string? Cover = null);

    /// <summary>Straight-alpha BGRA pixels, top-down, and their size.</summary>
    public sealed record Pixels(byte[] Data, int Width, int Height);

    /// <summary>A colour as one packed BGRA pixel.</summary>
    public static uint ToBgra(Color color) => (uint)(color.B | color.G << 8 | color.R << 16 | color.A << 24);

    /// <summary>A picture of one colour.</summary>
    public static Pixels Solid(double width, double height, uint bgra)
    {
        int w = (int)Math.Round(width), h = (int)Math.Round(height);
        var data = new byte[w * h * 4];
        for (int i = 0; i < data.Length; i += 4)
        {
            data[i] = (byte)bgra;
            data[i + 1] = (byte)(bgra >> 8);
            data[i + 2] = (byte)(bgra >> 16);
            data[i + 3] = (byte)(bgra >> 24);
        }
        return new Pixels(data, w, h);
    }

    /// <summary>
    /// <paramref name="source"/> filled into <paramref name="width"/> × <paramref name="height"/> pixels, cropped
    /// to the middle so it covers the whole size; an album cover is tinted half-way to the paper. No channel
    /// goes below <paramref name="floor"/> (0–1; negative infinity leaves them all). <paramref name="scale"/> is
    /// the display scale the size was taken at.
    /// </summary>
    public static byte[] Paint(Pixels source, Look look, int width, int height, double floor, double scale)
    {
        var data = new byte[width * height * 4];
        if (source.Width <= 0 || source.Height <= 0 || width <= 0 || height <= 0)
            return data;
        double cover = Math.Max((double)width / source.Width, (double)height / source.Height);
        double left = (source.Width - width / cover) / 2;
        double top = (source.Height - height / cover) / 2;
        byte least = double.IsNegativeInfinity(floor) ? (byte)0 : (byte)Math.Round(Math.Clamp(floor, 0, 1) * 255);
        bool tint = look.Cover is not null;
        for (int y = 0; y < height; y++)
        {
            int sy = Math.Clamp((int)(top + (y + 0.5) / cover), 0, source.Height - 1);
            for (int x = 0; x < width; x++)
            {
                int sx = Math.Clamp((int)(left + (x + 0.5) / cover), 0, source.Width - 1);
                int from = (sy * source.Width + sx) * 4, to = (y * width + x) * 4;
                byte b = source.Data[from], g = source.Data[from + 1], r = source.Data[from + 2];
                if (tint)
                {
                    b = (byte)((b + look.Paper.B) / 2);
                    g = (byte)((g + look.Paper.G) / 2);
                    r = (byte)((r + look.Paper.R) / 2);
                }
                data[to] = Math.Max(b, least);
                data[to + 1] = Math.Max(g, least);
                data[to + 2] = Math.Max(r, least);
                data[to + 3] = source.Data[from + 3];
            }
        }
        return data;
    }

    /// <summary>The pixels with each colour multiplied by its alpha, as premultiplied drawing wants them.</summary>
    public static byte[] Darkening(byte[] bgra)
    {
        var data = new byte[bgra.Length];
        for (int i = 0; i + 3 < bgra.Length; i += 4)
        {
            int alpha = bgra[i + 3];
            data[i] = (byte)(bgra[i] * alpha / 255);
            data[i + 1] = (byte)(bgra[i + 1] * alpha / 255);
            data[i + 2] = (byte)(bgra[i + 2] * alpha / 255);
            data[i + 3] = (byte)alpha;
        }
        return data;
    }
}
