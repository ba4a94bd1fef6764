namespace Cortex.App.Pages.Home;

/// <summary>
/// The five feature sections Home stacks below its top-of-page slot: their keys, their
/// per-section limits, their mode decision, and their order -- all data and no rendering,
/// so a test can exercise each without constructing the page.
/// </summary>
/// <remarks>
/// These appear only to a signed-in, connected account, never for guests or signed-out
/// sessions, so there is no separate "Signed out"/"guest" mode here; the caller simply
/// does not construct these sections at all for those sessions.
/// </remarks>
public static class HomeSections
{
    /// <summary>
    /// These keys are also the entries of Order, which fixes the top-to-bottom rendering.
    /// </summary>
    public const string Improve = "improve";
    public const string Suggestions = "suggestions";
    public const string Recent = "recent";
    public const string Lists = "lists";
    public const string Notes = "notes";

    /// <summary>
    /// Per-section row limits. Mode looks only at the row count, so any rows at all win over
    /// loading or error.
    /// </summary>
    public const int ImproveCap = 3;
    public const int SuggestionCount = 4;
    public const int CallCap = 3;
    public const int ListCap = 2;
    public const int NoteCap = 3;

    /// <summary>
    /// Rows win whenever there are any; an empty section that should hide is hidden;
    /// otherwise loading, then error, then empty.
    /// </summary>
    public static HomeSectionMode Mode(bool loading, int rowCount, string? error, bool hideWhenEmpty)
        => rowCount > 0 ? HomeSectionMode.Rows
        : hideWhenEmpty ? HomeSectionMode.Hidden
        : loading ? HomeSectionMode.Loading
        : error is not null ? HomeSectionMode.Error
        : HomeSectionMode.Empty;

    /// <summary>The order the sections render in, top to bottom.</summary>
    public static readonly IReadOnlyList<string> Order =
    [
        Improve,
        Suggestions,
        Recent,
        Lists,
        Notes,
    ];
}
