using System.Numerics;

namespace Cortex.App.Shell.Studio.Tour;

/// <summary>
/// The Brilalin harp mark the tour's end card draws: its view box, the D and the wordmark's letters as
/// path data, and the frame at each moment. The mark's art is not in the repository: a blank placeholder
/// (an empty D and no letters), so every frame draws nothing.
/// </summary>
public static class BrilalinHarp
{
    /// <summary>X, Y, width and height of the mark's own coordinates.</summary>
    public static readonly (double X, double Y, double Width, double Height) ViewBox = (0, 0, 100, 40);

    /// <summary>The D first, then the letters, each as path data.</summary>
    public static readonly IReadOnlyList<string> Wordmark = ["M0,0"];

    /// <summary>The mark at <paramref name="t"/> seconds: the D at rest and filled, with no strings or letters.</summary>
    public static HarpFrame Frame(double t) =>
        new(Matrix3x2.Identity, Matrix3x2.Identity, 1, 0, [], [], []);
}
