/*
 * Checks that an offline command session handed to the endings twice is stopped only once, and
 * that finishing the endings waits for the session to end. A recognizer that never returns text
 * keeps the session listening until something stops it.
 */
using Cortex.App.WinUI.Bench;
using Cortex.Core.Desktop.Offline;
using Cortex.Core.Desktop.Offline.LocalSpeech;
using Cortex.Core.Desktop.Rung0;
using Cortex.Wire;

namespace Cortex.Tests.StartModes;

public sealed class OfflineSessionEndingsTests
{
    /// <summary>
    /// Answers every utterance with null, so no command is ever heard.
    /// </summary>
    sealed class Nothing : IOfflineRecognizer
    {
        public Task<string?> RecognizeAsync(ReadOnlyMemory<byte> pcm, string language, CancellationToken ct) =>
            Task.FromResult<string?>(null);
    }

    [Fact]
    public async Task A_session_handed_in_twice_is_stopped_once_and_exit_waits_until_it_has_ended()
    {
        // A microphone that only ever hears quiet, so the session listens until it is stopped.
        var hearing = new LocalFirstRecognizer(new Nothing(), new LocalSpeechSettings(new Uri("about:blank")), "en",
            () => new PcmMicrophone());
        var session = new OfflineCommandSession(OfflineCommands.Shared, hearing, new Mouth(),
            (_, _, _) => Task.FromResult<FastPathResult>(new FastPathResult.Miss("unsupported")), DesktopPlatform.Windows);
        // Not awaited, so the session keeps running while the endings are handed it.
        var run = session.StartAsync();
        var endings = new OfflineSessionEndings(true);

        endings.Ending(session);
        endings.Ending(session);
        // The timeout turns a finish that never returns into a failure instead of a hung test.
        await endings.FinishAsync().WaitAsync(TimeSpan.FromSeconds(10));

        Assert.True(session.HasEnded);
        Assert.Equal("stopped", session.State.Reason);
        // The session's own run also completes once it has been stopped.
        await run.WaitAsync(TimeSpan.FromSeconds(5));
    }
}
