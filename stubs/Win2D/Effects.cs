// Stands in for Win2D (Microsoft.Graphics.Canvas, not served): the two effects the head builds.
// They keep their settings; nothing renders them.
using Windows.Graphics.Effects;
using Windows.UI;

namespace Microsoft.Graphics.Canvas.Effects;

public enum EffectBorderMode
{
    Soft,
    Hard,
}

public sealed class GaussianBlurEffect : ICanvasImage, IGraphicsEffect
{
    public string Name { get; set; } = "";

    public float BlurAmount { get; set; } = 3;

    public EffectBorderMode BorderMode { get; set; }

    public IGraphicsEffectSource? Source { get; set; }

    public void Dispose()
    {
    }
}

public sealed class ShadowEffect : ICanvasImage, IGraphicsEffect
{
    public string Name { get; set; } = "";

    public float BlurAmount { get; set; } = 3;

    public Color ShadowColor { get; set; } = Color.FromArgb(255, 0, 0, 0);

    public IGraphicsEffectSource? Source { get; set; }

    public void Dispose()
    {
    }
}
