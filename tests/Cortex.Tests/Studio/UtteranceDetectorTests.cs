using Cortex.App.Shell;

namespace Cortex.Tests.Studio;

public class UtteranceDetectorTests
{
    private static short[] Silence(int ms) => new short[ms * 16];

    private static short[] Voice(int ms) => Enumerable.Range(0, ms * 16)
        .Select(i => (short)(8000 * Math.Sin(2 * Math.PI * 440 * i / UtteranceDetector.SampleRate)))
        .ToArray();

    [Fact]
    public void A_spoken_stretch_comes_out_once_whatever_the_buffer_size()
    {
        short[] audio = [.. Silence(1000), .. Voice(500), .. Silence(1000)];

        var whole = new UtteranceDetector(TimeSpan.FromMilliseconds(300)).Feed(audio);

        var chunked = new UtteranceDetector(TimeSpan.FromMilliseconds(300));
        var pieces = audio.Chunk(100).SelectMany(chunk => chunked.Feed(chunk)).ToList();

        var utterance = Assert.Single(whole);
        Assert.Equal(utterance, Assert.Single(pieces));
        // 240 ms of pre-roll, the half second of voice and the 300 ms of quiet it ended on.
        Assert.Equal((240 + 500 + 300) * 16, utterance.Length);
    }

    [Fact]
    public void A_blip_too_short_for_speech_is_dropped()
    {
        var detector = new UtteranceDetector(TimeSpan.FromMilliseconds(300));
        Assert.Empty(detector.Feed([.. Silence(1000), .. Voice(100), .. Silence(1000)]));
    }

    [Fact]
    public void Reset_drops_a_half_built_utterance()
    {
        var detector = new UtteranceDetector(TimeSpan.FromMilliseconds(300));
        detector.Feed([.. Silence(1000), .. Voice(400)]);
        detector.Reset();
        Assert.Empty(detector.Feed(Silence(1000)));
    }
}
