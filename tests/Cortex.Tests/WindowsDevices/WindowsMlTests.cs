/*
 * Checks that WindowsMlEngine refuses without model files and cleans up after a host failure, and
 * how WindowsMlModelStore decides a build is installed. Npu is the catalog's NPU variant with
 * dictation, and both tests share it.
 */
using System.Text.Json.Nodes;
using Cortex.Windows.Offline.WindowsMl;

namespace Cortex.Tests.WindowsDevices;

public sealed class WindowsMlTests
{
    private static readonly WindowsMlVariant Npu = WindowsMlCatalog.Variants.First(v => v.Device == WindowsMlDevice.Npu && v.Dictation);

    [Fact]
    public async Task EngineRefusesWithoutABuildAndReportsHostFailures()
    {
        // The first argument yields no files, so the engine reports itself unavailable and
        // CompleteAsync throws InvalidOperationException.
        await using var off = new WindowsMlEngine(() => null, new FakeWindowsMlHosts(new FakeWindowsMlHost()), () => true, _ => { }, null, () => null, TimeSpan.FromMinutes(1));
        Assert.False(off.IsAvailable);
        await Assert.ThrowsAsync<InvalidOperationException>(() => off.CompleteAsync(new JsonObject(), default));

        // This host answers ok false with an error. The engine must throw with that text, return
        // to Stopped and dispose the host.
        var failing = new FakeWindowsMlHost("{\"ok\":false,\"error\":\"model folder missing\"}");
        await using var broken = new WindowsMlEngine(() => new WindowsMlFiles(Npu, "x"), new FakeWindowsMlHosts(failing), () => true, _ => { }, null, () => null, TimeSpan.FromMinutes(1));
        var error = await Assert.ThrowsAsync<InvalidOperationException>(() => broken.CompleteAsync(new JsonObject(), default));
        Assert.Contains("model folder missing", error.Message);
        Assert.Equal(WindowsMlState.Stopped, broken.State);
        Assert.True(failing.Disposed);
    }

    [Fact]
    public void StoreCountsABuildInstalledByItsConfig()
    {
        var root = Directory.CreateTempSubdirectory().FullName;
        try
        {
            var store = new WindowsMlModelStore(root);
            Assert.False(store.IsInstalled(Npu));
            // A build counts as installed once its directory holds the config file, even if that
            // file is just an empty JSON object. It then shows in Installed and among the
            // dictation variants.
            Directory.CreateDirectory(store.Directory(Npu));
            File.WriteAllText(Path.Combine(store.Directory(Npu), WindowsMlModelStore.ConfigFile), "{}");
            Assert.True(store.IsInstalled(Npu));
            Assert.Equal([Npu], store.Installed());
            Assert.Contains(Npu.Id, store.DictationVariants);
            // On is given a flag lookup and turns the catalog on when that lookup reports the
            // catalog's Flag as set.
            Assert.True(WindowsMlCatalog.On(flag => flag == WindowsMlCatalog.Flag));
        }
        finally
        {
            Directory.Delete(root, true);
        }
    }
}
