/*
 * Checks that CallPictureStore writes picture bytes into a calls folder and that
 * FinishedScreenshots.Forget later deletes them and logs a count.
 */
using Cortex.Windows.Storage;

namespace Cortex.Tests.Windows;

public sealed class CallPictureStoreTests : IDisposable
{
    private readonly string folder = Directory.CreateTempSubdirectory("cortex-pictures-").FullName;

    public void Dispose() => Directory.Delete(folder, true);

    [Fact]
    public void A_picture_is_kept_in_its_folder_and_forgotten_on_sign_out()
    {
        var log = new List<string>();
        var calls = Path.Combine(folder, "calls");

        // The name tries to climb two folders, yet the file is expected to land directly in calls
        // as look.jpg.
        var path = CallPictureStore.Save(calls, new byte[] { 0xFF, 0xD8, 0xFF }, "../../look.jpg", log.Add);

        Assert.Equal(Path.Combine(calls, "look.jpg"), path);
        Assert.Equal(new byte[] { 0xFF, 0xD8, 0xFF }, File.ReadAllBytes(path!));

        // Forget is given the parent folder rather than calls and still finds the picture, logging
        // one line with forgotten=1 kept=0.
        FinishedScreenshots.Forget(folder, log.Add);
        Assert.False(File.Exists(path));
        Assert.Contains("[screenshots] forgotten=1 kept=0", log.Single());
    }

    [Fact]
    public void With_no_folder_the_picture_is_not_kept()
    {
        // A null folder means nothing is written and Save returns null.
        Assert.Null(CallPictureStore.Save(null, new byte[] { 1 }, "look.jpg", _ => { }));
    }
}
