/*
 * Tests PhotoBoothWall.MoveOld, which moves sheets from an old folder into a new one and returns
 * how many it moved. A name already in the new folder is neither moved nor overwritten. The old
 * folder is deleted only once it is empty, and calling again after it is gone moves nothing.
 */
using Cortex.Core.Desktop.Offline.PhotoBooth;

namespace Cortex.Tests.AppServicesParts;

public class PhotoBoothWallMoveTests
{
    [Fact]
    public void MovesOldSheetsKeepsTheNewOnesAndRemovesTheEmptiedFolder()
    {
        var root = Path.Combine(Path.GetTempPath(), "cortex-wall-" + Guid.NewGuid().ToString("N"));
        var old = Path.Combine(root, "old");
        var folder = Path.Combine(root, "new");
        Directory.CreateDirectory(old);
        Directory.CreateDirectory(folder);
        File.WriteAllText(Path.Combine(old, "a.png"), "old a");
        File.WriteAllText(Path.Combine(old, "b.png"), "old b");
        File.WriteAllText(Path.Combine(folder, "b.png"), "new b");
        try
        {
            // Only a.png moves; b.png collides with the copy already in the new folder.
            Assert.Equal(1, PhotoBoothWall.MoveOld(old, folder, null));
            Assert.Equal("old a", File.ReadAllText(Path.Combine(folder, "a.png")));
            Assert.Equal("new b", File.ReadAllText(Path.Combine(folder, "b.png")));
            // The duplicate stays behind, so the old folder is not removed yet.
            Assert.True(File.Exists(Path.Combine(old, "b.png")));

            File.Delete(Path.Combine(old, "b.png"));
            // With the duplicate gone, the emptied old folder is removed and the count is 0.
            Assert.Equal(0, PhotoBoothWall.MoveOld(old, folder, null));
            Assert.False(Directory.Exists(old));
            Assert.Equal(0, PhotoBoothWall.MoveOld(old, folder, null));
        }
        finally
        {
            // Removes both folders and anything left in them, whether or not the asserts passed.
            Directory.Delete(root, recursive: true);
        }
    }
}
