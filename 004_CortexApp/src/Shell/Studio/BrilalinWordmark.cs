namespace Cortex.App.Shell.Studio;

/// <summary>
/// The Brilalin wordmark as path data. The art is not in the repository: a blank placeholder.
/// </summary>
public static class BrilalinWordmark
{
    public const string Whole = "M0,0";
}
