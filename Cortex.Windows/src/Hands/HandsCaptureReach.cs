using Cortex.Core.Desktop.Capture;
using Cortex.Core.Desktop.Hands;
using Cortex.Core.Desktop.Runner;

namespace Cortex.Windows.Hands;

/// <summary>
/// Where dictation would land on Windows: the app in front, held while a desktop step has the
/// keys, while Cortex itself is in front, in a terminal (typed words would run as commands) or
/// where no caret shows. Browser pages are woken first so their fields show a caret.
/// </summary>
public sealed class HandsCaptureReach(
    RunnerControl control,
    IHandsFront front,
    Func<string, bool> isCortex,
    bool wakePages,
    UiaHands hands) : ICaptureReach
{
    /// <summary>The programs that run what is typed into them.</summary>
    public static readonly IReadOnlySet<string> Terminals = new HashSet<string>(StringComparer.OrdinalIgnoreCase)
    {
        "cmd", "powershell", "pwsh", "WindowsTerminal", "conhost", "wsl", "bash", "mintty", "alacritty", "wezterm-gui",
    };

    public async Task<CaptureTarget?> ReachAsync(CancellationToken ct)
    {
        if (front.FrontApp() is not { } app) return null;
        if (control.InControl) return new CaptureTarget(app, "desktop_step");
        if (isCortex(app)) return new CaptureTarget(app, "cortex_in_front");
        if (Terminals.Contains(app)) return new CaptureTarget(app, "terminal_program");
        if (wakePages) hands.WakeFrontPage();
        var caret = await hands.CaretBoundsAsync(ct).ConfigureAwait(false);
        return new CaptureTarget(app, caret is null ? "no_caret" : null);
    }
}
