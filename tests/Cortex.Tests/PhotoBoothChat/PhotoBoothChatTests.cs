/*
 * Drives a photo booth call end to end through a fake voice line and a silent audio device, with a
 * chat session attached to show what the visitor sees. Each booth is built by one helper that
 * shares the audio device and one log list, so assertions can read both the line's traffic and the
 * logged lines. The first case follows a full turn and a clean hang-up. The second covers revised
 * transcripts, typed text, the room gate, mute and interrupt. The third covers a refused line and
 * a dropped one.
 */
using Cortex.App.Call;
using Cortex.App.ViewModels;
using Cortex.Core.Desktop.Offline.PhotoBooth;
using Cortex.Core.Voice;
using CallPhase = Cortex.App.ViewModels.CallPhase;

namespace Cortex.Tests.PhotoBoothChat;

/// <summary>The booth's chat window joined to the real booth call over the endpoint's voice socket.</summary>
public sealed class PhotoBoothChatTests
{
    /// <summary>
    /// The line records the address it was dialled with, so the first case can check the socket
    /// used exactly this address.
    /// </summary>
    private static readonly Uri Endpoint = new("ws://127.0.0.1:8765/v1/voice?keyterms=booth");

    private readonly SilentAudioDevice audio = new();
    private readonly List<string> log = [];

    /// <summary>
    /// The line factory always hands back the given BoothLine, and every booth made here shares the
    /// one audio device, so a later booth sees whatever capture state an earlier one left.
    /// </summary>
    private PhotoBoothCall Booth(BoothLine line, PhotoBoothRoomFilter? filter = null) =>
        new(new PhotoBoothSocket(new PhotoBoothParts(() => line, Endpoint) { Log = log.Add }), audio, log.Add, filter);

    /// <summary>
    /// Flattens the chat transcript into "you: " or "booth: " lines, so whole conversations compare
    /// in one assertion.
    /// </summary>
    private static string[] Lines(PhotoBoothChatSession chat) =>
        chat.Current.Transcript.Select(entry => (entry.IsUser ? "you: " : "booth: ") + entry.Text).ToArray();

    [Fact]
    public async Task A_visitors_turn_is_heard_answered_aloud_and_ended_by_the_booths_own_words()
    {
        var line = new BoothLine();
        var booth = Booth(line);
        await using var chat = new PhotoBoothChatSession();
        chat.Attach(booth);
        // Attaching before the call starts shows the Ended phase, not an empty Live one.
        Assert.Equal(CallPhase.Ended, chat.Current.Phase);

        await booth.ListenAsync();
        Assert.Equal(Endpoint, line.Url);
        // Listening sends only the "start" message over the line.
        Assert.Equal(["start"], line.Types);
        Assert.True(chat.Current is { Phase: CallPhase.Live, IsListening: true, IsLocal: true });

        audio.Feed([0, 16, 0, 16]);
        line.Say(new { type = "user_transcript", id = "u1", text = "Take our picture", final = true });
        // A final visitor transcript leaves the chat waiting for a reply until the booth starts
        // speaking.
        Assert.True(chat.Current.AwaitingReply);
        line.Say(new { type = "agent_speaking", speaking = true });
        line.Say(new { type = "agent_text", id = "a1", text = "Sure" });
        // Both agent_text messages share the id "a1", so the second replaces the first and the
        // transcript keeps only "Sure, smile!".
        line.Say(new { type = "agent_text", id = "a1", text = "Sure, smile!" });
        line.Voice(new byte[320]);
        Assert.True(chat.Current is { IsAgentSpeaking: true, IsListening: false, AwaitingReply: false });
        Assert.Equal(["you: Take our picture", "booth: Sure, smile!"], Lines(chat));
        // AudioFrames counts frames sent up the line: the one fed frame, while the 320 incoming
        // bytes go to playback.
        Assert.Equal(1, line.AudioFrames);
        Assert.Equal(320, audio.PlayedBytes);

        bool? dropped = null;
        booth.Ended += was => dropped = was;
        // The server's own call_ended raises Ended with false, stops capture and ends the phase,
        // and the two transcript lines stay.
        line.Say(new { type = "call_ended", reason = "goodbye" });

        Assert.False(dropped);
        Assert.False(booth.IsOn);
        Assert.False(audio.Capturing);
        Assert.Equal(CallPhase.Ended, chat.Current.Phase);
        Assert.Equal(2, chat.Current.Transcript.Count);
    }

    [Fact]
    public async Task A_revision_corrects_the_visitors_line_typed_lines_go_as_theirs_the_room_is_gated_and_a_held_mic_sends_nothing()
    {
        var line = new BoothLine();
        // The room filter is chosen from a padded " 0.5 " and "off"; the frames below show it
        // gating quiet audio.
        var booth = Booth(line, PhotoBoothRoomFilter.Chosen(" 0.5 ", "off"));
        await using var chat = new PhotoBoothChatSession();
        chat.Attach(booth);
        await booth.ListenAsync();

        line.Say(new { type = "user_transcript", id = "u1", text = "Take a pitcher", final = true });
        // The same id "u1" revises the earlier line, and the log counts one revision of "Take a
        // picture", which is 14 characters.
        line.Say(new { type = "user_transcript", id = "u1", text = "Take a picture", final = true });
        // Text that is only spaces is never sent; the padded text is trimmed, sent as text_input
        // and shown as the visitor's line.
        chat.SendText("   ");
        chat.SendText(" with hats ");
        Assert.Equal(["you: Take a picture", "you: with hats"], Lines(chat));
        Assert.Equal(["start", "text_input"], line.Types);
        Assert.Contains("[photo-booth] heard revises=1 chars=14", log);

        audio.Feed([0, 16]);
        // The quiet frame reaches the line as two zero bytes of the same length, while the louder
        // frame below passes through unchanged.
        Assert.Equal(new byte[2], line.LastAudio);
        audio.Feed([0, 80]);
        Assert.Equal(new byte[] { 0, 80 }, line.LastAudio);
        // An unreadable room choice with no level falls back to Off.
        Assert.Equal(PhotoBoothRoomFilter.Off, PhotoBoothRoomFilter.Chosen(null, "loud"));

        booth.Mute(true);
        audio.Feed([0, 80]);
        // While muted, fed audio is not sent, so the count stays at the two earlier frames.
        Assert.Equal(2, line.AudioFrames);
        Assert.True(chat.Current.IsMuted);

        line.Say(new { type = "agent_speaking", speaking = true });
        // Interrupting sends "interrupt" and clears the speaking flag at once, without waiting for
        // the server.
        chat.Interrupt();
        Assert.Equal("interrupt", line.Types.Last());
        Assert.False(chat.Current.IsAgentSpeaking);
    }

    [Fact]
    public async Task A_refused_line_never_starts_the_booth_and_a_dropped_one_ends_it_as_dropped()
    {
        var refused = Booth(new BoothLine { Refuses = true });
        // A refused line throws IOException out of ListenAsync, and the booth never turns on or
        // starts capture.
        await Assert.ThrowsAsync<IOException>(() => refused.ListenAsync());
        Assert.False(refused.IsOn);
        Assert.False(audio.Capturing);

        var line = new BoothLine();
        var booth = Booth(line);
        await using var chat = new PhotoBoothChatSession();
        chat.Attach(booth);
        await booth.ListenAsync();
        bool? dropped = null;
        booth.Ended += was => dropped = was;

        line.Drop("server gone");
        // After the drop, later messages are ignored, so the transcript stays empty.
        line.Say(new { type = "user_transcript", id = "u9", text = "too late", final = true });

        // A dropped line raises Ended with true and logs dropped=1.
        Assert.True(dropped);
        Assert.Equal(CallPhase.Ended, chat.Current.Phase);
        Assert.Empty(chat.Current.Transcript);
        Assert.Contains(log, entry => entry.Contains("dropped=1"));
    }
}
