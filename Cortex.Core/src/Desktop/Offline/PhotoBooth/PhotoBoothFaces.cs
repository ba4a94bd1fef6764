namespace Cortex.Core.Desktop.Offline.PhotoBooth;

/// <summary>The faces found in one camera picture: how many, and the widest one's share of the picture's width (0..1).</summary>
public sealed record PhotoBoothFaces(int Count, double WidestShare)
{
    /// <summary>No face in the picture.</summary>
    public static readonly PhotoBoothFaces None = new(0, 0);
}
