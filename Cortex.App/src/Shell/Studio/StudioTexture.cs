namespace Cortex.App.Shell.Studio;

/// <summary>The scene behind a Studio page's frame.</summary>
public enum StudioTexture
{
    Aubergine,
    Twilight,
    Ocean,
    PurplePink,
    Sunset,
    Haze,
    Storm,
    Teal,
    Rosa,
    Coastal,
    ForegroundOverview,
    PipelinesWarning,
}
