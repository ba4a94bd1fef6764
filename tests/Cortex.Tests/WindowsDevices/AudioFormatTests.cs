/*
 * Checks that PcmTo16kMono turns device audio of any given rate, channel count, bit depth and
 * sample kind into 16 kHz mono 16-bit samples. It also checks that Peak reads back the loudest
 * level, and that unreadable formats are refused.
 */
using Cortex.Windows.Audio;

namespace Cortex.Tests.WindowsDevices;

public sealed class AudioFormatTests
{
    [Fact]
    public void DeviceSoundBecomes16kMonoWithoutSeams()
    {
        // 48 kHz stereo float: left 0.5, right -0.25 averages to 0.125; three input frames make one output sample.
        var converter = new PcmTo16kMono(48_000, 2, 32, isFloat: true);
        // This is 480 frames of 8 bytes, each frame holding two 4-byte float channels.
        var input = new byte[480 * 8];
        for (var i = 0; i < 480; i++)
        {
            BitConverter.TryWriteBytes(input.AsSpan(i * 8, 4), 0.5f);
            BitConverter.TryWriteBytes(input.AsSpan(i * 8 + 4, 4), -0.25f);
        }
        // Each call gives 160 samples of 2 bytes. Checking the second call shows that nothing is
        // lost or doubled at the seam between buffers.
        var first = converter.Convert(input);
        var second = converter.Convert(input);
        Assert.Equal(160 * 2, first.Length);
        Assert.Equal(160 * 2, second.Length);
        // 0.125 × 32767 rounds to 4096, and Peak reads that back as 0.125 to three places.
        Assert.Equal((short)Math.Round(0.125 * 32767), BitConverter.ToInt16(second, 0));
        Assert.Equal(0.125, PcmTo16kMono.Peak(second), 3);

        // 44.1 kHz in odd-sized buffers still adds up to one second at 16 kHz.
        var uneven = new PcmTo16kMono(44_100, 1, 16, isFloat: false);
        var total = 0;
        // 441 + 1000 + 20,000 + 22,659 = 44,100 samples, one second of input, so about 16,000
        // samples come out, give or take one.
        foreach (var size in new[] { 441, 1000, 20_000, 22_659 })
            total += uneven.Convert(new byte[size * 2]).Length / 2;
        Assert.InRange(total, 15_999, 16_001);
    }

    [Fact]
    public void UnreadFormatsAreRefused()
    {
        // 24-bit integer audio is refused as unsupported, and zero channels as out of range.
        Assert.Throws<NotSupportedException>(() => new PcmTo16kMono(48_000, 2, 24, isFloat: false));
        Assert.Throws<ArgumentOutOfRangeException>(() => new PcmTo16kMono(48_000, 0, 16, isFloat: false));
        // At 16 kHz stereo 16-bit, 3 bytes are less than one 4-byte frame and give an empty
        // result.
        Assert.Empty(new PcmTo16kMono(16_000, 2, 16, false).Convert(new byte[3]));
    }
}
