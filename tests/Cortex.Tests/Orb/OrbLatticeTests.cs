/*
 * Runs three orb lattices through five simulated seconds at sixty steps a second and checks which
 * of them come to rest.
 */
using Cortex.Core.Appearance.Orb;

namespace Cortex.Tests.Orb;

public class OrbLatticeTests
{
    [Fact]
    public void A_field_at_rest_settles_or_is_left_only_breathing_while_a_live_one_keeps_running()
    {
        var frame = new OrbFrame(20, 20, 48);
        var entering = new OrbLattice(OrbActivity.Idle, reduced: false, entrance: true);
        var breathing = new OrbLattice(OrbActivity.Idle, reduced: false, entrance: false) { Breathes = true };
        var listening = new OrbLattice(OrbActivity.Listening, reduced: false, entrance: false);
        // Each pass is one 1/60 s step, so every lattice sees the same 300 clock values; the
        // entering one must finish its entrance inside that span for IsSettled to hold.
        for (var clock = 0.0; clock < 5; clock += 1.0 / 60)
        {
            entering.Advance(clock, null, frame);
            breathing.Advance(clock, null, frame);
            listening.Advance(clock, 0, frame);
        }

        Assert.True(entering.IsSettled);
        Assert.True(breathing.IsOnlyBreathing);
        Assert.False(breathing.IsSettled);
        Assert.False(listening.IsSettled);
    }
}
