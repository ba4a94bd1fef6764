using Cortex.Core.Sessions.Notetake;

namespace Cortex.App.Pages.Notes;

/// <summary>
/// The client's half of spoken answers: which of the server's finished answers are to be
/// spoken aloud, and which were silenced before they arrived.
/// </summary>
public sealed class SpokenAnswerCue
{
    /// <summary>
    /// Marks the next answer as silenced while the question last heard is still the same.
    /// </summary>
    /// <param name="heardSerial">
    /// The question this stop marks, or null when no question was heard.
    /// </param>
    public void Silence(int? heardSerial)
    {
        // Null becomes 0, which matches Observe's value for "no heard question", so the silence
        // holds until a question is heard.
        silencedSerial = heardSerial ?? 0;
    }

    /// <summary>
    /// The answer to speak, on the edge where the agent stops answering with answer-aloud on;
    /// null otherwise, or when the answer was silenced.
    /// </summary>
    public string? Observe(NotetakeState state)
    {
        // An inactive session resets the cue.
        if (!state.IsActive)
        {
            answering = false;
            silencedSerial = null;
            return null;
        }

        int overEcho = state.HeardQuestion?.Serial ?? 0;
        // A different question heard since the silence releases it, so only the silenced
        // question's reply is dropped.
        if (silencedSerial is { } silenced && silenced != overEcho)
        {
            silencedSerial = null;
        }
        // The edge is the agent going from speaking to not speaking, which is when the finished
        // answer text is complete.
        bool started = answering && !state.AgentSpeaking;
        answering = state.AgentSpeaking;
        if (!started || !state.AnswerAloud || state.AgentText.Length == 0)
        {
            return null;
        }

        if (silencedSerial is not null)
        {
            // One silence consumes exactly one answer.
            silencedSerial = null;
            return null;
        }
        return state.AgentText;
    }

    private bool answering;
    private int? silencedSerial;
}
