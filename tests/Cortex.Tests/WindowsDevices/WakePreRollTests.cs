/*
 * Checks that WakePreRoll keeps a short ring of recent microphone audio, replays it ahead of the
 * live microphone once capture starts, and judges whether a wake is still fresh.
 */
using Cortex.Core.Voice;
using Cortex.Core.WakeWord;

namespace Cortex.Tests.WindowsDevices;

public sealed class WakePreRollTests
{
    [Fact]
    public async Task CommandSaidDuringTheWakeReachesTheRecognizerFirst()
    {
        // 0.01 s of ring: 320 bytes.
        var preRoll = new WakePreRoll(TimeSpan.FromSeconds(0.01), TimeSpan.FromSeconds(5));
        // These 400 bytes overflow the 320-byte ring, dropping the oldest 80, so the ring starts
        // with 1s and ends with the 2s.
        preRoll.Hear(Enumerable.Repeat((byte)1, 300).ToArray());
        preRoll.Hear(Enumerable.Repeat((byte)2, 100).ToArray());
        var live = new SilentAudioDevice();
        var heard = new List<byte[]>();
        var mic = preRoll.Ahead(live);
        mic.Captured += (pcm, _) => heard.Add(pcm.ToArray());

        // Starting capture first delivers the whole ring as one buffer, then live audio follows as
        // it is fed. Take afterwards finds the ring empty.
        await mic.StartCaptureAsync(default);
        live.Feed([9, 9]);

        Assert.Equal(320, heard[0].Length);
        Assert.Equal(1, heard[0][0]);
        Assert.Equal(2, heard[0][^1]);
        Assert.Equal(new byte[] { 9, 9 }, heard[1]);
        Assert.Empty(preRoll.Take());
    }

    [Fact]
    public void WakeGoesStale()
    {
        var time = new ManualTime();
        var preRoll = new WakePreRoll(TimeSpan.FromSeconds(1), TimeSpan.FromSeconds(5), time);
        // Before any wake the pre-roll is not fresh.
        Assert.False(preRoll.IsFresh());
        preRoll.Woke();
        time.Advance(TimeSpan.FromSeconds(4));
        // A wake stays fresh for the second duration, 5 seconds: it is still fresh at 4 and stale
        // at 6.
        Assert.True(preRoll.IsFresh());
        time.Advance(TimeSpan.FromSeconds(2));
        Assert.False(preRoll.IsFresh());
    }
}
