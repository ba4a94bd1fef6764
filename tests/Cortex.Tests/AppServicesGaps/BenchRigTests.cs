using Cortex.App.Composition;
using Cortex.Core.Desktop.Offline;
using Cortex.Core.Desktop.Offline.LocalSpeech;
using Cortex.Core.Desktop.Rung0;
using Cortex.Core.Voice;
using Cortex.Wire;

namespace Cortex.Tests.AppServicesGaps;

public class BenchRigTests
{
    // Two utterances of speech, each closed by 800 ms of quiet (25,600 bytes at 32 bytes a ms).
    static Microphone TwoUtterances() => new(
        (3_200, 0.5), (25_600, 0.0), (6_400, 0.4), (25_600, 0.0));

    [Fact]
    public async Task A_bench_rig_drives_an_offline_session_through_its_recognizer_and_step()
    {
        var script = new Script("Copy that, please", "close the window");
        var steps = new List<FastIntent>();
        LocalFirstRecognizer? seen = null;
        var rig = new BenchRig(
            script,
            async (intent, real) =>
            {
                // The bench sees each step, then lets the desktop's own step run.
                steps.Add(intent);
                return await real();
            },
            (_, recognizer) => seen = recognizer);

        var hearing = new LocalFirstRecognizer(rig.OnDevice, new LocalSpeechSettings(new Uri("about:blank")), "en", TwoUtterances);
        var mouth = new Mouth();
        var ran = new List<string>();
        var session = new OfflineCommandSession(
            OfflineCommands.Shared, hearing, rig.Speaker?.Invoke(mouth) ?? mouth,
            // No desktop fast path here, so the desktop's step misses as AppServices' does.
            (intent, _, _) => rig.Step(intent, () => Task.FromResult<FastPathResult>(new FastPathResult.Miss("unsupported"))),
            DesktopPlatform.Windows);
        session.Ran += ran.Add;
        rig.SessionCreated(session, hearing);

        // The second command asks first; a no from the island leaves the window alone.
        session.Changed += state =>
        {
            if (state.Phase == OfflineSessionPhase.Asking) session.Answer(false);
        };
        var run = session.StartAsync();
        await Wait.Until(() => mouth.Said.Count == 3);
        session.Stop();
        await run.WaitAsync(TimeSpan.FromSeconds(5));

        Assert.Same(hearing, seen);
        Assert.Equal([3_200 + 25_600, 6_400 + 25_600], script.Lengths);
        Assert.Equal([new CopyText()], steps);
        Assert.Empty(ran);
        Assert.Equal(["I couldn't do that here.", "Should I close this window?", "Okay, I left it."], mouth.Said);
        Assert.False(session.IsActive);
    }
}
