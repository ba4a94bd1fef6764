/*
 * Drives the push-to-talk controller end to end, from key presses to words in the front app, with
 * a live fake speech server, a fake microphone and fake typing and clipboard. The constructor
 * wires the controller the way the product does, with the route forced offline so every press goes
 * to the local speech server. Each test presses through Down and Up, which move the key gate
 * before telling the controller. The speech runs asynchronously, so tests then wait on the
 * controller's view, the landed list or the cue list.
 */
using Cortex.App.PushToTalk;
using Cortex.Core.Desktop.Capture;
using Cortex.Core.Desktop.Offline.LocalSpeech;
using Cortex.Core.Desktop.PushToTalk;

namespace Cortex.Tests.Dictation;

/// <summary>
/// The dictation key as AppServices.CreatePushToTalk joins it (the local Flux speech, the landing, cleanup,
/// the route and the hands-free preference), with the microphone, the desktop and the speech server outside.
/// Built here as it joins them: AppServices makes it over the PC's WASAPI microphone and UI Automation, which have no
/// stand-in seam and do not run off Windows.
/// </summary>
public sealed class DictationPressTests : IAsyncLifetime
{
    readonly FluxServer server = new();
    readonly FakeMic mic = new();
    readonly FakeHands hands = new();
    readonly CaptureKeyGate key = new();
    readonly ManualTime clock = new();
    readonly MemoryStore store = new();
    readonly List<PushToTalkLanded> landed = [];
    readonly List<PushToTalkCue> cues = [];
    readonly List<string> log = [];
    readonly PushToTalkController controller;
    /// <summary>
    /// Read through a lambda on every press, so a test can point later presses at a port where
    /// nothing listens.
    /// </summary>
    Uri speechAt;

    public DictationPressTests()
    {
        // The controller raises its events on the context it was made on: the UI's, run inline here.
        var before = SynchronizationContext.Current;
        // Installed only while the controller is built; the caller's context is then put back so
        // nothing else in the test run inherits it.
        SynchronizationContext.SetSynchronizationContext(new InlineContext());
        speechAt = server.Url;
        void Log(string line) { lock (log) log.Add(line); }
        // The same fake fills several landing roles, so its Typed and Copied lists show every way
        // the words left.
        var landing = new PushToTalkLanding(hands, hands, app => app == "Cortex", hands, key, null, Log);
        // Cleanup is fixed Off, so the words land as the speech server returned them.
        var cleanup = new PushToTalkCleanup(() => PushToTalkCleanupChoice.Off, _ => null, () => false, Log);
        var handsFree = new HandsFreePreference(store);
        controller = new PushToTalkController(
            new LocalFluxSpeech(() => speechAt, Log), mic, landing, new NoCall(),
            () => ["Cortex"], () => true, () => key.IsClosed, cleanup.FinalizeAsync, Log,
            handsFreeEnabled: () => handsFree.Enabled,
            route: new PushToTalkRoute(new UnreachableCloud(), workOffline: () => true),
            time: clock);
        SynchronizationContext.SetSynchronizationContext(before);
        controller.Landed += landed.Add;
        controller.Cue += cues.Add;
    }

    /// <summary>
    /// The gate moves first, so the controller's key-closed check already sees the new state when
    /// KeyChanged runs.
    /// </summary>
    void Down() { key.KeyDown(); controller.KeyChanged(true); }
    void Up() { key.KeyUp(); controller.KeyChanged(false); }

    /// <summary>Speaks into the open press until the speech server's words show live.</summary>
    async Task SpeakAsync()
    {
        await Wait.Until(() => controller.IsListening);
        mic.Speak();
        await Wait.Until(() => controller.View.LiveText == "hello");
    }

    [Fact]
    public async Task A_held_key_types_the_words_the_speech_server_heard_once_it_comes_up()
    {
        Down();
        await SpeakAsync();
        // Two seconds held before release make this a hold; the tap test releases with no time
        // passing and goes hands-free instead.
        clock.Advance(TimeSpan.FromSeconds(2));
        Up();

        await Wait.Until(() => landed.Count == 1);
        Assert.Equal(["hello world"], hands.Typed);
        Assert.Empty(hands.Copied);
        Assert.Equal((PushToTalkWay.Hold, LandingOutcome.Applied), (landed[0].Way, landed[0].Outcome));
        await Wait.Until(() => controller.View == PushToTalkView.Idle);
        Assert.Equal(1, mic.Stops);
        // The vocabulary list handed to the controller reaches the speech server as a keyterm
        // query parameter.
        Assert.Contains("keyterm=Cortex", server.Query);
        Assert.Equal([PushToTalkCue.Start, PushToTalkCue.Stop], cues);
    }

    [Fact]
    public async Task A_tap_keeps_the_microphone_open_until_the_key_is_pressed_again_and_then_lands()
    {
        Down();
        Up();
        Assert.True(controller.InHandsFree);
        await Wait.Until(() => controller.View.Phase == PushToTalkPhase.LockedListening);
        await SpeakAsync();
        Assert.Empty(hands.Typed);
        Assert.Equal(0, mic.Stops);

        Down();
        Up();
        await Wait.Until(() => landed.Count == 1);
        Assert.Equal(PushToTalkWay.HandsFree, landed[0].Way);
        Assert.Equal(["hello world"], hands.Typed);
        Assert.False(controller.InHandsFree);
        Assert.Equal(1, mic.Stops);
    }

    [Fact]
    public async Task A_cancelled_press_lands_nothing_and_a_press_with_no_speech_server_says_so()
    {
        Down();
        await SpeakAsync();
        // Escape while the key is still held; the later Up releases that press, and the next Down
        // starts a fresh one against the dead address.
        Assert.True(controller.CancelPresses("escape"));
        await Wait.Until(() => controller.View == PushToTalkView.Idle && mic.Stops == 1);
        Assert.Contains(PushToTalkCue.Cancel, cues);

        // The speech server on this PC is not running.
        speechAt = new Uri($"http://127.0.0.1:{Loopback.FreePort()}/");
        Up();
        Down();
        await Wait.Until(() => controller.View.Phase == PushToTalkPhase.Finished);
        // A press that cannot reach local speech finishes with this outcome, stops the microphone
        // and cues an error, but lands nothing.
        Assert.Equal(PushToTalkController.LocalSpeechDown, controller.View.Outcome);
        Assert.Equal(2, mic.Stops);
        Assert.Contains(PushToTalkCue.Error, cues);

        Assert.Empty(landed);
        Assert.Empty(hands.Typed);
        Assert.Empty(hands.Copied);
    }

    [Fact]
    public async Task The_words_are_copied_when_Cortex_is_in_front_or_typing_is_refused_and_lost_only_when_both_fail()
    {
        // A landing of its own with a silent log, called directly so each refusal can be set
        // between calls.
        var landing = new PushToTalkLanding(hands, hands, app => app == "Cortex", hands, key, null, _ => { });

        hands.Front = "Cortex";
        Assert.Equal(LandingOutcome.Copied, await landing.LandAsync("to cortex", CancellationToken.None));
        hands.Front = "notepad";
        hands.TypingRefused = true;
        Assert.Equal(LandingOutcome.Copied, await landing.LandAsync("refused", CancellationToken.None));
        hands.ClipboardRefused = true;
        // With typing and the clipboard both refused the result is null, and those words appear in
        // neither list.
        Assert.Null(await landing.LandAsync("lost", CancellationToken.None));

        Assert.Empty(hands.Typed);
        Assert.Equal(["to cortex", "refused"], hands.Copied);
    }

    public Task InitializeAsync() => Task.CompletedTask;

    public async Task DisposeAsync()
    {
        controller.Dispose();
        await server.DisposeAsync();
    }
}
