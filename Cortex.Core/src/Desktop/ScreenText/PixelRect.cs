namespace Cortex.Core.Desktop.ScreenText;

/// <summary>A rectangle on the screen in physical pixels: its top-left corner and its size.</summary>
public readonly record struct PixelRect(double X, double Y, double Width, double Height);
