namespace Cortex.Core.Screens;

/// <summary>
/// The extra window sizes a screens run shoots every shot at, from <see cref="Variable"/>: a comma-separated
/// list of widths, each optionally with a height (<c>1024,1440x900</c>). A width alone keeps <see cref="Height"/>.
/// </summary>
public static class ScreenSizes
{
    public const string Variable = "CORTEX_SCREENS_WIDTHS";

    /// <summary>The height of a size that names only its width.</summary>
    public const int Height = 800;

    /// <summary>The sizes the environment names, in its order; entries that are not sizes are skipped.</summary>
    public static IReadOnlyList<(int, int)> FromEnvironment(Func<string, string?> environment)
    {
        var sizes = new List<(int, int)>();
        foreach (var entry in (environment(Variable) ?? "").Split(',', StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries))
        {
            var parts = entry.Split('x', 'X');
            if (parts.Length > 2 || !int.TryParse(parts[0], out var width) || width <= 0) continue;
            var height = Height;
            if (parts.Length == 2 && (!int.TryParse(parts[1], out height) || height <= 0)) continue;
            sizes.Add((width, height));
        }
        return sizes;
    }
}
