using System.Diagnostics;
using Cortex.App.Modes.Tour;
using Cortex.App.Shared;
using Cortex.Core.Desktop.Offline.Coding;
using Cortex.Core.Voice;

namespace Cortex.App.Composition;

public sealed partial class ShellPages
{
    /// <summary>
    /// The doors the tours' putting back acts through, as far as the Studio pages reach: the switches, dictation,
    /// the clip player, Notepad, the tour's booth and Modes. The doors nobody has handed over (the clipboard, the
    /// coding stage, the conversation) are not here; the reset logs each such step as failed.
    /// </summary>
    private sealed class GuidedTourDesk(ShellPages pages) : IModeTourDesk<object>
    {
        public void StopDictation() => pages.GuidedTourStopDictation?.Invoke();

        public bool IsOn(ModeTourSwitch which) => which switch
        {
            ModeTourSwitch.DictationKey => pages.shell.DesktopControlSettings.DictationKeyEnabled,
            ModeTourSwitch.WorkOffline => pages.shell.DesktopControlSettings.WorkOffline,
            ModeTourSwitch.TalkOnThisPc => pages.settings.GetString(CallAIConfiguration.TalkOnThisPcKey) == "true",
            _ => throw new ArgumentOutOfRangeException(nameof(which), which, null),
        };

        public void Set(ModeTourSwitch which, bool on)
        {
            switch (which)
            {
                case ModeTourSwitch.DictationKey:
                    pages.shell.DesktopControlSettings.DictationKeyEnabled = on;
                    break;
                case ModeTourSwitch.WorkOffline:
                    pages.shell.DesktopControlSettings.WorkOffline = on;
                    break;
                case ModeTourSwitch.TalkOnThisPc:
                    pages.settings.SetString(CallAIConfiguration.TalkOnThisPcKey, on ? "true" : "false");
                    break;
                default:
                    throw new ArgumentOutOfRangeException(nameof(which), which, null);
            }
        }

        public Task<bool> ClearConversationAsync() => throw new NotSupportedException("no conversation door");

        // The pages hold no notetaker.
        public Task<bool?> StopMeetingAsync() => Task.FromResult<bool?>(null);

        public bool? ClosePlayer()
        {
            var clip = pages.GuidedTourClip;
            // No clip on show is no player to close.
            if (!clip.IsShowing) return null;
            clip.Hide();
            return true;
        }

        // Notepad on the tour's own file, empty for each tour.
        public async Task<object> OpenNotepadAsync()
        {
            var file = Path.Combine(Path.GetTempPath(), ModeTours.NotepadFile);
            await File.WriteAllTextAsync(file, "");
            return Process.Start(new ProcessStartInfo("notepad.exe", "\"" + file + "\""))
                ?? throw new InvalidOperationException("Notepad did not start");
        }

        public Task<bool> CloseNotepadAsync(object window)
        {
            using var notepad = (Process)window;
            return Task.FromResult(notepad.HasExited || notepad.CloseMainWindow());
        }

        public Task<ModeTourClipboard> ReadClipboardAsync() => throw new NotSupportedException("no clipboard door");

        public Task<bool> ClearClipboardAsync(long sequence) => throw new NotSupportedException("no clipboard door");

        // The pages move no window.
        public bool? PutWindowBack() => null;

        public int ClearStage() => throw new NotSupportedException("no coding stage door");

        public PreviewClosed CloseArcade() => throw new NotSupportedException("no arcade door");

        public void OpenModes() => pages.shell.Open(new NavTarget("personalize", "modes"));

        public bool? CloseBooth()
        {
            if (pages.tourBoothWindow is not { } booth) return null;
            pages.tourBoothWindow = null;
            // The booth's call hangs up with its window.
            if (pages.tourBoothCall is { } call) _ = call.DisposeAsync();
            pages.tourBoothCall = null;
            booth.Close();
            return true;
        }
    }
}
