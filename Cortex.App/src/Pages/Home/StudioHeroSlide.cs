namespace Cortex.App.Pages.Home;

/// <summary>The slides of the Studio card, in page order.</summary>
public enum StudioHeroSlide
{
    Demo,
    Island,
    Day,
    Tour,
}
