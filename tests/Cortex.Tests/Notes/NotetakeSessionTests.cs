/*
 * Tests for the notetake session run end to end against in-process fakes: Agent plays the voice
 * agent's socket and Minter plays session minting. Each test builds a session through Session,
 * then drives it by raising agent frames and microphone audio. It then checks the frames the
 * client sent, the audio frames counted and the session state. The agent's reply to a finalizing
 * stop is what lets EndAsync finish as saved, so each test speaks in protocol order: started, then
 * segments and notes, then stop.
 */
using System.Text.Json.Nodes;
using Cortex.App.Pages.Notes;
using Cortex.Core.Features.Notetake;
using Cortex.Core.Sessions.Notetake;
using Cortex.Core.Voice;

namespace Cortex.Tests.Notes;

public sealed class NotetakeSessionTests
{
    /// <summary>The voice agent's end of the socket: it records what the client sent and says what the test says.</summary>
    private sealed class Agent : IVoiceSocket
    {
        /// <summary>
        /// Every text frame the client sent, parsed and kept in order; Types reads their "type"
        /// fields so a test can check the protocol sequence.
        /// </summary>
        public readonly List<JsonObject> Sent = [];
        public int AudioFrames;
        public IReadOnlyDictionary<string, string>? Headers;
        /// <summary>
        /// When true, a stop frame with finalize true is answered at once with notetake.saved,
        /// which lets the session end as saved without a real agent.
        /// </summary>
        public bool SavesOnStop = true;
        /// <summary>
        /// Makes ConnectAsync throw as a refused connection would, before Headers is recorded.
        /// </summary>
        public bool Refuses;

        public event Action<string>? TextReceived;
        /// <summary>
        /// Binary from the agent is never raised because add and remove do nothing, so the session
        /// under test never receives agent audio.
        /// </summary>
        public event Action<byte[]>? BinaryReceived { add { } remove { } }
        public event Action<string?>? Closed;

        /// <summary>
        /// Raises TextReceived synchronously, so the session has handled the frame by the time Say
        /// returns.
        /// </summary>
        public void Say(string json) => TextReceived?.Invoke(json);

        public Task ConnectAsync(Uri url, IReadOnlyDictionary<string, string> headers, CancellationToken ct)
        {
            if (Refuses) throw new HttpRequestException("refused");
            Headers = headers;
            return Task.CompletedTask;
        }

        public Task SendTextAsync(string text, CancellationToken ct = default)
        {
            var frame = (JsonObject)JsonNode.Parse(text)!;
            Sent.Add(frame);
            // All three conditions must hold: a stop without finalize, or any stop while
            // SavesOnStop is false, gets no saved reply.
            if ((string?)frame["type"] == "notetake.stop" && (bool?)frame["finalize"] == true && SavesOnStop)
                Say("""{"type":"notetake.saved"}""");
            return Task.CompletedTask;
        }

        public Task SendBinaryAsync(ReadOnlyMemory<byte> bytes, CancellationToken ct = default)
        {
            AudioFrames++;
            return Task.CompletedTask;
        }

        public Task CloseAsync()
        {
            // Raises Closed with a null reason; the third test uses this to drop the line from the
            // agent's side.
            Closed?.Invoke(null);
            return Task.CompletedTask;
        }

        public ValueTask DisposeAsync() => ValueTask.CompletedTask;

        public IEnumerable<string?> Types => Sent.Select(frame => (string?)frame["type"]);
    }

    /// <summary>The API's session minting: hands out one session, or fails like a server that is down.</summary>
    private sealed class Minter(bool down = false) : ICallMinter
    {
        /// <summary>
        /// Always mints session "v1" with token "tok", which the first test expects to see as the
        /// header "Bearer tok"; when down it fails with an HttpRequestException instead.
        /// </summary>
        public Task<MintedSession> MintAsync(string purpose, CancellationToken ct) =>
            down ? Task.FromException<MintedSession>(new HttpRequestException("503")) : Task.FromResult(new MintedSession("v1", "tok", false));
    }

    /// <summary>
    /// Each call builds a new session around the same Agent and Microphone, so the test can inspect
    /// them afterwards. All sessions share one endpoint with Meeting set.
    /// </summary>
    private static NotetakeSession Session(Agent agent, Microphone mic, bool down = false) =>
        new(() => agent, mic, new Minter(down), new NotetakeService(new AssistantApi().Api()),
            new NotetakeSessionOptions(new Uri("wss://agent.example.test/")) { Meeting = true });

    [Fact]
    public async Task A_meeting_records_through_the_voice_agent_and_ends_saved()
    {
        var agent = new Agent();
        var mic = new Microphone();
        var store = new MemoryStore();
        // Marks the meeting disclosure as already accepted so BeginMeeting starts without asking;
        // marshal runs callbacks inline, so state changes land before the next line.
        store.SetString(NotetakeViewModel.MeetingDisclosureKey, "true");
        var notes = new NotetakeViewModel(() => Session(agent, mic), store, marshal: run => run(),
            meetings: () => Session(agent, mic), meetingEntry: () => MeetingEntry.Begins);
        string? saved = null;
        notes.MeetingSaved += id => saved = id;

        notes.BeginMeeting();
        // BeginMeeting returns no task, so the test waits for capture to begin before speaking as
        // the agent.
        await Wait.Until(() => mic.Capturing);
        Assert.Equal("Bearer tok", agent.Headers!["Authorization"]);
        agent.Say("""{"type":"notetake.started","session_id":"m7"}""");
        // One 640-byte chunk at level 0.5 reaches the agent as exactly one audio frame, as
        // asserted below.
        mic.Say(640, 0.5);
        agent.Say("""{"type":"notetake.segment","id":"s1","speaker":1,"text":"Ship it","final":false}""");
        // The final segment reuses id s1, so it replaces the interim one: one segment remains and
        // Interims is empty.
        agent.Say("""{"type":"notetake.segment","id":"s1","speaker":1,"text":"Ship it Thursday.","final":true}""");
        agent.Say("""{"type":"notetake.notes","summary":"Shipping Thursday.","action_items":[{"id":"a1","content":"Tell support"}]}""");
        notes.Ask("Who tells support?");

        Assert.True(notes.IsActive);
        Assert.Equal(1, agent.AudioFrames);
        Assert.Equal(["Ship it Thursday."], notes.State.Segments.Select(segment => segment.Text));
        Assert.Empty(notes.State.Interims);
        Assert.Equal(["Tell support"], notes.State.ActionItems.Select(item => item.Content));
        Assert.Contains("notetake.ask", agent.Types);

        await notes.EndAsync(finalize: true);

        Assert.Equal("m7", saved);
        Assert.False(mic.Capturing);
        // Distinct collapses repeated types while keeping order, so this shows that start came
        // first and stop last, with the ask in between.
        Assert.Equal(["notetake.start", "notetake.ask", "notetake.stop"], agent.Types.Distinct());
        Assert.False((bool?)agent.Sent[0]["output_muted"]);
    }

    [Fact]
    public async Task A_session_that_cannot_start_says_why()
    {
        // Three start failures, each returning false: minting down gives a fixed message, a
        // refused socket sets Failed, and a denied microphone reports the microphone's reason.
        var down = Session(new Agent(), new Microphone(), down: true);
        Assert.False(await down.StartAsync());
        Assert.Equal("Couldn't start recording: the voice service didn't answer.", down.State.Error);

        var refused = Session(new Agent { Refuses = true }, new Microphone());
        Assert.False(await refused.StartAsync());
        Assert.True(refused.State.Failed);

        var denied = Session(new Agent(), new Microphone { Refuses = true });
        Assert.False(await denied.StartAsync());
        Assert.Equal("Couldn't open the microphone: denied by privacy settings", denied.State.Error);
    }

    [Fact]
    public async Task A_paused_recording_sends_no_audio_and_a_dropped_line_is_an_error()
    {
        var agent = new Agent();
        var mic = new Microphone();
        var session = Session(agent, mic);
        await session.StartAsync();
        agent.Say("""{"type":"notetake.started","session_id":"m8"}""");

        // While paused, the same 640-byte chunk that gave one frame in the first test sends
        // nothing.
        session.SetPaused(true);
        mic.Say(640, 0.5);
        Assert.Equal(0, agent.AudioFrames);

        // The agent closing without a client stop is reported as an error in state.
        await agent.CloseAsync();
        Assert.Equal("The connection to the voice service closed.", session.State.Error);
    }
}
