using System.Text.Json.Nodes;
using Cortex.Windows.Offline.WindowsMl;

namespace Cortex.Tests.WindowsDevices;

public sealed class WindowsMlTests
{
    private static readonly WindowsMlVariant Npu = WindowsMlCatalog.Variants.First(v => v.Device == WindowsMlDevice.Npu && v.Dictation);

    [Fact]
    public async Task EngineLoadsTheChosenBuildAndAnswers()
    {
        var host = new HostProcess("{\"ok\":true}", "{\"ok\":true,\"text\":\"Tidied.\"}");
        var lines = new List<string>();
        await using var engine = new WindowsMlEngine(() => new WindowsMlFiles(Npu, @"C:\models\npu"), new Launcher(host),
            () => true, lines.Add, null, () => "prime", TimeSpan.FromMinutes(30));

        var text = await engine.CompleteAsync(new JsonObject { ["messages"] = new JsonArray() }, default);

        Assert.Equal("Tidied.", text);
        Assert.True(engine.IsLoaded);
        Assert.Equal(Npu.Id, engine.ModelId);
        Assert.Equal("load", JsonNode.Parse(host.Sent[0])!["op"]!.GetValue<string>());
        Assert.Equal("complete", JsonNode.Parse(host.Sent[1])!["op"]!.GetValue<string>());
        engine.Stop();
        Assert.Equal(WindowsMlState.Stopped, engine.State);
        Assert.True(host.Disposed);
    }

    [Fact]
    public async Task EngineRefusesWithoutABuildAndReportsHostFailures()
    {
        await using var off = new WindowsMlEngine(() => null, new Launcher(new HostProcess()), () => true, _ => { }, null, () => null, TimeSpan.FromMinutes(1));
        Assert.False(off.IsAvailable);
        await Assert.ThrowsAsync<InvalidOperationException>(() => off.CompleteAsync(new JsonObject(), default));

        var failing = new HostProcess("{\"ok\":false,\"error\":\"model folder missing\"}");
        await using var broken = new WindowsMlEngine(() => new WindowsMlFiles(Npu, "x"), new Launcher(failing), () => true, _ => { }, null, () => null, TimeSpan.FromMinutes(1));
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
            Directory.CreateDirectory(store.Directory(Npu));
            File.WriteAllText(Path.Combine(store.Directory(Npu), WindowsMlModelStore.ConfigFile), "{}");
            Assert.True(store.IsInstalled(Npu));
            Assert.Equal([Npu], store.Installed());
            Assert.Contains(Npu.Id, store.DictationVariants);
            Assert.True(WindowsMlCatalog.On(flag => flag == WindowsMlCatalog.Flag));
        }
        finally
        {
            Directory.Delete(root, true);
        }
    }

    [Fact]
    public void HostAnswersEveryLineEvenWithoutAModel()
    {
        var output = new StringWriter();
        var code = OrtGenAiRuntime.Serve(new StringReader("{\"op\":\"complete\",\"request\":{}}\nnot json\n{\"op\":\"dance\"}\n"), output);
        var answers = output.ToString().Split('\n', StringSplitOptions.RemoveEmptyEntries);
        Assert.Equal(0, code);
        Assert.Equal(3, answers.Length);
        Assert.All(answers, answer => Assert.Throws<InvalidOperationException>(() => WindowsMlWire.Read(answer)));
        Assert.Equal("<|user|>\nhi<|end|>\n<|assistant|>",
            WindowsMlWire.PromptOf(new JsonObject { ["messages"] = new JsonArray(new JsonObject { ["role"] = "user", ["content"] = "hi" }) }));
    }

    /// <summary>The host process, an outside program, answering with the lines it was given.</summary>
    private sealed class HostProcess(params string[] answers) : IWindowsMlHost
    {
        private readonly StringWriter input = new();

        public List<string> Sent => input.ToString().Split(Environment.NewLine, StringSplitOptions.RemoveEmptyEntries).ToList();

        public bool Disposed { get; private set; }

        public TextWriter Input => input;

        public TextReader Output { get; } = new StringReader(string.Join('\n', answers));

        public bool HasExited => Disposed;

        public void Dispose() => Disposed = true;
    }

    private sealed class Launcher(IWindowsMlHost host) : IWindowsMlLauncher
    {
        public IWindowsMlHost Start(Action<string> log) => host;
    }
}
