using Cortex.App.PushToTalk;
using Cortex.Tests.CallSession;

namespace Cortex.Tests.PushToTalk;

public sealed class PushToTalkCallTests
{
    [Fact]
    public async Task The_dictation_key_reads_and_mutes_the_call_pages_call()
    {
        await using var rig = new CallRig();
        var ptt = new PushToTalkCall(rig.Call, () => true, () => { });
        Assert.False(ptt.IsUp);
        Assert.False(ptt.CodingTourListens || ptt.BoothListens);

        await rig.LiveAsync();
        Assert.True(ptt.IsUp);
        Assert.False(ptt.IsMuted);

        // The request stands ahead of the page until the call reports it, then the page's own flag rules.
        ptt.SetMicMuted(true);
        Assert.True(ptt.IsMuted);
        await CallRig.Until(() => rig.Call.IsMuted, "the mute");
        rig.Call.ToggleMute(Cortex.App.Call.ToggleSource.Button);
        await CallRig.Until(() => !rig.Call.IsMuted, "the page's unmute");
        Assert.False(ptt.IsMuted);
    }
}
