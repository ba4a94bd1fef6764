namespace Cortex.Windows.Storage;

/// <summary>
/// Where Cortex keeps its files on this PC: one data root (%LOCALAPPDATA%\Cortex, or the folder
/// named by CORTEX_DATA_ROOT) and the folders under it.
/// </summary>
public static class CortexPaths
{
    /// <summary>The environment variable that moves the data root elsewhere.</summary>
    public const string RootVariable = "CORTEX_DATA_ROOT";

    /// <summary>The data root; it may not exist yet.</summary>
    public static string Root =>
        Environment.GetEnvironmentVariable(RootVariable) is { Length: > 0 } custom
            ? custom
            : Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "Cortex");

    /// <summary>The saved settings file.</summary>
    public static string Settings => Path.Combine(Root, "settings.json");

    /// <summary>The diagnostic logs.</summary>
    public static string Logs => Path.Combine(Root, "logs");

    /// <summary>Screenshots and the pictures a call keeps.</summary>
    public static string Screenshots => Path.Combine(Root, "screenshots");

    /// <summary>Call pictures while transcripts are not kept; cleared rather than kept.</summary>
    public static string UnsavedCallPictures => Path.Combine(Root, "unsaved", "call-pictures");
}
