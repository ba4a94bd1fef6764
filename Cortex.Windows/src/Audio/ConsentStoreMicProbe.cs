using Microsoft.Win32;

namespace Cortex.Windows.Audio;

/// <summary>
/// Which apps hold the microphone right now, read from Windows' privacy consent store: each app's
/// key records when it last started and stopped using the microphone, and a start with no stop
/// after it means it is using it now.
/// </summary>
/// <param name="root">The hive to read; null for the current user's.</param>
/// <param name="path">The microphone's consent store key under the hive.</param>
public sealed class ConsentStoreMicProbe(RegistryKey? root, string path)
{
    /// <summary>The names of the apps using the microphone now (desktop apps by executable name, store apps by package).</summary>
    public IReadOnlyList<string> InUse()
    {
        var using_ = new List<string>();
        try
        {
            using var store = (root ?? Registry.CurrentUser).OpenSubKey(path);
            if (store is null)
                return using_;
            Collect(store, using_);
            using var desktop = store.OpenSubKey("NonPackaged");
            if (desktop is not null)
                Collect(desktop, using_);
        }
        catch (Exception error) when (error is System.Security.SecurityException or UnauthorizedAccessException or IOException)
        {
            // Unreadable reads as nobody.
        }
        return using_;
    }

    /// <summary>Whether an app's two times say it is using the microphone now.</summary>
    public static bool Active(long lastStart, long lastStop) => lastStart > 0 && lastStop < lastStart;

    /// <summary>An app's name from its key: a desktop app's key is its path with '#' for '\'.</summary>
    public static string AppOf(string keyName)
    {
        var slash = keyName.LastIndexOf('#');
        var name = slash < 0 ? keyName : keyName[(slash + 1)..];
        return name.EndsWith(".exe", StringComparison.OrdinalIgnoreCase) ? name[..^4] : name;
    }

    private static void Collect(RegistryKey parent, List<string> into)
    {
        foreach (var name in parent.GetSubKeyNames())
        {
            if (name == "NonPackaged")
                continue;
            using var app = parent.OpenSubKey(name);
            if (app?.GetValue("LastUsedTimeStart") is long start
                && Active(start, app.GetValue("LastUsedTimeStop") as long? ?? 0))
                into.Add(AppOf(name));
        }
    }
}
