namespace Cortex.Core.Desktop.Offline.Coding;

/// <summary>Where offline coding keeps its projects: a folder under the app's data root.</summary>
public sealed record OfflineCodingPaths(string AppFolder, string Projects)
{
    /// <summary>The paths for an app installed in <paramref name="appFolder"/> with its data under <paramref name="dataRoot"/>.</summary>
    public static OfflineCodingPaths Under(string appFolder, string dataRoot) =>
        new(appFolder, Path.Combine(dataRoot, "coding"));

    /// <summary>The folder the games are written to.</summary>
    public string Games => Path.Combine(Projects, "games");
}
