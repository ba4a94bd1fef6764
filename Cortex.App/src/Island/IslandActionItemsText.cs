using System.Globalization;

namespace Cortex.App.Island;

/// <summary>
/// The words on an action-items view: its close button, its status lines and the screen-reader name its count sits under.
/// </summary>
/// <remarks>
/// Shared because the expanded island and the floating panel ask the same questions in the
/// same words. Both wrote their own copy, and the two copies had already started to disagree
/// about which list this was: the panel calls it "To-dos" while the island called the same view
/// "Action items".
/// </remarks>
public static class IslandActionItemsText
{
    /// <summary>The close button's label.</summary>
    public const string Close = "Close";

    /// <summary>What the close button's screen-reader name says it does.</summary>
    public const string CloseHint = "Close the action items";

    /// <summary>The heading's sub-line while a notes run is still working the list.</summary>
    /// <remarks>
    /// Replaces the count: rows below it are the previous run's list, faded, until the ledger's
    /// replacing save lands (`NotetakeState.RefreshingActionItems`).
    /// </remarks>
    public const string Updating = "Updating…";

    /// <summary>What the view reads while the meeting has produced no action items yet.</summary>
    /// <remarks>
    /// Always on screen (an empty view with a heading but nothing under it read as broken), and
    /// what the screen-reader name says in place of a count of zero.
    /// </remarks>
    public const string Empty = "No action items yet";

    /// <summary>The view's heading's sub-line: how many action items the meeting produced.</summary>
    /// <remarks>
    /// The bare digit and the only visible copy it has: "No action items yet" and every unit
    /// word belong to the <see cref="Spoken"/> name alone. A body row and the count's own status
    /// role both re-state the whole sentence under their markup, so the full count read twice and
    /// the unit word entered the tab stops.
    /// </remarks>
    public static string Count(int count) => count.ToString(CultureInfo.InvariantCulture);

    /// <summary>The action-items index button's screen-reader name.</summary>
    public static string Spoken(int count) => count != 0 ? $"Action items, {count}" : "Action items: " + Empty;
}
