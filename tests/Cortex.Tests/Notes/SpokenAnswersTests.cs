/*
 * Tests for speaking meeting answers aloud. Meeting wires a view model to a FakeNotetakeSession
 * and a MeetingSpokenAnswers built over a ReadAloudController, with the Voice fake as both TTS and
 * playback. keptOut decides whether the assistant's voice can be kept out of the recording. Tests
 * push session state changes and check what Voice was asked to speak and play. SpokenAnswerCue is
 * tested on its own for how an answer is tied to the question it follows.
 */
using Cortex.App.Pages.Notes;
using Cortex.Core.Audio;
using Cortex.Core.Features.Notetake;
using Cortex.Core.Features.Privacy;
using Cortex.Core.Features.ReadAloud;
using Cortex.Core.Voice;

namespace Cortex.Tests.Notes;

public sealed class SpokenAnswersTests
{
    /// <summary>The voice service and the speaker: outside things, heard here as what they were asked.</summary>
    private sealed class Voice : ITtsClient, IAudioPlayback
    {
        /// <summary>
        /// Texts sent for synthesis in order, including failing calls, because the text is added
        /// before Fails is checked.
        /// </summary>
        public readonly List<string> Spoken = [];
        public int Played;
        public bool Fails;

        public event Action Finished = () => { };
        public event Action<Exception> Failed = _ => { };

        public TimeSpan Position => TimeSpan.Zero;
        public TimeSpan? Duration => null;

        public Task<AudioClip> SpeakAsync(string text, string voice, int? sampleRate = null, SpeakTuning? tuning = null, CancellationToken ct = default)
        {
            Spoken.Add(text);
            // On success it returns 320 bytes of Pcm16 at 16000 Hz, a clip that Play then counts.
            return Fails
                ? Task.FromException<AudioClip>(new HttpRequestException("voice down"))
                : Task.FromResult(new AudioClip(new byte[320], AudioEncoding.Pcm16, 16000));
        }

        public Task<AudioClip> HoldMusicSampleAsync(string track, CancellationToken ct = default) => throw new NotSupportedException();

        public void Play(AudioClip clip) => Played++;
        public void Pause() { }
        public void Resume() { }
        public void Stop() { }
        /// <summary>
        /// Raises Finished as completed playback would; tests call it to end the spoken answer.
        /// </summary>
        public void End() => Finished();
    }

    private static (NotetakeViewModel Notes, FakeNotetakeSession Session, Voice Voice, List<string> Log) Meeting(bool keptOut)
    {
        var voice = new Voice();
        var log = new List<string>();
        // keptOut is read through a lambda on each check, and log.Add collects logged lines so a
        // failing voice can be awaited.
        var spoken = new MeetingSpokenAnswers(new ReadAloudController(voice, voice, new InMemoryUserSettings(), () => false),
            NoMeetingAudioDuck.Instance, () => keptOut, log.Add, null, null);
        var session = new FakeNotetakeSession();
        var store = new MemoryStore();
        store.SetString(NotetakeViewModel.MeetingDisclosureKey, "true");
        // Both keys are "true", so the meeting begins without the disclosure prompt and with
        // spoken answers turned on.
        store.SetString(NotetakeViewModel.SpokenAnswersKey, "true");
        var notes = new NotetakeViewModel(() => new FakeNotetakeSession(), store, marshal: run => run(),
            meetings: () => session, meetingEntry: () => MeetingEntry.Begins, meetingFeatures: () => MeetingFeatures.All,
            spokenAnswers: spoken);
        notes.BeginMeeting();
        // Moves the session to live as meeting m1 before any answer state is pushed.
        session.Push(_ => FakeNotetakeSession.Live("m1"));
        return (notes, session, voice, log);
    }

    [Fact]
    public void A_finished_answer_meant_aloud_is_spoken_once()
    {
        var (notes, session, voice, _) = Meeting(keptOut: true);

        // An answer is spoken only once it finishes: AgentSpeaking turns true with AnswerAloud and
        // text, then false. The third push changes nothing about the answer and must not speak it
        // again.
        session.Push(state => state with { AgentSpeaking = true, AnswerAloud = true, AgentText = "Thursday." });
        session.Push(state => state with { AgentSpeaking = false });
        session.Push(state => state with { HeldSeconds = 0 });

        Assert.Equal(["Thursday."], voice.Spoken);
        Assert.Equal(1, voice.Played);
        Assert.True(notes.IsSpeakingAnswer);
        // The fake records what the session was told about spoken answers; a last entry of true
        // means they are on.
        Assert.True(session.SpokenAnswers[^1]);
        voice.End();
        Assert.False(notes.IsSpeakingAnswer);
    }

    [Fact]
    public async Task Answers_stay_text_while_the_voice_would_be_recorded_and_a_failed_voice_is_logged()
    {
        var (notes, session, voice, _) = Meeting(keptOut: false);
        Assert.Equal(SpokenAnswersHold.WouldBeRecorded, notes.SpokenAnswers!.Hold);
        Assert.Equal("Answers are text for now: the assistant's voice can't be kept out of this recording.", notes.SpokenAnswers.Detail);
        // With keptOut false the hold is WouldBeRecorded and the session is told spoken answers
        // are off, so the finished answer never reaches Voice.
        Assert.False(session.SpokenAnswers[^1]);
        session.Push(state => state with { AgentSpeaking = true, AnswerAloud = true, AgentText = "Thursday." });
        session.Push(state => state with { AgentSpeaking = false });
        Assert.Empty(voice.Spoken);

        var (_, failing, broken, log) = Meeting(keptOut: true);
        broken.Fails = true;
        failing.Push(state => state with { AgentSpeaking = true, AnswerAloud = true, AgentText = "Friday." });
        failing.Push(state => state with { AgentSpeaking = false });
        // Synthesis fails asynchronously, so the test waits for the "voice down" message to be
        // logged, and nothing is played.
        await Wait.Until(() => log.Any(line => line.Contains("voice down")));
        Assert.False(broken.Played > 0);
    }

    [Fact]
    public void A_silenced_question_drops_only_its_own_answer()
    {
        var cue = new SpokenAnswerCue();
        var live = FakeNotetakeSession.Live() with { AnswerAloud = true, HeardQuestion = new(1, "When?") };
        // Silencing question 1 drops only the answer that follows it: Observe returns null when
        // "Monday." finishes. Question 2 is not silenced, so its finished "Maya." is returned.
        cue.Silence(1);
        cue.Observe(live with { AgentSpeaking = true, AgentText = "Monday." });
        Assert.Null(cue.Observe(live with { AgentText = "Monday." }));

        var next = live with { HeardQuestion = new(2, "Who?") };
        cue.Observe(next with { AgentSpeaking = true, AgentText = "Maya." });
        Assert.Equal("Maya.", cue.Observe(next with { AgentText = "Maya." }));
    }
}
