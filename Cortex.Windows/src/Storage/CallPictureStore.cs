namespace Cortex.Windows.Storage;

/// <summary>Keeps the pictures a call takes or is shown, as JPEG files in a folder.</summary>
public static class CallPictureStore
{
    /// <summary>
    /// Writes <paramref name="jpeg"/> as <paramref name="filename"/> (its name only; any folder part
    /// is dropped) in <paramref name="folder"/>, and returns the file's path. Null when there is no
    /// folder to keep it in, or the disk refused it (logged).
    /// </summary>
    public static string? Save(string? folder, ReadOnlyMemory<byte> jpeg, string filename, Action<string> log)
    {
        if (folder is null)
            return null;
        var name = Path.GetFileName(filename);
        if (name.Length == 0)
            name = $"picture-{DateTime.Now:yyyyMMdd-HHmmss-fff}.jpg";
        try
        {
            Directory.CreateDirectory(folder);
            var path = Path.Combine(folder, name);
            using (var file = File.Create(path))
                file.Write(jpeg.Span);
            return path;
        }
        catch (Exception e) when (e is IOException or UnauthorizedAccessException)
        {
            log($"[call] picture not kept error={e.GetType().Name}");
            return null;
        }
    }
}
