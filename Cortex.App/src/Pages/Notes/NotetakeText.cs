using Cortex.Core.Sessions.Notetake;

namespace Cortex.App.Pages.Notes;

/// <summary>
/// The wording of the notes controls, shared by every notes host. These are const strings, so each
/// referencing assembly holds its own copy; changing a value means rebuilding those callers too.
/// The member names can differ from the words they hold: Cortex reads "Assistant". SpeakerLabel
/// defers to the state, so names here match the transcript's.
/// </summary>
public static class NotetakeText
{
    /// <summary>The notes page's title.</summary>
    public const string Title = "Notes";

    // The controls' words across every notes host, so they cannot drift between them.
    /// <summary>Ends the note.</summary>
    public const string Done = "Done";

    /// <summary>Starts a note.</summary>
    public const string Start = "Start";

    /// <summary>Cancels the current action.</summary>
    public const string Cancel = "Cancel";

    /// <summary>Saves a note.</summary>
    public const string Save = "Save";

    /// <summary>What the assistant is called in the notes controls.</summary>
    public const string Cortex = "Assistant";

    /// <summary>The placeholder of the field for asking the assistant.</summary>
    public const string AskCortex = "Ask the assistant…";

    /// <summary>The button for sending what is in the field.</summary>
    public const string Send = "Send";

    /// <summary>The name sheet's title.</summary>
    public const string NameThisSpeaker = "Name this speaker";

    /// <summary>The name sheet's button for saving a typed name.</summary>
    public const string Name = "Name";

    /// <summary>The button for muting the microphone.</summary>
    public const string Mute = "Mute";

    /// <summary>The same button while the microphone is muted.</summary>
    public const string Unmute = "Unmute";

    /// <summary>The button for changing a saved note's name.</summary>
    public const string Rename = "Rename";
    /// <summary>
    /// The longer wording that goes with Rename.
    /// </summary>
    public const string RenameNote = "Rename this note";

    /// <summary>Shown when a new name could not be saved.</summary>
    public const string RenameFailed = "Couldn't save the new name. Try again.";

    /// <summary>The button for exporting a saved note.</summary>
    public const string Export = "Export";

    /// <summary>Shown when an export failed.</summary>
    public const string ExportFailed = "Couldn't export the note. Try again.";

    /// <summary>The button leading from the notes back to the assistant.</summary>
    public const string BackToCortex = "Back to the assistant";

    /// <summary>The button for deleting a note.</summary>
    public const string Delete = "Delete";

    /// <summary>Settings toggle that turns meeting capture on or off for everyone.</summary>
    public const string OfferMeetingRecording = "Offer to record meetings";

    /// <summary>Explains the meeting recording setting.</summary>
    public const string OfferMeetingRecordingHint = "When Zoom, Teams, Webex, Slack or another meeting app starts using the microphone or playing a meeting, the assistant asks whether to record. It never starts on its own.";

    // A session the process restart recovered.
    /// <summary>The banner's line over a note that can take another pass through the conversation (see <see cref="ResumeRecording"/>).</summary>
    public const string RecoveryResumable = "The assistant closed while it was recording a meeting. You can carry on in the same note for a minute or two.";

    /// <summary>The banner's line over a note that can no longer be resumed.</summary>
    public const string RecoverySaved = "The assistant closed while it was recording a meeting. What it heard was saved.";

    /// <summary>The banner's button for carrying on recording in the same note.</summary>
    public const string ResumeRecording = "Resume recording";

    /// <summary>The banner's button when the note cannot be resumed, saving what was heard.</summary>
    public const string SaveIt = "Save it";

    /// <summary>The banner's button for opening the note.</summary>
    public const string OpenNote = "Open note";

    /// <summary>The banner's button for dismissing it without taking either action.</summary>
    public const string Dismiss = "Dismiss";

    // Consent to record.
    /// <summary>The consent prompt's title.</summary>
    public const string ConsentTitle = "Take notes on this conversation?";

    /// <summary>The consent prompt's body.</summary>
    public const string ConsentMessage = "The assistant will listen and transcribe everyone speaking nearby to build notes. Only use this where you have everyone's permission to record.";

    /// <summary>What the transcript calls one speaker.</summary>
    public static string SpeakerLabel(NotetakeState state, int speaker) => state.SpeakerLabel(speaker);
}
