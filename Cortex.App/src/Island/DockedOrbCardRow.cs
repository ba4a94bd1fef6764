using Cortex.App.Pages.Notes;

namespace Cortex.App.Island;

/// <summary>
/// Which pills the control row holds. The Meeting + spoken-answers work is
/// parked (2026-08-10); the row is the merged surface's Information row,
/// Collapse then Leave - the default home session.
/// </summary>
public sealed record DockedOrbCardRow(
    bool Shown,
    bool ShowsMic,
    bool MicOff,
    string MicLabel,
    bool VoiceOff,
    string VoiceLabel,
    bool ShowsVoice,
    bool Session,
    bool Expands,
    string ExpandLabel,
    string EndLabel,
    bool EndStopsRecording,
    bool PillEnds,
    bool VoiceWarns,
    bool VoiceHeld)
{
    public const string FoldLabel = "Fold the assistant away";

    /// <summary>
    /// Call items belong only to the compact Answer card. The full call carries its own.
    /// </summary>
    public static bool OffersCallItems(IslandPanelContent content, bool full) => content == IslandPanelContent.Answer && !full;

    public static DockedOrbCardRow For(IslandState state, IslandPanelContent content, bool full)
    {
        bool meeting = content == IslandPanelContent.Meeting;
        bool micOff = IslandRowControls.MicOff(state);
        bool voiceOff = IslandRowControls.VoiceOff(state);
        // Spoken answers count only while the meeting leads. Null here picks the speak/silence
        // labels and lets the voice pill warn.
        SpokenAnswersControl? spoken = state.MeetingLeads ? state.Meeting?.SpokenAnswers : null;
        // Any call, here or elsewhere, or a leading meeting switches the mic to the call's
        // Mute/Unmute wording.
        bool day = state.InCall || state.CallElsewhere || state.MeetingLeads;
        // 'Walk' became the session's name; back to the user's own: 'Hey Cortex'.
        string phrase = "Hey Cortex";
        // The row is hidden only for the full Answer card.
        bool shown = !full || content != IslandPanelContent.Answer;
        // A null meeting does not match the pattern, so the mic is hidden only while a Meeting
        // card's meeting is finishing.
        bool micShown = !meeting || state.Meeting is not { Finishing: true };
        bool micMuted = micOff;
        string micLabel = day
            ? micOff ? "Unmute" : "Mute"                // the call's own words
            : micOff ? IslandRowText.Listen(phrase) : IslandRowText.StopListening(phrase);
        bool voiceMuted = voiceOff;
        string voiceLabel = spoken is null
            ? voiceOff ? "Let the assistant speak" : "Silence the assistant"
            : spoken.Held ? spoken.Tip : spoken.Press;   // held: the red hold-to-confirm
        // Inside a Meeting card, the voice pill needs spoken answers to be shown.
        bool voiceShown = !meeting || spoken is not null;
        // A null meeting fails the pattern, so a Meeting card is a session only while its meeting
        // exists and is not finishing.
        bool session = meeting ? state.Meeting is { Finishing: false } : content == IslandPanelContent.Answer && state.InCall;
        string expandLabel = "Show the full call";
        bool expands = content == IslandPanelContent.Answer && state.InCall;
        string endLabel = meeting ? "Stop recording" : "End call";
        bool endStopsRecording = meeting;    // the word names the consequence
        bool pillEnds = state.InCall;        // the rail end only inside a call
        bool voiceWarns = voiceOff && spoken is null;
        bool voiceHeld = spoken?.Held ?? false;
        return new DockedOrbCardRow(shown, micShown, micMuted, micLabel, voiceMuted, voiceLabel, voiceShown, session, expands, expandLabel, endLabel, endStopsRecording, pillEnds, voiceWarns, voiceHeld);
    }
}
