namespace Cortex.App.Pages.Recent;

/// <summary>The space above a section header in the flat feed: the top of the list, after rows of another section, or after a card.</summary>
public enum RecentGap
{
    Open,
    Group,
    Section,
}
