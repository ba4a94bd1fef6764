namespace Cortex.Core.Screens;

/// <summary>A screens run: the manifest it shoots, the directory it writes under and the CI account it may sign in with.</summary>
public sealed record ScreensOptions(string ManifestPath, string OutputDirectory, string? Email, string? Password)
{
    /// <summary>Whether the run has an account to sign in with.</summary>
    public bool HasCredentials => !string.IsNullOrEmpty(Email) && !string.IsNullOrEmpty(Password);

    /// <summary>The directory one platform's shots go to.</summary>
    public string PlatformDirectory(string platform) => Path.Combine(OutputDirectory, platform);
}
