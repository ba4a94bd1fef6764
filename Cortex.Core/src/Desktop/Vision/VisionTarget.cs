namespace Cortex.Core.Desktop.Vision;

/// <summary>Where the Vision method acts in a picture: a point as fractions (0 to 1) of its width and height.</summary>
public sealed record VisionTarget(double X, double Y);
