using Cortex.Core.Desktop.Rung0;
using Cortex.Core.Desktop.Vision;
using Cortex.Windows.Native;
using Cortex.Windows.Storage;

namespace Cortex.Windows.Hands;

/// <summary>
/// One desktop step by the Vision method: the front window is pictured, UI-TARS is asked where in it the
/// step's instruction acts, and the pointer clicks there.
/// </summary>
public static class VisionStep
{
    /// <summary>The step's outcome: done once the click went in, else a miss that says why.</summary>
    public static async Task<FastPathResult> RunAsync(UiaHands hands, UiTarsEngine engine, string instruction, CancellationToken ct)
    {
        var front = User32.GetForegroundWindow();
        if (front == 0 || !User32.GetWindowRect(front, out var bounds))
            return new FastPathResult.Miss("not_forward");
        var capturer = new ForegroundWindowCapturer(hands,
            app => string.Equals(app, UiaHands.OwnApp, StringComparison.OrdinalIgnoreCase), FinishedScreenshot.Jpeg);
        if (await capturer.CaptureAsync(FinishedScreenshot.MaxWidth, FinishedScreenshot.MaxHeight, ct).ConfigureAwait(false)
            is not { Length: > 0 } picture)
            return new FastPathResult.Miss("nothing_to_see");
        if (await engine.LocateAsync(picture, instruction, ct).ConfigureAwait(false) is not { } target)
            return new FastPathResult.Miss("vision_found_nothing");
        // The picture is the whole window, so the point's fractions place it in the window's bounds.
        var x = bounds.Left + (int)Math.Round(target.X * (bounds.Right - bounds.Left - 1));
        var y = bounds.Top + (int)Math.Round(target.Y * (bounds.Bottom - bounds.Top - 1));
        return Click(x, y) ? new FastPathResult.Done("Done.") : new FastPathResult.Miss("not_landed");
    }

    /// <summary>Moves the pointer to the point and presses the left button there; false when Windows refused.</summary>
    private static bool Click(int x, int y) =>
        User32.SetCursorPos(x, y) && User32.Send(
        [
            new User32.Input { Type = User32.MouseInputType, Mouse = new User32.MouseInput { Flags = User32.LeftDown } },
            new User32.Input { Type = User32.MouseInputType, Mouse = new User32.MouseInput { Flags = User32.LeftUp } },
        ]);
}
