using System.Diagnostics;
using Cortex.Wire;

namespace Cortex.Core.Desktop.Shortcuts;

/// <summary>
/// The person's shortcuts: the files in Cortex's shortcuts folder (on Windows, .lnk/.url/.bat and
/// the like under %APPDATA%\Cortex\Shortcuts), each named by its file name without extension.
/// </summary>
public sealed class FolderShortcuts
{
    public FolderShortcuts(DesktopPlatform platform)
        : this(platform == DesktopPlatform.Windows
            ? Path.Combine(global::System.Environment.GetFolderPath(global::System.Environment.SpecialFolder.ApplicationData), "Cortex", "Shortcuts")
            : Path.Combine(global::System.Environment.GetFolderPath(global::System.Environment.SpecialFolder.UserProfile), ".cortex", "shortcuts"))
    {
    }

    public FolderShortcuts(string folder) => Folder = folder;

    /// <summary>Where the shortcuts live.</summary>
    public string Folder { get; }

    /// <summary>The shortcuts there now, by name; none when the folder is absent.</summary>
    public IReadOnlyList<string> Names() =>
        Directory.Exists(Folder)
            ? Directory.EnumerateFiles(Folder).Select(Path.GetFileNameWithoutExtension).OfType<string>()
                .Order(StringComparer.OrdinalIgnoreCase).ToArray()
            : [];

    /// <summary>The file of the shortcut with this name (case-insensitive), or null.</summary>
    public string? Find(string name) =>
        Directory.Exists(Folder)
            ? Directory.EnumerateFiles(Folder).FirstOrDefault(file =>
                string.Equals(Path.GetFileNameWithoutExtension(file), name.Trim(), StringComparison.OrdinalIgnoreCase))
            : null;

    /// <summary>Opens the named shortcut the way the shell would; false when there is no such shortcut.</summary>
    public bool Run(string name)
    {
        if (Find(name) is not { } file) return false;
        using var _ = Process.Start(new ProcessStartInfo(file) { UseShellExecute = true });
        return true;
    }
}
