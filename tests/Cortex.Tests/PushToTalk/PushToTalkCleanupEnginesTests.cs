/*
 * Checks the engines that tidy dictated words: a llama server for the GPU choice and a Windows ML
 * host for the NPU choice, both faked. An engine is handed out per choice, stays cold until its
 * first completion, and is released when another device is chosen, on unload, or when its model is
 * deleted. Off, a choice with no model, or an unavailable device gives no engine or one that is
 * not ready. A server that dies while loading fails that request, and the next request starts a
 * new one.
 */
using System.Text.Json.Nodes;
using Cortex.App.PushToTalk;
using Cortex.Core.Desktop.Offline;
using Cortex.Core.Desktop.PushToTalk;
using Cortex.Windows.Offline.WindowsMl;

namespace Cortex.Tests.PushToTalk;

public sealed class PushToTalkCleanupEnginesTests : InstalledModels
{
    /// <summary>
    /// One user message with filler and a doubled word, the input every completion gets.
    /// </summary>
    static readonly JsonObject Heard = new()
    {
        ["messages"] = new JsonArray(new JsonObject { ["role"] = "user", ["content"] = "um so the the meeting is at three" }),
    };

    /// <summary>
    /// The predicate passed here is true; the third case shows that false leaves the NPU engine not
    /// ready.
    /// </summary>
    PushToTalkCleanupEngines Engines(ILlamaLauncher servers, IWindowsMlLauncher hosts) =>
        new(models, onnx, hosts, () => true, log.Add, servers);

    [Fact]
    public async Task The_gpu_choice_loads_its_llama_server_on_127_0_0_1_and_tidies_the_words()
    {
        var llama = new FakeLlama("The meeting is at three.");
        await using var engines = Engines(llama, new FakeWindowsMlHosts());

        var gpu = engines.EngineFor(new PushToTalkCleanupChoice(PushToTalkCleanupDevice.Gpu, Gguf))!;
        Assert.Equal("gpu", gpu.Name);
        Assert.True(gpu.IsReady);
        // Ready means the model is installed; warm only comes after the first completion starts
        // the server.
        Assert.False(gpu.IsWarm);

        Assert.Equal("The meeting is at three.", await gpu.CompleteAsync(Heard, default));
        Assert.True(gpu.IsWarm);
        Assert.Equal(Gguf, gpu.ModelId);
        // The fake records the launch files, showing the server was asked to use Vulkan and the
        // engines' context size.
        Assert.True(llama.Files!.UseVulkan);
        Assert.Equal(PushToTalkCleanupEngines.ContextTokens, llama.Files.ContextTokens);
        // The visitor text reaches the server in the one request body.
        Assert.Contains("um so the the meeting", llama.Bodies.Single());
        Assert.Contains(log, line => line.StartsWith("[ptt-model] loaded model=" + Gguf, StringComparison.Ordinal));

        // Choosing the NPU releases the GPU's server.
        engines.Chosen(new PushToTalkCleanupChoice(PushToTalkCleanupDevice.Npu, Npu.Id));
        Assert.False(gpu.IsWarm);
        Assert.True(llama.Running!.HasExited);
    }

    [Fact]
    public async Task The_npu_choice_loads_its_windows_ml_host_and_tidies_the_words()
    {
        // The fake host answers two lines in order: the reply to loading, then the reply carrying
        // the tidied text.
        var host = new FakeWindowsMlHost("{\"ok\":true}", "{\"ok\":true,\"text\":\"The meeting is at three.\"}");
        await using var engines = Engines(new FakeLlama(), new FakeWindowsMlHosts(host));

        var npu = engines.EngineFor(new PushToTalkCleanupChoice(PushToTalkCleanupDevice.Npu, Npu.Id))!;
        Assert.Equal("npu", npu.Name);
        Assert.True(npu.IsReady);

        Assert.Equal("The meeting is at three.", await npu.CompleteAsync(Heard, default));
        Assert.True(npu.IsWarm);
        Assert.Equal(Npu.Id, npu.ModelId);
        // The host loaded with cleanup's instructions to prefill.
        Assert.Contains(PushToTalkCleanupPrompt.Instructions, JsonNode.Parse(host.Sent[0])!["prime"]!.GetValue<string>());

        // Unloading disposes the host and leaves the engine cold.
        engines.Unload();
        Assert.False(npu.IsWarm);
        Assert.True(host.Disposed);
    }

    [Fact]
    public async Task Off_or_a_missing_model_gives_no_cleanup_and_a_failed_server_is_started_afresh()
    {
        var llama = new FakeLlama("Tidied.") { DiesWhileLoading = 1 };
        await using var engines = Engines(llama, new FakeWindowsMlHosts());
        // Off and a GPU choice with no model both give no engine at all.
        Assert.Null(engines.EngineFor(PushToTalkCleanupChoice.Off));
        Assert.Null(engines.EngineFor(new PushToTalkCleanupChoice(PushToTalkCleanupDevice.Gpu, null)));

        var missing = engines.EngineFor(new PushToTalkCleanupChoice(PushToTalkCleanupDevice.Gpu, "not-installed"))!;
        Assert.False(missing.IsReady);
        await Assert.ThrowsAsync<InvalidOperationException>(() => missing.CompleteAsync(Heard, default));
        // A missing model is not ready, fails its completion and never starts a server.
        Assert.Equal(0, llama.Starts);
        await using (var switchedOff = new PushToTalkCleanupEngines(models, onnx, new FakeWindowsMlHosts(), () => false, log.Add, llama))
            Assert.False(switchedOff.EngineFor(new PushToTalkCleanupChoice(PushToTalkCleanupDevice.Npu, Npu.Id))!.IsReady);

        // The first server dies loading: that request fails, and the next starts a new server.
        var gpu = engines.EngineFor(new PushToTalkCleanupChoice(PushToTalkCleanupDevice.Gpu, Gguf))!;
        await Assert.ThrowsAsync<InvalidOperationException>(() => gpu.CompleteAsync(Heard, default));
        Assert.False(gpu.IsWarm);
        Assert.Equal("Tidied.", await gpu.CompleteAsync(Heard, default));
        // The failed first start plus the fresh one make two starts.
        Assert.Equal(2, llama.Starts);

        // Deleting the chosen model lets its server go.
        models.DeleteModel(Gguf);
        // Deleting the loaded model lets its server go and marks the engine not ready.
        Assert.False(gpu.IsWarm);
        Assert.False(gpu.IsReady);
    }
}
