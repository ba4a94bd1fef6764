/*
 * Tests LocalFirstRecognizer: each utterance goes to the speech server while it answers, and falls
 * back to the on-device Script when the server is gone or errs. Each Microphone is built from
 * (length, level) chunks, with level 0.0 for silence. The on-device Lengths show that the fallback
 * got an utterance's chunk plus the silence after it as one piece of audio.
 */
using Cortex.Core.Desktop.Offline;
using Cortex.Core.Desktop.Offline.LocalSpeech;
using Cortex.Tests.AppServicesParts;
using Cortex.Tests.Dictation;

namespace Cortex.Tests.Offline;

public class OfflineListeningTests
{
    [Fact]
    public async Task An_utterance_is_heard_by_the_speech_server_while_it_answers_and_on_this_pc_once_it_is_gone()
    {
        var server = new FluxServer();
        var onDevice = new Script("open notepad");
        await using var hearing = new LocalFirstRecognizer(onDevice, new LocalSpeechSettings(server.Url), "en",
            () => new Microphone((3_200, 0.5), (25_600, 0.0), (6_400, 0.5), (25_600, 0.0)));

        // While the server is up it supplies "hello world" for the first utterance, and the
        // on-device recognizer is given nothing.
        Assert.Equal("hello world", await hearing.NextAsync(CancellationToken.None).WaitAsync(TimeSpan.FromSeconds(10)));
        Assert.Empty(onDevice.Lengths);

        await server.DisposeAsync();
        Assert.Equal("open notepad", await hearing.NextAsync(CancellationToken.None).WaitAsync(TimeSpan.FromSeconds(10)));
        // With the server disposed, the second utterance goes to the device as one length: 6,400
        // plus 25,600 is 32,000.
        Assert.Equal([6_400 + 25_600], onDevice.Lengths);
    }

    [Fact]
    public async Task An_utterance_the_speech_server_errs_on_is_heard_on_this_pc()
    {
        await using var server = new FluxServer { Errs = true };
        var onDevice = new Script("open notepad");
        await using var hearing = new LocalFirstRecognizer(onDevice, new LocalSpeechSettings(server.Url), "en",
            () => new Microphone((3_200, 0.5), (25_600, 0.0)));

        Assert.Equal("open notepad", await hearing.NextAsync(CancellationToken.None).WaitAsync(TimeSpan.FromSeconds(10)));
        // The server got one frame before erring, and the whole utterance, 3,200 plus 25,600, was
        // then recognized on the device.
        Assert.Equal(1, server.Frames);
        Assert.Equal([3_200 + 25_600], onDevice.Lengths);
    }
}
