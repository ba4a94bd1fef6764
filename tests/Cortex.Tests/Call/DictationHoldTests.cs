using Cortex.App.Call;
using Cortex.Core.CallKey;
using Cortex.Core.Desktop.Capture;

namespace Cortex.Tests.Call;

public class DictationHoldTests
{
    /// <summary>The voice call under the hold: the outside thing the hold drives through its seam.</summary>
    sealed class Call : IDictationHoldCall
    {
        public bool IsUp { get; set; }
        public bool IsLive { get; set; }
        public bool IsMuted { get; set; }
        public bool Dictating { get; set; }
        public bool DictationWaiting { get; set; }
        public bool OfflineCommandsOn { get; set; }
        public bool Starts { get; set; } = true;
        public bool Settled { get; set; } = true;
        public int Toggles, HangUps, OfflineStops;

        public void StopOfflineCommands() => OfflineStops++;

        public bool StartInDictation()
        {
            if (!Starts) return false;
            IsUp = IsLive = Dictating = true;
            return true;
        }

        public void SetMuted(bool muted) => IsMuted = muted;

        public void ToggleDictation()
        {
            Toggles++;
            Dictating = !Dictating;
        }

        public void HangUp()
        {
            HangUps++;
            IsUp = IsLive = Dictating = false;
        }

        public bool CaptureSettled(TimeSpan quiet) => Settled;
    }

    static (DictationHold Hold, Call Call, CaptureKeyGate Gate, ManualTime Clock) Make(Func<bool> keyStillDown = null)
    {
        var call = new Call();
        var gate = new CaptureKeyGate();
        var clock = new ManualTime();
        return (new DictationHold(call, gate, () => true, keyStillDown, clock), call, gate, clock);
    }

    static void Press(DictationHold hold)
    {
        hold.KeyChanged(hold.Key.Press());
        hold.KeyMoved(true);
    }

    [Fact]
    public void Holding_the_key_starts_a_call_in_dictation_and_letting_go_winds_it_down()
    {
        var (hold, call, gate, clock) = Make();
        var changes = 0;
        hold.Changed += () => changes++;

        Press(hold);
        hold.Tick();
        Assert.False(hold.IsHolding);
        Assert.True(gate.IsClosed);

        clock.Advance(TimeSpan.FromMilliseconds(300));
        hold.Tick();
        Assert.True(hold.IsHolding);
        Assert.True(call.IsUp && call.Dictating);
        Assert.True(hold.ShowsPill);
        Assert.True(changes > 0);

        hold.LetGo();
        Assert.False(hold.IsHolding);
        Assert.False(gate.IsClosed);
        Assert.True(call.IsMuted);
        Assert.True(call.Dictating);
        Assert.True(hold.NeedsTicks);

        // The last words get their tail before dictation is stopped.
        clock.Advance(TimeSpan.FromSeconds(1));
        hold.Tick();
        Assert.True(call.Dictating);
        clock.Advance(TimeSpan.FromSeconds(1));
        hold.Tick();
        Assert.False(call.Dictating);
        Assert.Equal(1, call.Toggles);
        Assert.True(hold.IdleKeyCall);

        // Left idle and muted for a minute, the key's call is hung up.
        clock.Advance(DictationHold.IdleKeyCallFor);
        hold.Tick();
        Assert.Equal(1, call.HangUps);
        Assert.False(hold.NeedsTicks);
    }

    [Fact]
    public void A_tap_or_a_call_that_will_not_start_holds_nothing()
    {
        var (hold, call, _, clock) = Make();
        Press(hold);
        clock.Advance(TimeSpan.FromMilliseconds(100));
        hold.LetGo();
        clock.Advance(TimeSpan.FromSeconds(1));
        hold.Tick();
        Assert.False(call.IsUp);

        call.Starts = false;
        Press(hold);
        clock.Advance(TimeSpan.FromMilliseconds(300));
        hold.Tick();
        Assert.False(hold.IsHolding);
        Assert.False(hold.ShowsPill);
    }

    [Fact]
    public void Joining_hands_free_dictation_leaves_it_on_after_release()
    {
        var (hold, call, _, clock) = Make();
        call.IsUp = call.IsLive = call.Dictating = true;
        Press(hold);
        clock.Advance(TimeSpan.FromMilliseconds(300));
        hold.Tick();
        Assert.True(hold.IsHolding);

        hold.LetGo();
        clock.Advance(DictationHold.ReleaseCap);
        hold.Tick();
        Assert.True(call.Dictating);
        Assert.Equal(0, call.Toggles);
        Assert.True(hold.ShowsPill);
    }

    [Fact]
    public void Offline_commands_are_stopped_instead_of_dictating()
    {
        var (hold, call, _, clock) = Make();
        call.OfflineCommandsOn = true;
        Press(hold);
        clock.Advance(TimeSpan.FromMilliseconds(300));
        hold.Tick();
        Assert.Equal(1, call.OfflineStops);
        Assert.False(call.IsUp);
    }

    [Fact]
    public void A_release_the_system_missed_is_caught_after_two_up_readings()
    {
        var down = true;
        var (hold, call, gate, clock) = Make(() => down);
        Press(hold);
        clock.Advance(TimeSpan.FromMilliseconds(300));
        hold.Tick();
        Assert.True(hold.IsHolding);

        down = false;
        hold.Tick();
        Assert.True(hold.IsHolding);
        hold.Tick();
        Assert.False(hold.IsHolding);
        Assert.False(gate.IsClosed);
        Assert.True(call.IsMuted);
    }
}
