using System.Numerics;

namespace Cortex.App.Theme;

/// <summary>
/// How a picture that fills its art (scaled to cover it, centred) lies under a panel on that art:
/// the picture's scale, and its top-left corner in the panel's coordinates.
/// </summary>
public readonly record struct ArtWindow(float Scale, Vector2 Offset)
{
    /// <summary>Null while the picture or the art has no size yet.</summary>
    public static ArtWindow? Fill(Vector2 picture, Vector2 art, Vector2 origin)
    {
        if (picture.X <= 0 || picture.Y <= 0 || art.X <= 0 || art.Y <= 0)
        {
            return null;
        }

        var scale = Math.Max(art.X / picture.X, art.Y / picture.Y);
        return new ArtWindow(scale, (art - picture * scale) / 2 - origin);
    }
}
