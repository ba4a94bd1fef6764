using Cortex.Core.Desktop.Offline;
using Cortex.Core.Desktop.Offline.LocalSpeech;
using Cortex.Tests.Dictation;

namespace Cortex.Tests.Offline;

public sealed class LocalFirstRecognizerTests
{
    /// <summary>This PC's recognizer: it makes out the same words in every utterance.</summary>
    sealed class ThisPc : IOfflineRecognizer
    {
        public int Heard;

        public Task<string?> RecognizeAsync(ReadOnlyMemory<byte> pcm, string language, CancellationToken ct)
        {
            Heard++;
            return Task.FromResult<string?>("heard on this PC");
        }
    }

    [Fact]
    public async Task An_utterance_is_heard_by_the_speech_server_while_it_answers_and_on_this_pc_once_it_does_not()
    {
        var server = new FluxServer();
        var thisPc = new ThisPc();
        var mic = new FakeMeetingMic();
        await using var hearing = new LocalFirstRecognizer(thisPc, new LocalSpeechSettings(server.Url), "en", () => mic);

        // Speech, then 800 ms of quiet (25,600 bytes at 32 bytes a ms), ends an utterance.
        var first = hearing.NextAsync(CancellationToken.None);
        mic.Say(3_200, 0.5);
        mic.Say(25_600, 0.0);
        Assert.Equal("hello world", await first.WaitAsync(TimeSpan.FromSeconds(10)));
        Assert.True(server.Frames > 0);
        Assert.Equal(0, thisPc.Heard);

        await server.DisposeAsync();
        var second = hearing.NextAsync(CancellationToken.None);
        mic.Say(3_200, 0.5);
        mic.Say(25_600, 0.0);
        Assert.Equal("heard on this PC", await second.WaitAsync(TimeSpan.FromSeconds(10)));
        Assert.Equal(1, thisPc.Heard);
    }
}
