namespace Cortex.App.Island;

public sealed partial class DockedOrbCardSurface
{
    /// <summary>Lays the material <paramref name="look"/> at the display's <paramref name="scale"/>: its finish
    /// at once, its art and the torn edge once painted.</summary>
    public void Lay(double scale, IslandSurface.Look look)
    {
        var size = (look.Kind, (int)Math.Round(Most.Width * scale), (int)Math.Round(Most.Height * scale));
        _laid = size;
        Finish(look);
        _ = ShowAsync(size, scale, look);
        _ = ShowTearAsync();
    }
}
