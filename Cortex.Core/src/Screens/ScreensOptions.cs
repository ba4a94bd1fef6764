namespace Cortex.Core.Screens;

/// <summary>
/// What a screens capture run was asked for (<c>--screens [manifest]</c>, optionally
/// <c>--screens-out &lt;directory&gt;</c>): the manifest of shots, where the images go, and the CI
/// account to sign in with when the environment has one.
/// </summary>
/// <param name="ManifestPath">The shots to take.</param>
/// <param name="OutputDirectory">The directory each platform's images go under.</param>
/// <param name="Email">The CI account's email, from <see cref="EmailVariable"/>.</param>
/// <param name="Password">The CI account's password, from <see cref="PasswordVariable"/>.</param>
public sealed record ScreensOptions(string ManifestPath, string OutputDirectory, string? Email, string? Password)
{
    /// <summary>The argument that asks for a screens run; the manifest's path may follow it.</summary>
    public const string Flag = "--screens";

    /// <summary>The argument naming the output directory; without it, the manifest's own directory.</summary>
    public const string OutputFlag = "--screens-out";

    /// <summary>The manifest read when the run names none.</summary>
    public const string DefaultManifest = "screens/manifest.json";

    public const string EmailVariable = "CORTEX_SCREENS_EMAIL";

    public const string PasswordVariable = "CORTEX_SCREENS_PASSWORD";

    /// <summary>Whether the environment gave a CI account to sign in with.</summary>
    public bool HasCredentials => !string.IsNullOrEmpty(Email) && !string.IsNullOrEmpty(Password);

    /// <summary>Where one platform's images and results go.</summary>
    public string PlatformDirectory(string platform) => Path.Combine(OutputDirectory, platform);

    /// <summary>The run the arguments ask for; null when they do not ask for screens capture.</summary>
    public static ScreensOptions? From(IReadOnlyList<string> args, Func<string, string?> environment)
    {
        var at = IndexOf(args, Flag);
        if (at < 0)
        {
            return null;
        }
        var manifest = Path.GetFullPath(ValueAfter(args, at) ?? DefaultManifest);
        var outputAt = IndexOf(args, OutputFlag);
        var output = outputAt >= 0 && ValueAfter(args, outputAt) is { } named
            ? Path.GetFullPath(named)
            : Path.GetDirectoryName(manifest) ?? Directory.GetCurrentDirectory();
        return new ScreensOptions(manifest, output, Blank(environment(EmailVariable)), Blank(environment(PasswordVariable)));
    }

    private static int IndexOf(IReadOnlyList<string> args, string flag)
    {
        for (var i = 0; i < args.Count; i++)
        {
            if (args[i] == flag)
            {
                return i;
            }
        }
        return -1;
    }

    /// <summary>The argument after a flag, unless it is missing or another flag.</summary>
    private static string? ValueAfter(IReadOnlyList<string> args, int at) =>
        at + 1 < args.Count && !args[at + 1].StartsWith("--", StringComparison.Ordinal) ? args[at + 1] : null;

    private static string? Blank(string? value) => string.IsNullOrWhiteSpace(value) ? null : value;
}
