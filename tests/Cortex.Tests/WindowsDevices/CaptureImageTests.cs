/*
 * Checks that CaptureImage.FitWithin shrinks a picture's size to fit a box, keeping its
 * proportions and never enlarging it.
 */
using Cortex.Windows.Capture;

namespace Cortex.Tests.WindowsDevices;

public sealed class CaptureImageTests
{
    [Fact]
    public void PicturesShrinkToFitButNeverGrow()
    {
        var wide = new CaptureImage(new byte[4], 2560, 1440);
        // 2560 by 1440 into a 1280 box halves both sides. A bigger box keeps the size, and a zero
        // width gives 0 by 0.
        Assert.Equal((1280, 720), wide.FitWithin(1280, 1280));
        Assert.Equal((2560, 1440), wide.FitWithin(4000, 4000));
        Assert.Equal((0, 0), new CaptureImage([], 0, 10).FitWithin(100, 100));
    }
}
