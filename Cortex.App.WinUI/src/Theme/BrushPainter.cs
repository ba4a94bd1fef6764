using Microsoft.UI.Xaml.Media;

namespace Cortex.App.Theme;

/// <summary>Paints each brush of a kind that a key finds; a key with no such brush is skipped.</summary>
internal sealed class BrushPainter<T> where T : Brush
{
    public void Paint(IEnumerable<string> keys, Func<string, T?> find, Action<string, T> paint)
    {
        foreach (var key in keys)
        {
            if (find(key) is { } brush)
            {
                paint(key, brush);
            }
        }
    }
}
