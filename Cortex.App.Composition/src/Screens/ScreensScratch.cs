namespace Cortex.App.Screens;

/// <summary>The scratch directory for one probe run. Start from nothing, so a rerun never
/// reads a store from the last one.</summary>
internal static class ScreensScratch
{
    public static string Fresh(string name)
    {
        var root = Path.Combine(Path.GetTempPath(), "cortex-screens");
        for (var attempt = 0; ; attempt++)
        {
            var path = Path.Combine(root, attempt == 0 ? name : $"{name}-{attempt}");
            if (!Directory.Exists(path))
            {
                return path;
            }

            try
            {
                // An emptied leftover serves as a fresh folder. The path is returned without being
                // created.
                Directory.Delete(path, recursive: true);
                return path;
            }
            catch (IOException)
            {
                // A locked leftover: try the next name.
            }
            catch (UnauthorizedAccessException)
            {
                // The same.
            }
        }
    }
}
