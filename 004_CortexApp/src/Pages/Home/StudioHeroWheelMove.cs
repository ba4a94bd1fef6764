namespace Cortex.App.Pages.Home;

/// <summary>What one scroll over the Studio card does: nothing, scroll the page, pull the deck along, or turn it.</summary>
public enum StudioHeroWheelMove
{
    None,
    Page,
    Pull,
    Next,
    Previous,
}
