using System.Globalization;

namespace Cortex.Core.Desktop.Offline.PhotoBooth;

/// <summary>Whether this PC can run the photo booth, and if not, why, in a sentence.</summary>
public static class PhotoBoothFit
{
    /// <summary>The memory the booth's models need.</summary>
    public const double LeastRamGb = 12;

    public const string NoCamera = "The photo booth needs a camera, and this PC doesn't have one.";
    public const string NoGpu = "The photo booth needs a graphics card that can run its model.";

    /// <summary>
    /// Why the booth can't run here, or null when it can. An unknown camera or graphics card
    /// (null) does not count against it.
    /// </summary>
    public static string? Why(bool? camera, double ramGb, bool? gpuRuntime)
    {
        if (camera == false) return NoCamera;
        if (ramGb < LeastRamGb)
            return string.Create(CultureInfo.InvariantCulture,
                $"The photo booth needs {LeastRamGb:0} GB of memory; this PC has {ramGb:0.#} GB.");
        if (gpuRuntime == false) return NoGpu;
        return null;
    }
}
