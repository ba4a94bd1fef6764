using System.Diagnostics;
using Cortex.App.Modes.Tour;
using Cortex.App.Shared;
using Cortex.Core.Desktop.Offline.Coding;
using Cortex.Core.Voice;
using Cortex.Windows.Shell;

namespace Cortex.App.Composition;

public sealed partial class ShellPages
{
    /// <summary>
    /// The doors the tours' putting back acts through: the switches, dictation, the conversation, the tour's meeting,
    /// the clip player, Notepad, the clipboard, the coding stage and its arcade, Cortex's place beside a preview, the
    /// tour's booth and Modes. The app's own doors are AttachGuidedTour's; before it there are none.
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

        public Task<bool> ClearConversationAsync() => pages.shell.Call.EndAndClearAsync();

        // The tour has let go of its meeting's id by now: the app knows the meeting as the tour's. A meeting the tour
        // asked for and never began is not taken as the tour's later, and its sample meetings but a kept one go.
        public async Task<bool?> StopMeetingAsync()
        {
            if (pages.tourServices is not { } services) return null;
            services.ForgetNextMeetingForTour();
            bool? stopped = null;
            if (pages.shell.Notes is { RecordingMeetingId: { } id } notes && (services.IsTourSession(id) || services.IsTourMeeting(id)))
            {
                await notes.EndAsync(finalize: false);
                stopped = !notes.HasMeetingSession;
            }
            services.RemoveTourMeetings();
            return stopped;
        }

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

        public Task<ModeTourClipboard> ReadClipboardAsync() => Task.FromResult(SystemClipboard.TryRead() is var (text, sequence)
            ? new ModeTourClipboard(text, sequence)
            : throw new IOException("another app holds the clipboard"));

        public Task<bool> ClearClipboardAsync(long sequence) => Task.FromResult(SystemClipboard.TryClear(sequence));

        public bool? PutWindowBack() => Services.PutCortexBack() switch
        {
            SideBySideBack.NothingMoved => null,
            SideBySideBack.PutBack => true,
            _ => false,
        };

        public int ClearStage() => Services.ClearCodingStage();

        public PreviewClosed CloseArcade() => Services.CloseCodingArcade();

        private AppServices Services => pages.tourServices ?? throw new InvalidOperationException("the tours are not attached");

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
