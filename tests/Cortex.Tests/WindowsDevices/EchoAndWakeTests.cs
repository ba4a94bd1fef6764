/*
 * Checks the small rules around echo cancelling and wake words. WebRtcEchoCanceller reports why it
 * can't be created, and FrameSplitter cuts far-end audio into fixed frames. SherpaKwsModel needs
 * its full set of files, and SherpaKeywordSpotter leaves the microphone closed when its model is
 * missing.
 */
using Cortex.Core.Audio;
using Cortex.Windows.Audio.Echo;
using Cortex.Windows.WakeWord;

namespace Cortex.Tests.WindowsDevices;

public sealed class EchoAndWakeTests
{
    [Fact]
    public void EchoCancellerSaysWhyItIsUnavailable()
    {
        // Each refusal returns null and puts a short reason code in the out value: first an
        // unsupported rate, then a negative second argument, then a missing native library.
        Assert.Null(WebRtcEchoCanceller.TryCreateEchoOnly(22_050, 100, out var rate));
        Assert.Equal("rate_unsupported", rate);
        Assert.Null(WebRtcEchoCanceller.TryCreateEchoOnly(16_000, -1, out var hold));
        Assert.Equal("hold_negative", hold);
        // No native AEC library beside the tests.
        Assert.Null(WebRtcEchoCanceller.TryCreateEchoOnly(16_000, 100, out var missing));
        Assert.Equal("library_missing", missing);
    }

    [Fact]
    public void FarEndIsCutInto10msFrames()
    {
        // A frame is 320 bytes at 16 kHz. 200 bytes give no frame yet. Adding 500 makes 700, which
        // gives two frames with 60 left over, and those 60 plus 260 make one more.
        var splitter = new FrameSplitter(WebRtcEchoCanceller.FrameBytes(16_000));
        Assert.Empty(splitter.Take(new byte[200]));
        var frames = splitter.Take(new byte[500]);
        Assert.Equal(2, frames.Count);
        Assert.All(frames, frame => Assert.Equal(320, frame.Length));
        Assert.Single(splitter.Take(new byte[260]));
    }

    [Fact]
    public void SpotterNeedsEveryModelFile()
    {
        var folder = Directory.CreateTempSubdirectory().FullName;
        try
        {
            // Empty files are accepted, but with the joiner still absent, In returns null.
            foreach (var name in new[] { "encoder-epoch-12.onnx", "decoder-epoch-12.onnx", "tokens.txt", "keywords.txt" })
                File.WriteAllText(Path.Combine(folder, name), "");
            Assert.Null(SherpaKwsModel.In(folder));
            File.WriteAllText(Path.Combine(folder, "joiner-epoch-12.onnx"), "");
            var model = SherpaKwsModel.In(folder);
            Assert.NotNull(model);
            Assert.EndsWith("joiner-epoch-12.onnx", model.Joiner);
            // A folder that doesn't exist gives null as well.
            Assert.Null(SherpaKwsModel.In(Path.Combine(folder, "absent")));
        }
        finally
        {
            Directory.Delete(folder, true);
        }
    }

    [Fact]
    public async Task SpotterWithoutItsModelLeavesTheMicrophoneShut()
    {
        var lines = new List<string>();
        var mic = new FakeMic();
        // The folder doesn't exist, so Start logs a line beginning "[wake] keyword model missing"
        // and never starts the microphone.
        await using var spotter = new SherpaKeywordSpotter(Path.Combine(Path.GetTempPath(), "no-such-kws"), mic, lines.Add);
        spotter.Start();
        Assert.Equal(0, mic.Starts);
        Assert.Contains(lines, line => line.StartsWith("[wake] keyword model missing"));
        // ToFloats reads little-endian 16-bit samples scaled by 32768, so 0x4000 becomes 0.5 and
        // 0x8000 becomes -1.
        Assert.Equal([0.5f, -1f], SherpaKeywordSpotter.ToFloats([0x00, 0x40, 0x00, 0x80]));
    }
}
