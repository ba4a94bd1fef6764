/*
 * Opens a Coding preview through the injected open delegate, finds its window by title, remembers
 * that window per preview address, and asks the window service to place it beside Cortex, logging
 * each outcome. ShowAsync reuses a remembered window that still carries the preview title.
 * Otherwise it opens the preview and polls for the window every Poll, up to Polls times. For
 * previews with their own window, windows already showing before the open are ignored during
 * detection and closed once the new one is found. Close closes the titled windows and forgets the
 * remembered window only when that window was among those closed. The gate lock guards the
 * address-to-window map.
 */
using System.Diagnostics;
using Cortex.Core.Desktop.Offline.Coding;
using Cortex.Core.Desktop.Rung0;
using Cortex.Windows.Shell;

namespace Cortex.App.Composition;

/// <summary>
///     Keep a Coding preview's own window beside Cortex without resizing or
///     moving Cortex.
/// </summary>
public sealed class PreviewBeside
{
    /// <summary>
    ///     Attempts before giving up.
    /// </summary>
    public const int Polls = 40;

    /// <summary>
    ///     Time between window polls.
    /// </summary>
    public static readonly TimeSpan Poll = TimeSpan.FromMilliseconds(250);

    private readonly IPreviewWindows windows;

    private readonly Func<CodingPreview, bool> open;

    private readonly Action<string> log;

    private readonly object gate;

    /// <summary>
    ///     Seam between polls so tests do not sleep.
    /// </summary>
    private readonly Func<TimeSpan, Task> wait;

    /// <summary>
    /// Maps a preview address to the window handle last found for it. ShowAsync adds or overwrites
    /// entries, and only Close removes them.
    /// </summary>
    private readonly Dictionary<Uri, nint> opened;

    /// <summary>
    ///     Window detection, mover, and status sink.
    /// </summary>
    public PreviewBeside(IPreviewWindows windows, Func<CodingPreview, bool> open, Action<string> log, Func<TimeSpan, Task>? wait = null)
    {
        this.windows = windows;
        this.open = open;
        this.log = log;
        // Without an injected wait, each poll is a real Task.Delay.
        this.wait = wait ?? (static delay => Task.Delay(delay));
        this.gate = new object();
        this.opened = new Dictionary<Uri, nint>();
    }

    /// <summary>
    ///     Find the new preview window and place it beside Cortex.
    /// </summary>
    public async Task ShowAsync(CodingPreview preview, bool asked)
    {
        // A URL already shown is never re-opened.
        IReadOnlyList<nint> showing = this.windows.Titled(preview.Title);
        var known = this.Opened(preview.Address);
        // A remembered handle counts only while it is still among the titled windows. A stale
        // entry falls through and the preview is opened again.
        if (known is { } window && showing.Contains(window))
        {
            // An already-open window is placed only when asked is true. Otherwise the
            // short-circuit skips PlaceAsync and placed logs false.
            bool placed = asked && await this.PlaceAsync(window, preview).ConfigureAwait(false);
            this.log($"[coding] preview window=open asked={Word(asked)} placed={Word(placed)}");
            return;
        }

        if (!this.open(preview))
        {
            this.log("[coding] preview window=not_opened");
            return;
        }

        var watch = Stopwatch.StartNew();
        // When OwnWindow is false the filter keeps every titled window, so a window that was
        // already showing can be picked up as the new one.
        List<nint> New() => this.windows.Titled(preview.Title)
            .Where(window => !preview.OwnWindow || !showing.Contains(window))
            .ToList();

        // In the worst case this waits 40 × 250 ms, about 10 seconds, before logging not_seen.
        for (int poll = 0; poll < Polls; poll++)
        {
            await this.wait(Poll).ConfigureAwait(false);
            var found = New();
            if (found is not { Count: >= 1 })
            {
                continue;
            }

            // If several windows match, the first one returned is the one recorded and placed.
            nint newWindow = found[0];
            lock (this.gate)
            {
                this.opened[preview.Address] = newWindow;
            }

            bool placed = await this.PlaceAsync(newWindow, preview).ConfigureAwait(false);
            // Counts the windows from before the open that CloseOwnWindow reports as closed. These
            // are logged as stale_closed.
            int stale = preview.OwnWindow
                ? showing.Count(window => this.windows.CloseOwnWindow(window, preview.Title))
                : 0;
            this.log($"[coding] preview window=new placed={Word(placed)} ms={watch.ElapsedMilliseconds}" + (stale > 0 ? $" stale_closed={stale}" : string.Empty));
            return;
        }

        this.log("[coding] preview window=not_seen");
    }

    /// <summary>
    ///     Close only a preview window owned by Coding/Codex.
    /// </summary>
    public PreviewClosed Close(CodingPreview preview)
    {
        IReadOnlyList<nint> showing = this.windows.Titled(preview.Title);
        if (showing.Count == 0)
        {
            return PreviewClosed.Absent;
        }

        List<nint> closed = showing.Where(window => this.windows.CloseOwnWindow(window, preview.Title)).ToList();
        lock (this.gate)
        {
            // The remembered entry is dropped only when its window was actually closed. A kept
            // window stays mapped for later reuse.
            if (this.opened.TryGetValue(preview.Address, out nint window) && closed.Contains(window))
            {
                this.opened.Remove(preview.Address);
            }
        }

        // For example, with 3 titled windows and 2 closed, kept is 1 and the result is Kept. With
        // all 3 closed, the result is Closed.
        int kept = showing.Count - closed.Count;
        this.log($"[coding] preview close={(kept > 0 ? "kept" : "closed")} closed={closed.Count} kept={kept}");
        return kept > 0 ? PreviewClosed.Kept : PreviewClosed.Closed;
    }

    private nint? Opened(Uri address)
    {
        lock (this.gate)
        {
            return this.opened.TryGetValue(address, out nint window) ? window : null;
        }
    }

    private async Task<bool> PlaceAsync(nint window, CodingPreview preview)
    {
        SideBySideResult result = await this.windows.BesideCortexAsync(window).ConfigureAwait(false);
        this.log(!result.Placed
            ? $"[coding] preview layout=none reason={result.NotPlaced}"
            : $"[coding] preview layout=side-by-side monitor={Rect(result.Work)}@{result.Dpi} {(preview.OwnWindow ? "game" : "page")}={Rect(result.Other)} " +
              $"cortex={Rect(result.Cortex)} landed={Word(result.Landed)}");
        return result.Placed;
    }

    private static string Rect(AtomicRect rect) => $"{rect.X},{rect.Y},{rect.Width},{rect.Height}";

    /// <summary>
    /// Produces lowercase true or false for the log lines.
    /// </summary>
    private static string Word(bool value) => value ? "true" : "false";
}
