using Cortex.App.Settings;
using Cortex.Core.CallKey;
using Cortex.Windows.Shell;
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Input;
using Windows.System;

namespace Cortex.App.Shell;

/// Reads physical key events for the shortcut recorder, at the page's preview stage, before any
/// control gets them, so that a recording recorder captures the key whichever control holds focus.
public static class TapKeyCapture
{
    /// Pages that presently have a recorder shown. Navigation unloads one page without the
    /// others, so a set mutated by load and unload events stays coherent across presenter swaps.
    private static readonly List<Func<TapKeyRecorder?>> Shown = [];

    /// Tears every shown recorder down. For app-level teardown, where a recorder's page may or
    /// may not be the one navigation left current.
    public static void CancelAll()
    {
        // Iterates a copy, so Shown can change while a Cancel runs without breaking the loop.
        foreach (var recordingSite in Shown.ToArray())
            recordingSite()?.Cancel();
    }

    /// Wires capture onto a page. The recorder is resolved per event, not stored, so the
    /// handlers act on whatever recorder is current at that moment.
    public static void Attach(FrameworkElement page, Func<TapKeyRecorder?> recorder)
    {
        var reader = new Reader();
        page.Loaded += (_, _) =>
        {
            // Loaded can fire again for the same page, so the guard keeps one entry per delegate.
            if (!Shown.Contains(recorder))
                Shown.Add(recorder);
        };
        page.Unloaded += (_, _) =>
        {
            Shown.Remove(recorder);
            // A half-resolved Ctrl from this page must not be recorded when the page loads again.
            reader.HeldLeftCtrl = null;
            recorder()?.Cancel();
        };
        // The final true also delivers events that a child already marked handled.
        page.AddHandler(UIElement.PreviewKeyDownEvent, new KeyEventHandler((_, e) =>
            reader.Read(recorder(), e, down: true)), true);
        page.AddHandler(UIElement.PreviewKeyUpEvent, new KeyEventHandler((_, e) =>
            reader.Read(recorder(), e, down: false)), true);
    }

    /// The recorder-key decoding one page's events need: it aggregates the AltGr pair, the one
    /// store that lives across the two events of an AltGr press.
    private sealed class Reader
    {
        private const uint Escape = 27;
        private const long VkRightMenu = 165;
        private const long VkLeftControl = 162;

        public BoundKey? HeldLeftCtrl;

        public void Read(TapKeyRecorder? recorder, KeyRoutedEventArgs e, bool down)
        {
            // Nothing to capture unless a recorder is recording. While it shows warnings,
            // Tab, Enter and Space pass to the focused control untouched. Keys record on their
            // DOWN, except Print Screen, which records on its UP; a repeat is ignored.
            if (recorder is not { IsRecording: true })
            {
                // Drops a pending Ctrl once recording stops, so it never lands in a later
                // recording.
                HeldLeftCtrl = null;
                return;
            }
            if (recorder.HasWarnings)
                switch (e.Key)
                {
                    case VirtualKey.Tab or VirtualKey.Enter or VirtualKey.Space: return;
                }
            e.Handled = true;
            var vk = (uint)e.Key;
            // Escape cancels on its DOWN and is never recorded as a key.
            if (down && vk == Escape)
            {
                HeldLeftCtrl = null;
                recorder.Cancel();
                return;
            }
            var bound = WindowsKeys.Key(WindowsKeys.SideOf(vk, e.KeyStatus.ScanCode, e.KeyStatus.IsExtendedKey));
            var held = HeldLeftCtrl;
            if (held is not null)
            {
                // The AltGr tail: a held left Ctrl is recorded on its own UP, or on the DOWN of
                // any other key except RMenu, with which it forms a single AltGr press.
                if (!down && bound.IsSameKey(held))
                {
                    HeldLeftCtrl = null;
                    recorder.Pressed(held);
                    return;
                }
                if (down && !bound.IsSameKey(held))
                {
                    HeldLeftCtrl = null;
                    // For LCtrl followed by RMenu, the Ctrl is discarded and the event falls
                    // through to record RMenu alone.
                    if (bound.Code != VkRightMenu)
                        recorder.Pressed(held);
                    // Pressed can end the recording, and without this return the current key would
                    // be recorded after it finished.
                    if (!recorder.IsRecording)
                        return; // the press landed and ended the recording
                }
            }
            // Returns on Print Screen's DOWN and on every other key's UP. WasKeyDown marks
            // auto-repeat downs.
            if (down == (e.Key == VirtualKey.Snapshot) || (down && e.KeyStatus.WasKeyDown))
                return;
            // Ctrl's DOWN survives until something resolves it: LCtrl+RMenu is a single AltGr press;
            // a machine whose AltGr emits no Ctrl synthesis never produces one, and records RMenu
            // alone like every other key.
            if (bound.Code == VkLeftControl)
            {
                // Left Ctrl waits here until the next event decides whether it stands alone or
                // joins RMenu.
                HeldLeftCtrl = bound;
                return;
            }
            recorder.Pressed(bound);
        }
    }
}
