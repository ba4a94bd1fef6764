namespace Cortex.App.Shell.Studio;

/// <summary>How wide a Studio page's columns stand.</summary>
public enum StudioPageWidth
{
    Standard,
    Wide,
}
