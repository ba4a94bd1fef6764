using Cortex.Core.Sessions.Notetake;

namespace Cortex.App.Island;

/// Whether someone in the room is waiting on the assistant.
///
/// A quiet live meeting is Listening; an unanswered open question is Thinking. `dismissed`
/// lets the orb stop reading Thinking when the user closes the ask without an answer.
///
/// The question is heard from the meeting audio rather than typed: an answer
/// is `AgentText` advancing past what it was when the question was asked. Before anything
/// is heard the assistant's text is still the model's own opening, which does not count as
/// an answer.
public sealed class MeetingQuestion
{
    private bool open;
    private bool dismissed;
    private bool conversing;
    private int heardSerial;
    private bool skipOpening;
    private string answerBefore = "";

    public void Asked(NotetakeState state)
    {
        // Only text that differs from this snapshot counts as an answer.
        answerBefore = state.AgentText;
        open = true;
        dismissed = false;
        skipOpening = false;
    }

    /// The orb's ✕: the answer may still be arriving, but Thinking has done its job.
    public void Dismiss()
    {
        // Set only when an open question is dismissed before a conversation began, so the next
        // conversation opening is not taken as a new question.
        skipOpening = open && !conversing;
        open = false;
        dismissed = true;
    }

    public void Observe(NotetakeState state)
    {
        var heard = state.HeardQuestion?.Serial ?? 0;

        // A conversation has just begun and nothing was open.
        var opened = state.InConversation && !conversing && !open;
        // A new nonzero serial is a newly heard question; 0 means none.
        var asked = heard != heardSerial && heard != 0;
        if (opened && skipOpening && !asked)
        {
            // The user's own open: the assistant's own greeting is not an answer to it, and
            // neither is the previous first turn's that never got one.
            skipOpening = false;
        }
        else if (opened || asked)
        {
            // The user's own open (a greeting stands in for the question while nobody has
            // spoken) or one heard from the live audio.
            Asked(state);
        }
        else if (Answered(state) || (conversing && !state.InConversation))
        {
            open = false;
        }

        // Once the text is cleared, any text that follows counts as an answer.
        if (open && state.AgentText.Length == 0)
        {
            // The model erases its own turn the way it opens one.
            answerBefore = "";
        }

        if (!state.Connected)
        {
            // Nobody to answer.
            open = false;
        }

        // Stored last so the next call compares against this one.
        conversing = state.InConversation;
        heardSerial = heard;

        if (!state.IsActive)
        {
            // Reset keeps conversing and heardSerial, so a serial already seen does not ask again.
            Reset();
        }
    }

    /// The soft assist's quick reply counts as an answer: the ring, and
    /// Thinking clearing, should behave whichever tier spoke.
    public MeetingActivity Activity(NotetakeState state, bool finishing, bool speaking = false)
    {
        var answered = Answered(state);
        // Dismissal suppresses both Thinking and Done.
        var thinking = !dismissed && open && !answered;
        return MeetingActivities.Of(
            IslandMeeting.Phase(state, finishing), thinking, !dismissed && answered, state.NoAudio, speaking);
    }

    private bool Answered(NotetakeState state) => state.AgentText.Length > 0 && state.AgentText != answerBefore;

    private void Reset()
    {
        answerBefore = "";
        open = false;
        dismissed = false;
        skipOpening = false;
    }
}
