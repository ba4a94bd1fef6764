using Cortex.App.Screens;
using Cortex.App.Settings;
using Cortex.Core.Desktop.Offline.VoiceRuntime;

namespace Cortex.Tests.Screens;

public sealed class VoiceRuntimeScreensTests
{
    [Fact]
    public async Task Each_state_stands_the_runtime_card_where_it_names()
    {
        Assert.StartsWith("unknown voice runtime state 'nope'", VoiceRuntimeScreens.Show("nope", null));

        Assert.Null(VoiceRuntimeScreens.Show("set-up", null));
        using (var card = new VoiceRuntimeViewModel(VoiceRuntimeScreens.Shown))
            Assert.Equal((VoiceRuntimeText.NoFolder, true), (card.StatusLine, card.ActionPicksFolder));

        Assert.Null(VoiceRuntimeScreens.Show("starting", null));
        var starting = VoiceRuntimeScreens.Shown;
        await Wait.Until(() => starting.Progress?.Step == VoiceRuntimeStep.Starting);
        Assert.Equal(VoiceRuntimeCallOffer.Starting, starting.CallOffer);

        Assert.Null(VoiceRuntimeScreens.Show("speech-server-first", null));
        var first = VoiceRuntimeScreens.Shown;
        await Wait.Until(() => first.Failure == VoiceRuntimeFailure.SpeechServerDown);
        using (var card = new VoiceRuntimeViewModel(first))
            Assert.Equal(VoiceRuntimeText.SpeechServerDown, card.StatusLine);

        Assert.Null(VoiceRuntimeScreens.Show("running", null));
        var running = VoiceRuntimeScreens.Shown;
        await Wait.Until(() => running.LastStart is not null);
        using (var card = new VoiceRuntimeViewModel(running))
            Assert.Equal("Ready", card.StatusLine);

        VoiceRuntimeScreens.Hide(null);
        Assert.Null(VoiceRuntimeScreens.Shown);
    }
}
