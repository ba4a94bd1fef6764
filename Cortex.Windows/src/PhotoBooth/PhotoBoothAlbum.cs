using Cortex.Windows.Storage;

namespace Cortex.Windows.PhotoBooth;

/// <summary>
/// Where the photo booth keeps its sheets: a folder under the data root. Earlier versions kept
/// them in the user's Pictures folder, which is where <see cref="OldFolder"/> points.
/// </summary>
public static class PhotoBoothAlbum
{
    public static string Folder => Path.Combine(CortexPaths.Root, "photo-booth");

    public static string OldFolder =>
        Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.MyPictures), "Cortex Photo Booth");
}
