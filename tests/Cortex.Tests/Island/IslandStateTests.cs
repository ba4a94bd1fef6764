/*
 * Checks how an IslandState and a CortexMode become the orb's glow and mode through
 * DockedOrbLiveMode. It also checks how DockedOrbShows turns these into an activity with a level,
 * and when the orb says it needs you. States are built from IslandState.Idle with with-expressions
 * and one shared live meeting.
 */
using Cortex.App.Island;
using Cortex.App.Modes;
using Cortex.Core.Appearance.Orb;

namespace Cortex.Tests.Island;

public class IslandStateTests
{
    /// <summary>
    /// A live meeting record: mic on, not finishing and not reconnecting, so it is still recording.
    /// </summary>
    private static readonly IslandRecording Meeting = new(DateTimeOffset.UnixEpoch, MicOff: false, ActiveSpeaker: false, Finishing: false, Reconnecting: false);

    [Fact]
    public void The_orb_takes_the_colour_of_the_live_work_that_leads()
    {
        var recording = IslandState.Idle with { Meeting = Meeting };
        Assert.Equal(OrbGlow.Crimson, DockedOrbLiveMode.Of(recording, CortexMode.Off).Glow);
        // Dictation leads a recording meeting, so amber replaces crimson.
        Assert.Equal(OrbGlow.Amber, DockedOrbLiveMode.Of(recording with { Dictating = true }, CortexMode.Off).Glow);
        // A call in Translate mode glows indigo.
        Assert.Equal(OrbGlow.Indigo, DockedOrbLiveMode.Of(IslandState.Idle with { InCall = true }, CortexMode.Translate).Glow);
        // A meeting on its way to a summary no longer colours the orb.
        Assert.Equal(OrbGlow.Off, DockedOrbLiveMode.Of(IslandState.Idle with { Meeting = Meeting with { Finishing = true } }, CortexMode.Off).Glow);
        // Dictation shown below the island keeps a call from colouring it.
        Assert.Null(DockedOrbLiveMode.Of(IslandState.Idle with { InCall = true, DictationBelow = true }, CortexMode.Translate).Mode);
    }

    [Fact]
    public void The_orb_shows_dictation_a_live_call_or_the_call_state()
    {
        var paused = IslandState.Idle with { Dictating = true, CapturePaused = true };
        var (activity, level) = DockedOrbShows.Activity(paused, DockedOrbLiveMode.Of(paused, CortexMode.Off), dictationHears: null);
        Assert.Equal(OrbActivity.Listening, activity);
        // Paused dictation still reads as listening, but its level is NaN, so no level is drawn.
        Assert.True(double.IsNaN(level));

        var call = IslandState.Idle with { InCall = true, OrbLevel = 0.4 };
        // A call that is only listening gives NaN even with an OrbLevel of 0.4; the level passes
        // through only while speaking.
        Assert.Equal((OrbActivity.Listening, double.NaN), DockedOrbShows.Activity(call, DockedOrbLiveMode.Of(call, CortexMode.Off), null));
        var speaking = call with { Activity = OrbActivity.Speaking };
        Assert.Equal((OrbActivity.Speaking, 0.4), DockedOrbShows.Activity(speaking, DockedOrbLiveMode.Of(speaking, CortexMode.Off), null));

        Assert.True(DockedOrbShows.NeedsYou(IslandState.Idle, waitingCard: true, callShown: false));
        // A waiting card needs you unless the call is shown.
        Assert.False(DockedOrbShows.NeedsYou(IslandState.Idle, waitingCard: true, callShown: true));
    }
}
