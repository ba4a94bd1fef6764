namespace Cortex.App.Pages.Home;

/// <summary>What one scroll over the Studio card does: nothing, scroll the page, pull the deck along, or turn it.</summary>
public enum StudioHeroWheelMove
{
    None,
    Page,

    /// <summary>The name the Studio card reads for <see cref="Page"/>: the wheel is handed back to the page.</summary>
    Ignore = Page,
    Pull,
    Next,
    Previous,
}
