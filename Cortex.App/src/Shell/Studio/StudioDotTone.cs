namespace Cortex.App.Shell.Studio;

/// <summary>The tone of a status lamp.</summary>
public enum StudioDotTone
{
    Quiet,
    Positive,
    Attention,
    Negative,
    Ready,
    Held,
}
