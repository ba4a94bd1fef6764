namespace Cortex.Windows.Storage;

/// <summary>The screenshots and call pictures kept on this PC, forgotten when the person signs out.</summary>
public static class FinishedScreenshots
{
    /// <summary>Deletes every file under <paramref name="folder"/>; a missing folder is nothing to do. Files that won't go are logged and left.</summary>
    public static void Forget(string folder, Action<string> log)
    {
        if (!Directory.Exists(folder))
            return;
        int forgotten = 0, kept = 0;
        foreach (var file in Directory.EnumerateFiles(folder, "*", SearchOption.AllDirectories))
        {
            try
            {
                File.Delete(file);
                forgotten++;
            }
            catch (Exception e) when (e is IOException or UnauthorizedAccessException)
            {
                kept++;
            }
        }
        log($"[screenshots] forgotten={forgotten} kept={kept} folder={Path.GetFileName(Path.TrimEndingDirectorySeparator(folder))}");
    }
}
