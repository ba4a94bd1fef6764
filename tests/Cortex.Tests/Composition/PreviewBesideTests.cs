/*
 * Tests PreviewBeside, which opens a coding preview, finds its window by title, places it beside
 * the app and closes it, using an in-memory Desk behind IPreviewWindows. The open callback, log
 * sink and wait callback are passed in, so each test counts opens and polls and reads the exact
 * log lines. Desk records which windows were placed and only closes windows marked as owned whose
 * title matches.
 */
using Cortex.App.Composition;
using Cortex.Core.Desktop.Offline.Coding;
using Cortex.Core.Desktop.Rung0;
using Cortex.Windows.Shell;

namespace Cortex.Tests.Composition;

public sealed class PreviewBesideTests
{
    private static readonly CodingPreview Game = new(new Uri("http://127.0.0.1:8123/"), "Snake", OwnWindow: true);

    [Fact]
    public async Task A_games_new_window_is_placed_beside_Cortex_and_its_stale_one_closed()
    {
        var desk = new Desk();
        desk.Show(1, "Snake", own: true);
        var log = new List<string>();
        var opens = 0;
        // Window 1 already has the title before the preview opens, so opening adds window 2. Only
        // the new window is placed, and the earlier window is closed as stale.
        var beside = new PreviewBeside(desk, preview => { opens++; desk.Show(2, preview.Title, own: true); return true; }, log.Add, _ => Task.CompletedTask);

        await beside.ShowAsync(Game, asked: true);
        // The second show finds the window already open, so it neither opens nor places again and
        // logs window=open.
        await beside.ShowAsync(Game, asked: false);

        Assert.Equal(1, opens);
        Assert.Equal([2], desk.Placed);
        // log[1] and log[2] record the two show outcomes; log[0] is not checked here.
        Assert.StartsWith("[coding] preview window=new placed=true", log[1]);
        Assert.EndsWith("stale_closed=1", log[1]);
        Assert.Equal("[coding] preview window=open asked=false placed=false", log[2]);
        Assert.Equal(PreviewClosed.Closed, beside.Close(Game));
        Assert.Equal(PreviewClosed.Absent, beside.Close(Game));
    }

    [Fact]
    public async Task A_preview_that_never_opens_or_shows_is_logged_and_a_foreign_window_is_kept()
    {
        var desk = new Desk();
        var log = new List<string>();
        var waits = 0;

        // An open that returns false is logged as not_opened without waiting. An open that returns
        // true but never produces a titled window polls PreviewBeside.Polls times, then logs
        // not_seen.
        await new PreviewBeside(desk, _ => false, log.Add).ShowAsync(Game, asked: true);
        await new PreviewBeside(desk, _ => true, log.Add, _ => { waits++; return Task.CompletedTask; }).ShowAsync(Game, asked: true);
        desk.Show(3, "Snake", own: false);

        Assert.Equal(["[coding] preview window=not_opened", "[coding] preview window=not_seen"], log);
        Assert.Equal(PreviewBeside.Polls, waits);
        // A window with the title that the app does not own is kept, not closed.
        Assert.Equal(PreviewClosed.Kept, new PreviewBeside(desk, _ => true, log.Add).Close(Game));
    }

    /// <summary>The desktop's windows, standing in for Windows: titled, placeable, closable when Cortex owns them.</summary>
    private sealed class Desk : IPreviewWindows
    {
        private readonly List<(nint Window, string Title, bool Own)> windows = [];

        public List<nint> Placed { get; } = [];

        public void Show(nint window, string title, bool own) => windows.Add((window, title, own));

        public IReadOnlyList<nint> Titled(string title) => windows.Where(w => w.Title == title).Select(w => w.Window).ToList();

        public Task<SideBySideResult> BesideCortexAsync(nint window)
        {
            Placed.Add(window);
            return Task.FromResult(new SideBySideResult(true, null, new AtomicRect(0, 0, 1920, 1080), 96,
                new AtomicRect(960, 0, 960, 1080), new AtomicRect(0, 0, 960, 1080), true));
        }

        /// <summary>
        /// RemoveAll must match the handle, the title and ownership together, so a foreign window
        /// with the same title is never removed.
        /// </summary>
        public bool CloseOwnWindow(nint window, string title) =>
            windows.RemoveAll(w => w.Window == window && w.Title == title && w.Own) > 0;
    }
}
