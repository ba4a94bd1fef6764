/*
 * Turns an update state into its shown words: a status line picked by phase, and a button label
 * that offers a restart only while a version waits.
 */
namespace Cortex.Core.Updates;

/// <summary>The update line and button text for each state.</summary>
public static class UpdateCopy
{
    /// <summary>
    /// Ready names the waiting version; Idle is the one defined phase that falls to the default
    /// line.
    /// </summary>
    public static string Status(UpdateState state) => state.Phase switch
    {
        UpdatePhase.Disabled => "Updates aren't available in this build.",
        UpdatePhase.Checking => "Checking for updates…",
        UpdatePhase.UpToDate => "You're up to date.",
        UpdatePhase.Ready => $"Version {state.Version} is ready. Restart to update.",
        UpdatePhase.Failed => "Couldn't check for updates. Try again later.",
        _ => "Updates install automatically.",
    };

    /// <summary>
    /// Only Ready can restart, so every other phase, Checking and Disabled included, offers a
    /// check.
    /// </summary>
    public static string Action(UpdateState state) => state.CanRestart ? "Restart to update" : "Check for updates";
}
