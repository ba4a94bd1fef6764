using Cortex.Core.Features.Mcp.Coding;

namespace Cortex.App.Call.Coding;

/// <summary>The labels the coding session panel puts on the screen, away
/// from the arrangements that draw it and the catalogs that translate it.</summary>
public static class CodingPanelText
{
    public const string Title = "Coding session";

    /// <summary>The switcher on the inverted card that chooses what shows
    /// above the transcript.</summary>
    public const string Layers = "Show";
    /// <summary>
    /// The layers the Show switcher offers.
    /// </summary>
    public const string Summary = "Summary";
    public const string Plan = "Plan";
    public const string Activity = "Activity";
    public const string Changes = "Changes";

    /// <summary>
    /// This line names Claude Code, so it reads correctly only for a Claude Code session.
    /// </summary>
    public const string PlanEmpty = "No plan yet. Claude Code writes one for longer tasks.";
    /// <summary>
    /// Each empty line stands in for its layer until that layer has its first item.
    /// </summary>
    public const string ActivityEmpty = "Nothing has run yet.";
    public const string ChangesEmpty = "No files changed yet.";

    /// <summary>The settled reading of a file's changes: the diff is what
    /// git says is there.</summary>
    public const string Confirmed = "Matches git";

    /// <summary>What Claude Code reported as a newly created file.</summary>
    public const string NewFile = "New file";

    /// <summary>The one per-session lifecycle control on the panel, drawn
    /// when this local coding child is actually running and a cancellable
    /// desktop coding turn is active — never as a global microphone command.
    /// Stops only this child process; the user's project files are the
    /// child's own user changes and are NOT reverted or deleted.</summary>
    public const string Stop = "Stop";

    /// <summary>The tooltip alongside Stop, to make the safety behaviour
    /// plain up front rather than hidden behind a generic red button.</summary>
    public const string StopHelp = "Stops Claude Code now. Changes it already made stay in the folder.";

    /// <summary>The operator reveal toggle for verbose child output.</summary>
    public const string ShowOutput = "Show output";

    /// <summary>How many early steps were dropped when the live-step cap is
    /// reached, for the Plan switcher. <paramref name="count"/> is the
    /// contract's own dropped-step number — the panel keeps no snapshot of
    /// the steps, so it has nothing else to count.</summary>
    public static string StepsDropped(int count) => $"{count} earlier steps not kept";

    /// <summary>The Open pull request chip's label, naming the number git
    /// reports. The URL stays on the control's tooltip.</summary>
    public static string OpenPullRequest(string number) => $"Open pull request #{number}";

    /// <summary>A file's added and removed line counts, drawn on the size
    /// chip.</summary>
    public static string Counts(int added, int removed) => $"+{added} −{removed}";
}

/// <summary>One step of the plan, decided away from the panel that draws it.</summary>
public sealed record CodingPlanRow(string Text, CodingPlanState State)
{
    /// <summary>
    /// A row is at most one of done or active. Any other state gives false for both.
    /// </summary>
    public bool IsDone => State == CodingPlanState.Done;

    public bool IsActive => State == CodingPlanState.Active;
}
