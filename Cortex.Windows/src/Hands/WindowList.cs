using Cortex.Core.Desktop.Hands;
using Cortex.Core.Desktop.Rung0;
using Cortex.Windows.Native;

namespace Cortex.Windows.Hands;

/// <summary>The drawn top-level windows on Windows, top first, with their process, app name and title; the shell left out.</summary>
public sealed class WindowList : IAtomicWindows
{
    /// <summary>How many windows one listing reads at most.</summary>
    public const int Max = 64;

    public Task<IReadOnlyList<AtomicWindow>> List(CancellationToken ct) => Task.Run<IReadOnlyList<AtomicWindow>>(() =>
        WindowStack.Drawn(-1, Max)
            .Where(entry => !entry.Shell)
            .Select(entry => new AtomicWindow(
                entry.Hwnd,
                entry.Pid,
                User32.AppOf((nint)entry.Hwnd),
                HandsNative.TitleOf((nint)entry.Hwnd),
                new AtomicRect(entry.Frame.X, entry.Frame.Y, entry.Frame.Width, entry.Frame.Height)))
            .ToList(), ct);
}
