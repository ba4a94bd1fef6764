// Stands in for Win2D (Microsoft.Graphics.Canvas, not served): PhotoBoothTypography.Win imports
// Microsoft.Graphics.Canvas.Text but calls nothing in it; this one type only gives the namespace.
namespace Microsoft.Graphics.Canvas.Text;

public sealed class CanvasTextFormat
{
}
