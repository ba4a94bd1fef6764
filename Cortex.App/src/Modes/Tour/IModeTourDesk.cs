using Cortex.Core.Desktop.Offline.Coding;
using Cortex.Core.Sessions.Notetake;
using System.Threading.Tasks;

namespace Cortex.App.Modes.Tour;

/// <summary>
/// The outward-facing doors a tour teardown acts through.
/// </summary>
/// <remarks>
/// <para>
/// A door that isn't there is <c>null</c>.
/// </para>
/// </remarks>
public interface IModeTourDesk<TWindow> where TWindow : class
{
    /// <summary>
    /// Stops dictation.
    /// </summary>
    public void StopDictation();

    /// <summary>
    /// The current reading of a switch.
    /// </summary>
    public bool IsOn(ModeTourSwitch which);

    /// <summary>
    /// Turns a switch to the given value.
    /// </summary>
    public void Set(ModeTourSwitch which, bool on);

    /// <summary>
    /// Clears the conversation.
    /// </summary>
    /// <returns><c>true</c> once the conversation is cleared.</returns>
    public Task<bool> ClearConversationAsync();

    /// <summary>
    /// Stops the meeting.
    /// </summary>
    /// <returns>
    /// <c>null</c> when the desk has no notetaker.
    /// Otherwise <c>true</c> once the meeting has stopped, or <c>false</c> otherwise.
    /// </returns>
    public Task<bool?> StopMeetingAsync();

    /// <summary>
    /// Closes the tour's media panel.
    /// </summary>
    /// <returns>The window's close answer, or <c>null</c> when the desk has no player.</returns>
    public bool? ClosePlayer();

    /// <summary>
    /// Opens a Notepad.
    /// </summary>
    /// <returns>The window to close later.</returns>
    public Task<TWindow> OpenNotepadAsync();

    /// <summary>
    /// Closes the Notepad.
    /// </summary>
    public Task<bool> CloseNotepadAsync(TWindow window);

    /// <summary>
    /// Reads the shared clipboard's text and sequence number.
    /// </summary>
    public Task<ModeTourClipboard> ReadClipboardAsync();

    /// <summary>
    /// Clears the clipboard, but only while it still reads as that same copy.
    /// The visitor may have copied something of their own since the tour did.
    /// </summary>
    /// <param name="sequence">The clipboard's sequence number recorded right after the copy.</param>
    public Task<bool> ClearClipboardAsync(long sequence);

    /// <summary>
    /// Puts the window the tour moved back where it was.
    /// </summary>
    /// <returns><c>null</c> when there is none.</returns>
    public bool? PutWindowBack();

    /// <summary>
    /// Empties the stage.
    /// </summary>
    /// <returns>How many were closed.</returns>
    public int ClearStage();

    /// <summary>
    /// Ends the arcade game.
    /// </summary>
    public PreviewClosed CloseArcade();

    /// <summary>
    /// Opens the Modes panel.
    /// </summary>
    public void OpenModes();

    /// <summary>
    /// Closes the Booth window; <c>null</c> when there is none for this shell.
    /// </summary>
    public bool? CloseBooth() => null;
}
