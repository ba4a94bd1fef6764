/*
 * An in-memory machine for tour teardown. It records switch states, counts dictation stops and
 * Modes openings, hands out numbered Notepad windows and models a clipboard guarded by a sequence
 * number. Every other operation returns a fixed result.
 */
using Cortex.App.Modes.Tour;
using Cortex.Core.Desktop;
using Cortex.Core.Desktop.Offline.Coding;

namespace Cortex.Tests.Modes;

/// <summary>
/// The machine a tour teardown acts on, faked (the seam <see cref="IModeTourDesk{TWindow}"/> names
/// for tests): switches, Notepad windows and a clipboard with a sequence number.
/// </summary>
internal sealed class FakeDesk : IModeTourDesk<string>
{
    /// <summary>
    /// A switch that was never set reads as off, through GetValueOrDefault.
    /// </summary>
    public Dictionary<ModeTourSwitch, bool> Switches { get; } = [];
    public List<string> OpenWindows { get; } = [];
    public string Clipboard { get; set; } = "";
    public long Sequence { get; set; } = 1;
    public int DictationStops { get; private set; }
    public int ModesOpened { get; private set; }
    public bool NotepadCloses { get; set; } = true;
    /// <summary>
    /// When this is set, Set throws for that switch, so a test can check how teardown copes with a
    /// switch that cannot change.
    /// </summary>
    public ModeTourSwitch? Refuses { get; set; }

    public void StopDictation() => DictationStops++;
    public bool IsOn(ModeTourSwitch which) => Switches.GetValueOrDefault(which);

    public void Set(ModeTourSwitch which, bool on)
    {
        if (Refuses == which) throw new InvalidOperationException("switch is locked");
        Switches[which] = on;
    }

    public Task<bool> ClearConversationAsync() => Task.FromResult(true);
    public Task<bool?> StopMeetingAsync() => Task.FromResult<bool?>(null);
    public bool? ClosePlayer() => null;

    public Task<string> OpenNotepadAsync()
    {
        // Names come from the current count, so the first window is "notepad-1"; after a close, a
        // later window can reuse a number.
        var window = "notepad-" + (OpenWindows.Count + 1);
        OpenWindows.Add(window);
        return Task.FromResult(window);
    }

    /// <summary>
    /// A close succeeds only while NotepadCloses is true and the window is still open; with
    /// NotepadCloses false, the list is left untouched.
    /// </summary>
    public Task<bool> CloseNotepadAsync(string window) =>
        Task.FromResult(NotepadCloses && OpenWindows.Remove(window));

    public Task<ModeTourClipboard> ReadClipboardAsync() => Task.FromResult(new ModeTourClipboard(Clipboard, Sequence));

    public Task<bool> ClearClipboardAsync(long sequence)
    {
        // The clipboard is cleared only if nothing changed it since it was read; success bumps the
        // sequence, so a second clear with the old number returns false.
        if (sequence != Sequence) return Task.FromResult(false);
        Clipboard = "";
        Sequence++;
        return Task.FromResult(true);
    }

    public bool? PutWindowBack() => null;
    public int ClearStage() => 0;
    public PreviewClosed CloseArcade() => PreviewClosed.Closed;
    public void OpenModes() => ModesOpened++;
}
