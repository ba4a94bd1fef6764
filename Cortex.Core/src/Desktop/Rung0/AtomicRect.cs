namespace Cortex.Core.Desktop.Rung0;

/// <summary>A rectangle on the desktop in physical pixels: its top-left corner and its size.</summary>
public readonly record struct AtomicRect(int X, int Y, int Width, int Height)
{
    public int Right => X + Width;

    public int Bottom => Y + Height;
}
