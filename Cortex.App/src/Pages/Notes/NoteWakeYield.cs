using Cortex.Core.WakeWord;

namespace Cortex.App.Pages.Notes;

/// <summary>
/// Keeps the wakeword microphone out while the notes island is recording.
/// </summary>
/// <remarks>
/// Lives beside the island it serves rather than inside the host that constructs it, so a
/// test can bind the two without running the desktop. A wakeword spoken mid-recording
/// would otherwise open a second session over the one already recording.
/// </remarks>
public static class NoteWakeYield
{
    /// <summary>
    /// Tells the listener whether a note session is recording now, and again whenever the
    /// notes raise a change of all their properties.
    /// </summary>
    public static void Attach(NotetakeViewModel notes, WakeWordListener wake)
    {
        // Synced once on attach, since attaching may happen while a session is already recording.
        wake.SetNoteRecording(notes.HasSession);
        notes.PropertyChanged += (_, e) =>
        {
            // Only all-properties changes are acted on. A HasSession change raised by name alone
            // would not reach the listener.
            if (string.IsNullOrEmpty(e.PropertyName))
            {
                wake.SetNoteRecording(notes.HasSession);
            }
        };
    }
}
