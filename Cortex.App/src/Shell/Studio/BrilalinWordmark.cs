namespace Cortex.App.Shell.Studio;

/// <summary>
/// The wordmark's path geometry, in path markup. Placeholder: the art is not in this repository,
/// so the mark is blank.
/// </summary>
public static class BrilalinWordmark
{
    public const string Whole = "M0,0";
}
