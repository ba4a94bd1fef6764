namespace Cortex.Core.Voice;

/// <summary>
/// Decides where talk runs: through the service unless Work Offline is on or talk was set to run on
/// this PC; on this PC only while its commands may run (under Work Offline) and the voice runtime's
/// last check did not find it not ready. A runtime never checked yet is let through; the call checks it.
/// </summary>
public static class OfflineTalkRoute
{
    public static TalkPath Decide(bool workOffline, bool thisPcOnline, bool commandsMayRun, LocalAgentCheckResult? lastCheck)
    {
        if (!workOffline && !thisPcOnline)
            return TalkPath.Cloud;
        if (workOffline && !commandsMayRun)
            return TalkPath.NotAllowed;
        if (lastCheck is { IsReady: false })
            return TalkPath.RuntimeDown;
        return TalkPath.ThisPc;
    }

    /// <summary>The log line for a talk that does not run on this PC, at the given step ("start").</summary>
    public static string Line(TalkPath path, LocalAgentCheckResult? lastCheck, string step) =>
        $"[talk] {step} refused path={path} runtime={(lastCheck is null ? "unchecked" : lastCheck.Verdict.ToString())}"
        + (string.IsNullOrEmpty(lastCheck?.Detail) ? "" : $" detail={lastCheck.Detail}");
}
