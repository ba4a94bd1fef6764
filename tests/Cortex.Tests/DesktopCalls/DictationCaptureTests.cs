using System.Collections.Concurrent;
using Cortex.Core.Desktop.Capture;
using Cortex.Tests.CallSession;

namespace Cortex.Tests.DesktopCalls;

public class DictationCaptureTests
{
    /// <summary>
    /// The agent's start_dictation on a live call reaches the capture and tools AppServices.CreateEngine joins to the
    /// call, and the capture's answer goes back as its tool_result. AppServices types through UI Automation
    /// (UiaHands), which has no stand-in and does not run off Windows: here desktop control is off and the start is
    /// refused with why; the typing itself is the capture's, in the tests below.
    /// </summary>
    [Fact]
    public async Task The_agents_start_dictation_reaches_the_calls_capture_which_refuses_it_with_desktop_control_off()
    {
        await using var rig = new CallRig();
        await rig.LiveAsync();

        await rig.Server.SendAsync(new { type = "function_call", id = "f1", name = "start_dictation", arguments = new { } });
        // CallRig.Until reads the server's frames under the screen's turn lock, so the look cannot
        // interleave with a post from the socket.
        await CallRig.Until(() => rig.Server.Types.Contains("tool_result"), "the tool's answer");
        var answer = rig.Server.Last("tool_result");
        Assert.Equal("f1", answer.GetProperty("id").GetString());
        Assert.Equal("desktop-control-off", answer.GetProperty("result").GetProperty("error").GetString());
        // A refused start reports no dictation state to the server.
        Assert.DoesNotContain("dictation_state", rig.Server.Types);
    }

    [Fact]
    public async Task Typing_waits_while_the_dictation_key_is_down_then_goes_in_order()
    {
        var desk = new Desk();
        var time = new ManualTime();
        var keys = new CaptureKeyGate();
        var states = new ConcurrentQueue<DictationState>();
        var capture = new CaptureController(desk, desk, states.Enqueue, () => null, () => [], () => false, _ => { }, keys, time);

        // The key is held before both inserts arrive, so both queue behind the gate.
        keys.KeyDown();
        capture.Receive("d1", "insert", "hello");
        capture.Receive("d2", "insert", "world");
        // Waiting above zero shows the controller is parked on the manual clock. That way, the
        // empty Typed check below is not a race against typing.
        await Wait.Until(() => time.Waiting > 0);
        Assert.Empty(desk.Typed);
        // With inputs still pending, a zero-length settle check is false.
        Assert.False(capture.Settled(TimeSpan.Zero));

        keys.KeyUp();
        // Advancing by exactly HoldPoll lets the next poll see the key up. The two inputs then
        // type in the order they were received.
        time.Advance(CaptureController.HoldPoll);
        await Wait.Until(() => states.Count(state => state.Status == "typed") == 2);
        Assert.Equal(["hello", "world"], desk.Typed);
    }

    [Fact]
    public async Task An_input_that_only_repeats_what_Cortex_said_is_dropped_and_a_word_inside_hers_is_not()
    {
        var desk = new Desk();
        var states = new ConcurrentQueue<DictationState>();
        var capture = new CaptureController(desk, desk, states.Enqueue, () => null,
            () => ["I don't know yet. Shall I write that down?"], () => false, _ => { }, new CaptureKeyGate());

        // These words repeat part of the agent's line and are dropped as agent_echo. "No" appears
        // there only as letters inside "know", so it is typed.
        capture.Receive("e1", "insert", "Write that down.");
        capture.Receive("e2", "insert", "No");
        await Wait.Until(() => states.Count == 2);

        Assert.Equal(new DictationState("e1", "dropped", "notepad", "agent_echo"), states.First());
        Assert.Equal(new DictationState("e2", "typed", "notepad", null), states.Last());
        Assert.Equal(["No"], desk.Typed);
    }

    [Fact]
    public async Task Only_the_latest_typing_is_taken_back_and_an_undo_with_nothing_left_fails()
    {
        var desk = new Desk();
        var states = new ConcurrentQueue<DictationState>();
        var capture = new CaptureController(desk, desk, states.Enqueue, () => null, () => [], () => false, _ => { }, new CaptureKeyGate());

        // Traced: "Dear Sam," is 9 characters. "thanks\r\nso much" is 6 + 1 for the line break + 7
        // = 14. Deleting d1 fails because d2 is the latest. u1 then erases 14, u2 erases 9, and u3
        // finds nothing left.
        capture.Receive("d1", "insert", "Dear Sam,");
        capture.Receive("d2", "insert", "thanks\r\nso much");
        capture.Receive("d1", "delete", "");
        capture.Receive("u1", "undo", "");
        capture.Receive("u2", "undo", "");
        capture.Receive("u3", "undo", "");
        // Six inputs give six states, one each, whether typed, erased or failed.
        await Wait.Until(() => states.Count == 6);

        Assert.Equal(
            ["d1 typed", "d2 typed", "d1 failed not_latest", "u1 erased", "u2 erased", "u3 failed nothing_to_undo"],
            states.Select(state => $"{state.Id} {state.Status} {state.Why}".TrimEnd()));
        // A line break typed as \r\n is one character to take back.
        Assert.Equal([14, 9], desk.Erased);
    }

    /// <summary>The desktop: notepad in front, taking every key pressed.</summary>
    sealed class Desk : ICaptureIO, ICaptureReach
    {
        public ConcurrentQueue<string> Typed { get; } = new();

        public ConcurrentQueue<int> Erased { get; } = new();

        public Task<bool> TypeAsync(string text, CancellationToken ct)
        {
            Typed.Enqueue(text);
            return Task.FromResult(true);
        }

        public Task<bool> EraseAsync(int characters, CancellationToken ct)
        {
            Erased.Enqueue(characters);
            return Task.FromResult(true);
        }

        /// <summary>
        /// Every reach returns notepad, which becomes the target named in each reported state.
        /// </summary>
        public Task<CaptureTarget?> ReachAsync(CancellationToken ct) => Task.FromResult<CaptureTarget?>(new CaptureTarget("notepad", null));
    }
}
