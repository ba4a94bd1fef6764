using Cortex.Core.Voice;

namespace Cortex.App.Call;

/// <summary>
/// Words for the desktop mode badge card.
/// </summary>
public static class DesktopModeText
{
    /// <summary>
    /// OnFor also falls back to this line when no machine is named.
    /// </summary>
    public const string On = "Desktop mode on";
    public const string Title = "Desktop mode";
    public const string NoAsking = "Acts without asking, except to delete or pay";
    public const string TurnOff = "Turn off";
    public const string TurnOffA11y = "Turn off desktop mode";
    public const string TurningOff = "Turning off…";
    public const string TurningOffA11y = "Turning off desktop mode";
    public const string TurnOffFailed = "Couldn't turn off desktop mode. Say \"desktop mode off\".";
    /// <summary>The companion's words: there is no window to put a sentence under, and the tray can say it once.</summary>
    public const string TurnOffFailedOrb = "Desktop mode is still on. Try again.";
    public const string EndedIdle = "Desktop mode ended after 10 minutes without a task.";
    public const string EndedOnReconnect = "Desktop mode ended when the call reconnected.";
    /// <summary>
    /// The bare form, with no reason attached.
    /// </summary>
    public const string Ended = "Desktop mode ended";

    /// <summary>
    /// This PC's real name on Windows. Elsewhere it says "this computer", since
    /// "this PC" names the wrong machine there.
    /// </summary>
    public static readonly string ThisPC = System.OperatingSystem.IsWindows() ? "this PC" : "this computer";

    /// <summary>
    /// The orb companion's text, which has no card: one line under the state.
    /// </summary>
    public const string OrbHelp = "Desktop mode on: acts without asking, except to delete or pay";

    /// <summary>
    /// The machine's name after the title's dot; null when there is no name.
    /// </summary>
    public static string PlaceSuffix(string machine, bool here)
        => Machine(machine, here) is { } name ? " · " + name : null;

    /// <summary>
    /// This PC's own name when it is here, otherwise the machine's name.
    /// </summary>
    public static string Machine(string machine, bool here)
        => here ? ThisPC : machine;

    /// <summary>
    /// What the title strip says: the mode's title with the machine after the dot.
    /// </summary>
    public static string TitleFor(string machine, bool here) => Title + PlaceSuffix(machine, here);

    /// <summary>
    /// A blank or whitespace-only name becomes "your computer", so the sentence never reads ":
    /// can't be reached".
    /// </summary>
    public static string EndedOffline(
            string machine)
        => $"Desktop mode ended: {(string.IsNullOrWhiteSpace(machine) ? "your computer" : machine)} can't be reached.";

    /// <summary>"Desktop mode on for this PC", for the orb's text line.</summary>
    public static string OnFor(string machine)
        => string.IsNullOrWhiteSpace(machine) ? On : On + " for " + machine;

    /// <summary>
    /// The window's note for why desktop mode ended or failed to turn off;
    /// null for any other notice.
    /// </summary>
    public static string Notice(CallNotice notice) => notice?.Kind switch
    {
        CallNoticeKind.DesktopIdle => EndedIdle,
        CallNoticeKind.DesktopPeerOffline => EndedOffline(notice.Machine),
        CallNoticeKind.DesktopReconnected => EndedOnReconnect,
        CallNoticeKind.DesktopFailed => TurnOffFailed,
        _ => null,
    };
}
