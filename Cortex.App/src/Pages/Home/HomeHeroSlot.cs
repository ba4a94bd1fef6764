namespace Cortex.App.Pages.Home;

/// <summary>What Home's top-of-page slot shows: nothing, the nudge to connect accounts, or the Today card.</summary>
public enum HomeHeroSlot
{
    None,
    ConnectNudge,
    Today,
}
