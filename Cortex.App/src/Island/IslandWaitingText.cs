/*
 * Holds the fixed wording and the two counted or numbered phrases the orb waiting cards show.
 */
namespace Cortex.App.Island;

/// <summary>
/// Wording for the orb waiting cards.
/// </summary>
public static class IslandWaitingText
{
    /// <summary>
    /// Used for the approvals still waiting besides the shown one, so a count of 2 reads "2 more
    /// waiting".
    /// </summary>
    public static string MoreWaiting(int count)
    {
        return $"{count} more waiting";
    }

    public const string MicOffTitle = "Microphone access is off";

    public const string MicOffDetail = "The assistant can't hear you without microphone access. Turn it on in Settings, then come back to talk.";

    public const string EnableMicrophone = "Enable microphone in settings";

    public const string MaybeLater = "Maybe later";

    public const string Tool = "Tool";

    public const string You = "You";

    public const string StepNeedsOk = "This step needs your OK";

    public const string WaitingToLetItWork = "Waiting for you to let it work";

    public const string StopTask = "Stop the task";

    /// <summary>
    /// Number comes one-based, so the first step reads "1. …".
    /// </summary>
    public static string PlanStep(int number, string step)
    {
        return $"{number}. {step}";
    }
}
