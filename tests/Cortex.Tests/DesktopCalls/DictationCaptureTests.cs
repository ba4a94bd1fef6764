using System.Collections.Concurrent;
using Cortex.Core.Desktop.Capture;
using Cortex.Core.Voice.ClientTools;
using Cortex.Tests.CallSession;

namespace Cortex.Tests.DesktopCalls;

public class DictationCaptureTests
{
    /// <summary>
    /// The agent starts dictation on a live call, its dictation input is typed into the program in
    /// front and each outcome goes back as dictation_state; joined as AppServices.CreateCapture and
    /// CreateClientTools join the capture, its tools and the call (there over UI Automation, which does not run off
    /// Windows).
    /// </summary>
    [Fact]
    public async Task The_agent_starts_dictation_and_its_words_are_typed_into_the_program_in_front()
    {
        await using var rig = new CallRig();
        await rig.LiveAsync();
        var engine = rig.Engine!;
        var desk = new Desk();
        var capture = new CaptureController(desk, desk, engine.SendDictationState, () => null,
            () => [engine.State.AgentText], () => false, _ => { }, new CaptureKeyGate());
        engine.DictationInputReceived += input => capture.Receive(input.Id, input.Op, input.Text);
        capture.Changed += engine.SetCapture;
        var tools = new ClientToolDispatcher([new StartDictationTool(capture), new StopDictationTool(capture)], null, _ => { });
        engine.FunctionCallRequested += request =>
            _ = tools.DispatchAsync(request.Id, request.Name, request.ArgumentsJson, default, engine);

        await rig.Server.SendAsync(new { type = "function_call", id = "f1", name = "start_dictation", arguments = new { } });
        await CallRig.Until(() => rig.Server.Types.Contains("tool_result"), "the tool's answer");
        var started = rig.Server.Last("tool_result").GetProperty("result");
        Assert.True(started.GetProperty("dictating").GetBoolean());
        Assert.Equal("notepad", started.GetProperty("app").GetString());
        Assert.Equal("started", rig.Server.Last("dictation_state").GetProperty("status").GetString());
        Assert.Equal(new CaptureIndicator("notepad", false, ""), engine.State.Capture);

        await rig.Server.SendAsync(new { type = "dictation_input", id = "d1", op = "insert", text = "Dear Sam," });
        await CallRig.Until(() => rig.Server.Types.Count(type => type == "dictation_state") == 2, "the typed input");
        var typed = rig.Server.Last("dictation_state");
        Assert.Equal("d1", typed.GetProperty("id").GetString());
        Assert.Equal("typed", typed.GetProperty("status").GetString());
        Assert.Equal(["Dear Sam,"], desk.Typed);

        await rig.Server.SendAsync(new { type = "function_call", id = "f2", name = "stop_dictation", arguments = new { } });
        await CallRig.Until(() => rig.Server.Types.Count(type => type == "tool_result") == 2, "the stop");
        Assert.True(rig.Server.Last("tool_result").GetProperty("result").GetProperty("stopped").GetBoolean());
        Assert.Equal("stopped", rig.Server.Last("dictation_state").GetProperty("status").GetString());
        Assert.Null(engine.State.Capture);
    }

    [Fact]
    public async Task Typing_waits_while_the_dictation_key_is_down_then_goes_in_order()
    {
        var desk = new Desk();
        var time = new ManualTime();
        var keys = new CaptureKeyGate();
        var states = new ConcurrentQueue<DictationState>();
        var capture = new CaptureController(desk, desk, states.Enqueue, () => null, () => [], () => false, _ => { }, keys, time);

        keys.KeyDown();
        capture.Receive("d1", "insert", "hello");
        capture.Receive("d2", "insert", "world");
        await Wait.Until(() => time.Waiting > 0);
        Assert.Empty(desk.Typed);
        Assert.False(capture.Settled(TimeSpan.Zero));

        keys.KeyUp();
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

        capture.Receive("d1", "insert", "Dear Sam,");
        capture.Receive("d2", "insert", "thanks\r\nso much");
        capture.Receive("d1", "delete", "");
        capture.Receive("u1", "undo", "");
        capture.Receive("u2", "undo", "");
        capture.Receive("u3", "undo", "");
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

        public Task<CaptureTarget?> ReachAsync(CancellationToken ct) => Task.FromResult<CaptureTarget?>(new CaptureTarget("notepad", null));
    }
}
