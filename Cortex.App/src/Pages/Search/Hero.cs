namespace Cortex.App.Pages.Search;

/// <summary>The search field's words where a page offers one.</summary>
public static class Hero
{
    public const string Placeholder = "Search suggestions";
}
